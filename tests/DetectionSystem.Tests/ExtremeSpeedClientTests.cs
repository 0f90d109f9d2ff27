/*
 * Tests the slot registry of the ExtremeSpeedClient instance. Devices are bound to numbered slots,
 * and inspection sheets are bound to slots per patient. Each test keeps to its own slot numbers,
 * 11 and 12 or 21 and 22, and removes any handler it adds before it ends.
 */
using System;
using System.Collections.Generic;
using BasicModule.Investigation.Model;
using BleController;
using DetectionSystem.Views.ExtremeSpeed;
using PfmDevicesPool;
using Xunit;

namespace DetectionSystem.Tests
{
    // The slot registry is one instance for the program, so each test uses slots of its own.
    public class ExtremeSpeedClientTests
    {
        /// <summary>
        /// Activator is called with nonPublic set to true, so BtDevice is built through a
        /// non-public parameterless constructor and then wrapped.
        /// </summary>
        private static PfmDevice NewDevice()
        {
            return new PfmDevice((BtDevice)Activator.CreateInstance(typeof(BtDevice), true));
        }

        [Fact]
        public void DeviceBoundToASecondSlotLeavesTheFirst()
        {
            ExtremeSpeedClient client = ExtremeSpeedClient.GetInstance();
            PfmDevice device = NewDevice();
            List<int> unbound = new List<int>();
            ExtremeSpeedClient.UnBindingDeviceHandler lister = (index, d) => unbound.Add(index);
            client.UnBindingDeviceLister += lister;
            client.BindingDevice(11, device);
            // Binding the same device to slot 12 frees slot 11 and reports 11 exactly once.
            client.BindingDevice(12, device);
            client.UnBindingDeviceLister -= lister;

            Assert.Null(client.GetDeviceByIndex(11));
            Assert.Same(device, client.GetDeviceByIndex(12));
            Assert.Equal(new[] { 11 }, unbound);
            // -1 is the answer when no slot matches the given serial.
            Assert.Equal(-1, client.GetIndexByDeviceSn(""));
        }

        [Fact]
        public void PatientIsTestedInOneSlotUntilItsTestEnds()
        {
            ExtremeSpeedClient client = ExtremeSpeedClient.GetInstance();
            PfmDevice device = NewDevice();
            client.BindingDevice(21, device);
            InspectionSheetAPIModel first = new InspectionSheetAPIModel { PatientId = "p21" };

            Assert.True(client.BindingInspection(21, first));
            // A patient already bound in slot 21 is refused elsewhere, and an occupied slot
            // refuses a different patient.
            Assert.False(client.BindingInspection(22, new InspectionSheetAPIModel { PatientId = "p21" }));
            Assert.False(client.BindingInspection(21, new InspectionSheetAPIModel { PatientId = "p22" }));
            Assert.Null(client.GetInspectionSheetByIndex(22));
            Assert.Same(first, client.GetInspectionSheetByIndex(21));
            Assert.Same(device, client.ExistPatientDevice("p21"));

            client.AddNumber(21, 0);
            // After the unbind, the patient is free, the slot's number at position 0 reads 0
            // again, and p21 can be bound in slot 22 even though no device is bound there.
            client.UnBindingInspection(21);
            Assert.False(client.ExistPatient("p21"));
            Assert.Null(client.ExistPatientDevice("p21"));
            Assert.Equal(0, client.GetNumber(21, 0));
            Assert.True(client.BindingInspection(22, new InspectionSheetAPIModel { PatientId = "p21" }));
        }
    }
}
