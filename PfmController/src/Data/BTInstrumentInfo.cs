/*
 * Holds one instrument info item. Type, one of the IN_ constants, picks which PfmDeviceController
 * field stores it, and Value holds the text.
 */
using System;

namespace PfmController.Data {
    public class BTInstrumentInfo {
        public const int IN_FACTORY_NAME = 0;
        public const int IN_INST_NAME = 1;
        public const int IN_INST_TYPE = 2;
        public const int IN_INST_SN = 3;
        public const int IN_PRODUCT_DATE = 4;
        public const int IN_FIRMWARE_VERSION = 5;
        public const int IN_PCB_VERSION = 6;
        public const int IN_PCBA_VERSION = 7;
        public int Type { get; set; }
        public string Value { get; set; }
    }
}
