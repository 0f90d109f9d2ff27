/*
 * Extends the health record with inspection-sheet details and replaces the byte Height and Weight
 * with int properties. Each int setter keeps the full value and also writes a byte-sized copy into
 * the base property.
 */
namespace Pfm680Driver.DevData
{
    public class DevInspection : DevHealthInfo
    {
        protected int _height;
        protected int _weight;

        /// <summary>
        /// The stored value is divided by ten and kept to its low eight bits, since / binds before
        /// &amp;. For example, 1755 gives a base Height of 175, and 3000 gives 300 &amp; 0xFF = 44.
        /// Code that holds the object as DevHealthInfo sees only that byte.
        /// </summary>
        public new int Height
        {
            get { return _height; }
            set
            {
                _height = value;
                base.Height = (byte)(_height / 10 & 0xFF);
            }
        }

        public new int Weight
        {
            get { return _weight; }
            set
            {
                _weight = value;
                base.Weight = (byte)(_weight / 10 & 0xFF);
            }
        }

        public int UidType { get; set; }

        public string UidTypeName { get; set; }

        public string Name { get; set; }

        public string InspectionSheetId { get; set; }

        public ulong InspectionId { get; set; }

        public string InspectionName { get; set; }

        public string Details { get; set; }

        public string InspectionContent { get; set; }

        public long InspectionSheetTime { get; set; }

        public string Remark { get; set; }

        public int RegionId { get; set; }
    }
}
