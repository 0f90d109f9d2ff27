/*
 * Holds a curve's integer values, taken from a controller curve record.
 */
using PfmController;
using PfmController.Data;

namespace PfmDevicesPool.Data
{
	public class CurveRecord
	{
		public int[] Values
		{
			get;
			set;
		}

		public void CopyFromBtCurveRecord(BTCurveRecord record)
		{
			Values = record.Values;
		}
	}
}
