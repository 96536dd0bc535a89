/*
 * Clamps a float into 0–255 by capping high values first, then raising negatives to zero.
 */
#pragma warning disable 0105
using CyvaTro.ImageProcessing.Native;

namespace CyvaTro.ImageProcessing.Native
{
	public class Shared : object
	{
		/// <summary>
		/// For example, 300 gives 255 and -4 gives 0, while NaN fails both tests and comes back
		/// unchanged.
		/// </summary>
		public static float ClampColor(float value)
		{
			float num;
			if (value > 255f)
			{
				num = 255f;
			}
			else
			{
				num = value;
			}
			float num2;
			if (num < 0f)
			{
				num2 = 0f;
			}
			else
			{
				num2 = num;
			}
			return num2;
		}
	}
}
#pragma warning restore 0105
