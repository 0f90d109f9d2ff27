/*
 * Pairs one piece of instrument information, as a string, with a type code that says which piece
 * it is.
 */
using System;

namespace Pfm680Driver.DevData
{
    internal class DevInstInfo
    {
        public const byte TYPE_FACTORY_NAME = 0;
        public const byte TYPE_INST_NAME = 1;
        public const byte TYPE_INST_TYPE = 2;
        public const byte TYPE_INST_SN = 3;
        public const byte TYPE_PRODUCT_DATE = 4;
        public const byte TYPE_FIRMWARE_VERSION = 5;
        public const byte TYPE_PCB_VERSION = 6;
        public const byte TYPE_PCBA_VERSION = 7;
        /// <summary>
        /// Should be one of the TYPE_ codes above; Information then holds that item's text.
        /// </summary>
        public Byte Type { get; set; }
        public String Information { get; set; }
    }
}
