/*
 * Stores a content string with an integer Type, carrying the same Content and Type Unique
 * attributes as SysDictionary.
 */
using System;

using DataSync.DataSource;
using DataSync.Attribute;

namespace Model
{
    [Unique("Content")]
    [Unique("Type")]
    public class Template : MetaData
    {
        public Int32? Id { get; set; }
        public string Content { get; set; }
        public Int32 Type { get; set; }
        public string Remark { get; set; }
    }
}
