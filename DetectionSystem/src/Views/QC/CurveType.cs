/*
 * Names the two curve kinds, a time curve and a flow curve.
 */
namespace DetectionSystem.Views.QC
{
    public enum CurveType
    {
        CurveTypeCC,        //时间曲线
        CurveTypeLV         //流量曲线
    }
}
