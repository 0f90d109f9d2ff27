/*
 * Declares the data-access contract for SheetBasicInfo, bound by the Repository attribute. A
 * three-string key of number type, apply sheet number and hospital number backs both a count and a
 * typed lookup.
 */
using DataSync.Attribute;
using DataSync.DataSource;

namespace Model.IRepository
{
    [Repository(typeof(SheetBasicInfo))]
    public interface ISheetBasicInfoRepository
    {
        long CountByNumberTypeAndApplySheetNumberAndHospitalNumber(string type, string number, string hospitalNumber);

        int AddSheetBasicInfo(SheetBasicInfo model);

        int UpdateSheetBasicInfo(SheetBasicInfo model);

        int DeleteSheetBasicInfo(SheetBasicInfo model);

        SheetBasicInfo GetSheetBasicInfoByApplySheetNumber(string number);

        SheetBasicInfo GetSheetBasicInfoByInspectionSheetId(string id);

        SheetBasicInfo GetSheetBasicInfoByNumberTypeAndApplySheetNumberAndHospitalNumber(string type, string number, string hospitalNumber);
    }
}
