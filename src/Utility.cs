using UnityEngine;

namespace Paladin.Util
{
	public static class Utility
	{
		/// <summary>True in the frame the phone's back key is pressed.</summary>
		public static bool onBack_check()
		{
			return Input.GetKeyDown(KeyCode.Escape);
		}

		/// <summary>The back key during a stage: it opens the pause menu.</summary>
		public static bool onExit_check()
		{
			return onBack_check();
		}

		/// <summary>Returns the array in a random order (the same array, shuffled in place).</summary>
		public static int[] Shuffle(int[] array)
		{
			for (int i = array.Length - 1; i > 0; i--)
			{
				int j = Random.Range(0, i + 1);
				int temp = array[i];
				array[i] = array[j];
				array[j] = temp;
			}
			return array;
		}
	}
}
