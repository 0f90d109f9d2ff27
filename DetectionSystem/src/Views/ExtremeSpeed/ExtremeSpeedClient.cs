using System;
using System.Collections.Generic;
using BasicModule.Investigation.Model;
using PfmDevicesPool;

namespace DetectionSystem.Views.ExtremeSpeed
{
    /// <summary>
    /// 极速测试：仪器位与检查单的登记
    /// The slot registry of the extreme-speed page: per slot (1 to 6) the PF280 bound to it and the
    /// inspection sheet under test. A device or a patient stands in one slot at most. Each change
    /// is told to the listeners (the page and its tiles).
    /// </summary>
    public class ExtremeSpeedClient
    {
        private static ExtremeSpeedClient uniqueInstance;

        public delegate void BindingDeviceHandler(int index, PfmDevice device);
        public delegate void UnBindingDeviceHandler(int index, PfmDevice device);
        public delegate void BindingInspectionSheetHandler(int index, InspectionSheetAPIModel inspectionSheet);
        public delegate void UnBindingInspectionSheetHandler(int index);
        public BindingDeviceHandler BindingDeviceLister;
        public UnBindingDeviceHandler UnBindingDeviceLister;
        public BindingInspectionSheetHandler BindingInspectionSheetLister;
        public UnBindingInspectionSheetHandler UnBindingInspectionSheetLister;

        private Dictionary<int, PfmDevice> devices = new Dictionary<int, PfmDevice>();
        private Dictionary<int, InspectionSheetAPIModel> inspectionSheets = new Dictionary<int, InspectionSheetAPIModel>();
        /// <summary>Voice prompts given per slot and state (0 done, 1 poor effort, 2 over 8 trials).</summary>
        private Dictionary<string, int> numbers = new Dictionary<string, int>();
        /// <summary>When each slot last received a trial.</summary>
        private Dictionary<int, DateTime> timers = new Dictionary<int, DateTime>();

        public static ExtremeSpeedClient GetInstance()
        {
            if (uniqueInstance == null)
            {
                uniqueInstance = new ExtremeSpeedClient();
            }
            return uniqueInstance;
        }

        public PfmDevice GetDeviceByIndex(int index)
        {
            PfmDevice device;
            return devices.TryGetValue(index, out device) ? device : null;
        }

        /// <summary>
        /// A device already bound to another slot leaves that slot first.
        /// </summary>
        public void BindingDevice(int index, PfmDevice device)
        {
            foreach (int other in new List<int>(devices.Keys))
            {
                if (other != index && devices[other] == device)
                {
                    UnBindingDevice(other);
                }
            }
            devices[index] = device;
            BindingDeviceLister?.Invoke(index, device);
        }

        public void UnBindingDevice(int index)
        {
            PfmDevice device = GetDeviceByIndex(index);
            if (devices.Remove(index))
            {
                UnBindingDeviceLister?.Invoke(index, device);
            }
        }

        public InspectionSheetAPIModel GetInspectionSheetByIndex(int index)
        {
            InspectionSheetAPIModel inspectionSheet;
            return inspectionSheets.TryGetValue(index, out inspectionSheet) ? inspectionSheet : null;
        }

        /// <summary>
        /// A slot takes one sheet, and the patient of a sheet is tested in one slot: a sheet for a
        /// patient already under test, or for a slot already in use, is refused (false).
        /// </summary>
        public bool BindingInspection(int index, InspectionSheetAPIModel inspectionSheet)
        {
            if (inspectionSheet == null || GetInspectionSheetByIndex(index) != null || ExistPatient(inspectionSheet.PatientId))
            {
                return false;
            }
            inspectionSheets[index] = inspectionSheet;
            BindingInspectionSheetLister?.Invoke(index, inspectionSheet);
            return true;
        }

        /// <summary>
        /// Ends the slot's test; the next patient in the slot gets the voice prompts afresh.
        /// </summary>
        public void UnBindingInspection(int index)
        {
            if (inspectionSheets.Remove(index))
            {
                foreach (string key in new List<string>(numbers.Keys))
                {
                    if (key.StartsWith(index + ":"))
                    {
                        numbers.Remove(key);
                    }
                }
                UnBindingInspectionSheetLister?.Invoke(index);
            }
        }

        /// <summary>
        /// The slot of the device with this serial number (trailing NULs aside), or -1.
        /// </summary>
        public int GetIndexByDeviceSn(string deviceSn)
        {
            if (!string.IsNullOrEmpty(deviceSn))
            {
                foreach (KeyValuePair<int, PfmDevice> item in devices)
                {
                    if (item.Value != null && item.Value.DeviceSN != null && item.Value.DeviceSN.TrimEnd('\0') == deviceSn.TrimEnd('\0'))
                    {
                        return item.Key;
                    }
                }
            }
            return -1;
        }

        public bool ExistPatient(string patientId)
        {
            return GetIndexByPatient(patientId) != -1;
        }

        /// <summary>
        /// The device of the slot testing this patient, or null.
        /// </summary>
        public PfmDevice ExistPatientDevice(string patientId)
        {
            return GetDeviceByIndex(GetIndexByPatient(patientId));
        }

        private int GetIndexByPatient(string patientId)
        {
            foreach (KeyValuePair<int, InspectionSheetAPIModel> item in inspectionSheets)
            {
                if (item.Value.PatientId == patientId)
                {
                    return item.Key;
                }
            }
            return -1;
        }

        public void RestartTimer(int index)
        {
            timers[index] = DateTime.Now;
        }

        public int GetNumber(int index, int state)
        {
            int number;
            return numbers.TryGetValue(index + ":" + state, out number) ? number : 0;
        }

        public void AddNumber(int index, int state)
        {
            numbers[index + ":" + state] = GetNumber(index, state) + 1;
        }
    }
}
