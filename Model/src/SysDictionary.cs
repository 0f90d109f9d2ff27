/*
 * Stores dictionary entries with Content and Type named in Unique attributes. ParentId is a string
 * rather than an int like Id, and OrderNum is an int.
 */
using System;

using DataSync.DataSource;
using DataSync.Attribute;


namespace Model
{
    [Unique("Content")]
    [Unique("Type")]
    public class SysDictionary : MetaData
    {
        public Int32? Id { get; set; }
        public string Content { get; set; }
        public string Code { get; set; }
        public string ParentId { get; set; }
        public Int32 Type { get; set; }
        public Int32 OrderNum { get; set; }
        public string Remark { get; set; }
    }
}
