/*
 * User height, weight, birth and sex; PfmDevice sends Sex as its integer value.
 */
using System;

namespace PfmDevicesPool.Data
{
	public class UserHealthRecord
	{
		public enum SexEnum
		{
			male = 0,
			female = 1
		};

		public Int32 Height { get; set; }
		public Int32 Weight { get; set; }
		public Int64 Birth { get; set; }
		public SexEnum Sex { get; set; }
	}
}
