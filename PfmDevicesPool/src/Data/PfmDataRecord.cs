/*
 * Carries one result record: the scalar test values, the device serial number, three curves and
 * the extrapolated volume. PfmDevice fills it in stages from controller callbacks.
 */
using System;

using PfmController;
using PfmController.Data;

namespace PfmDevicesPool.Data
{
	public class PfmDataRecord
	{
		public Int32? Id{ get; set; }
		public Int32? UserId { get; set; }
		public Int64 Time { get; set; }
		public Int32 Temperature { get; set; }
		public Int32 PEF { get; set; }
		public Int32 FEV1 { get; set; }
		public Int32 FVC { get; set; }
		public Int32 FEV1Per { get; set; }
		public Int32 FEF25 { get; set; }
		public Int32 FEF50 { get; set; }
		public Int32 FEF75 { get; set; }
		public Int32 FEVd5 { get; set; }
		public Int32 MMEF { get; set; }
		public String DeviceSN { get; set; }

		public CurveRecord FTCurve { get; set; }
		public CurveRecord FVCurve { get; set; }
		public CurveRecord VTCurve { get; set; }

        /// <summary>
        /// Extrapolated volume
        /// </summary>
		public Int32 EV { get; set; }

		/// <summary>
		/// Copies only the scalar values and the serial number. FEF25, EV and the curves stay unset
		/// here and are filled by later callbacks in PfmDevice. Id and UserId are never touched by
		/// this method.
		/// </summary>
		public void CopyFromBTPfmDataRecord(BTPfmDataRecord record)
		{
			Time = record.Time;
			Temperature = record.Temperature;
			PEF = record.PEF;
			FEV1 = record.FEV1;
			FVC = record.FVC;
			FEV1Per = record.FEV1Per;
			FEF50 = record.FEF50;
			FEF75 = record.FEF75;
			FEVd5 = record.FEVd5;
			MMEF = record.MMEF;
			DeviceSN = record.DeviceSN;
		}
	}
}
