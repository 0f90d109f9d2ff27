/*
 * Declares add, a by-type count and a by-type list of object for SysDictionary, bound by the
 * Repository attribute.
 */
using DataSync.Attribute;
using DataSync.DataSource;
using System.Collections.Generic;

namespace Model.IRepository
{
    [Repository(typeof(SysDictionary))]
    public interface ISysDictionaryRepository
    {
        List<object> GetSysDictionarysByType(string type);
        long CountByType(string type);
        int AddSysDictionary(SysDictionary dic);
    }
}
