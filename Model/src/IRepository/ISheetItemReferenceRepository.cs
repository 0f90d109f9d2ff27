/*
 * Declares writes and reads for SheetItemReference, bound by the Repository attribute; the counts
 * filter by either the item id or the referenced item id, each a string.
 */
using DataSync.Attribute;
using DataSync.DataSource;

namespace Model.IRepository
{
    [Repository(typeof(SheetItemReference))]
    public interface ISheetItemReferenceRepository
    {
        long CountByItemId(string id);

        long CountByReferenceItemId(string id);

        int UpdateSheetItemReference(SheetItemReference model);

        int AddSheetItemReference(SheetItemReference model);

        int DeleteSheetItemReference(SheetItemReference model);

        SheetItemReference GetSheetItemReferenceByItemId(string id);
    }
}
