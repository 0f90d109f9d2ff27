/*
 * Plain holder of six integer properties, with no logic or checks.
 */
namespace Pfm680Driver.Data
{
	public class PushAndPullTimes
	{
		public int Lx { get; set; }

		public int Li { get; set; }

		public int Mx { get; set; }

		public int Mi { get; set; }

		public int Hx { get; set; }

		public int Hi { get; set; }
	}
}
