
namespace Paladin.Util
{
	public static class ScreenParameter
	{
		public static int scale = 1;

		/// <summary>Sets the UI scale of the scene being shown.</summary>
		public static void updateScale(int _scale)
		{
			scale = _scale;
		}
	}
}
