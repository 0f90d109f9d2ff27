/*
 * Describes a curve record whose numeric Type also selects CurveTypeEnum.
 */
using System;

namespace Pfm680Driver.DevData
{
    class DevMvvAndVcCurve
    {
        public enum CurveType
        {
            CurveTypeMvv,
            CurveTypeVc
        }

        public CurveType CurveTypeEnum { get; set; }

        int _type;
        
        public string Uid { get; set; }

        public long InspectionTime { get; set; }

        public long CreateTime { get; set; }

        /// <summary>
        /// The setter maps 7 to CurveTypeVc and 8 to CurveTypeMvv. Any other value is stored, but
        /// CurveTypeEnum is left as it was.
        /// </summary>
        public int Type {
            get { return _type; }
            set {
                _type = value;
                
                 if (_type == 7)
                 {
                     CurveTypeEnum = CurveType.CurveTypeVc;
                 }
                else if (_type == 8)
                 {
                     CurveTypeEnum = CurveType.CurveTypeMvv;
                 }
            }
        }

        public int[] Values{ get; set; }
    }
}
