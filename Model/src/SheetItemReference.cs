/*
 * Links one InspectionItem to another, since ItemId and ReferenceItemId both reference
 * InspectionItem. Only ItemId is named in the Unique attribute, and Time is stored as a long.
 */
using System;
using DataSync.DataSource;
using DataSync.Attribute;

namespace Model
{
    [Unique("ItemId")]
    [Reference(PropertyName = "ItemId", ReferencedType = typeof(InspectionItem))]
    [Reference(PropertyName = "ReferenceItemId", ReferencedType = typeof(InspectionItem))]
    public class SheetItemReference : MetaData
    {
        public Int32? Id { get; set; }
        public Int32 ItemId { get; set; }
        public Int32 ReferenceItemId { get; set; }
        public System.Int64 Time { get; set; }
    }
}
