namespace Paladin.Util
{
	public static class Util
	{
		/// <summary>The bit position of a single-bit flag: 1 gives 0, 4 gives 2.</summary>
		public static int getPowerof2(int flag)
		{
			int bit = 0;
			while (flag > 1)
			{
				flag >>= 1;
				bit++;
			}
			return bit;
		}
	}
}
