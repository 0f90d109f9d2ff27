/*
 * Holds one unique-key name, fixed at construction and returned by GetKey.
 */
using System;
using DataSync.DataSource;

namespace DataSync.RealDataSource.Reference
{
    class DBUniqueKey : IUniqueKey
    {
        private String _key;

        public DBUniqueKey(String key)
        {
            this._key = key;
        }

        public String GetKey()
        {
            return _key;
        }
    }
}
