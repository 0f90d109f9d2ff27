/*
 * Declares the data-access contract for InspectionItem, bound by the Repository attribute: add,
 * update and delete take the entity, while counts and lookups filter by a string sheet id,
 * optionally with an int type.
 */
using DataSync.Attribute;
using DataSync.DataSource;
using System.Collections.Generic;

namespace Model.IRepository
{
    [Repository(typeof(InspectionItem))]
    public interface IInspectionItemRespository
    {
        int AddInspectionItem(InspectionItem model);
        int UpdateInspectionItem(InspectionItem model);
        int DeleteInspectionItem(InspectionItem model);
        long CountByInspectionSheetIdAndType(string id, int type);
        long CountByInspectionSheetId(string id);
        InspectionItem GetInspectionItemById(string id);
        InspectionItem GetInspectionItemByInspectionSheetIdAndType(string id, int type);
        /// <summary>
        /// Unlike the single-item lookup above, this returns a list whose elements are typed
        /// object.
        /// </summary>
        List<object> GetInspectionItemsByInspectionSheetIdAndType(string id, int type);
        List<object> GetInspectionItemsByInspectionSheetId(string id);
        List<object> GetInspectionItemsByPatientId(string patientId);
        string GetTableName();
    }
}
