/*
 * Plain holder for one subject record: string id and name, sex, birth and time as long values,
 * height, weight, a test type and a uid type with its name. It has no logic of its own.
 */
using System;

namespace Pfm680Driver.DevData
{
    internal class DevDataSync
    {
        /// <summary>
        /// Type is meant to hold one of these three codes.
        /// </summary>
        public const int TYPE_FVC = 0;
        public const int TYPE_VC = 1;
        public const int TYPE_MVV = 2;
        public String Id { get; set; }
        public int Sex { get; set; }
        public long Birth { get; set; }
        public int Height { get; set; }
        public int Weight { get; set; }
        public int Type { get; set; }
        public long Time { get; set; }
        public int UidType { get; set; }
        public String UidTypeName { get; set; }
        public String Name { get; set; }
    }
    
}
