/*
 * Describes one foreign-key link as three values fixed at construction: a key, the entity type it
 * points to, and the foreign-key name. DBChecker looks up the referenced table by that type and
 * puts the foreign-key name in its error message.
 */
using System;
using DataSync.DataSource;

namespace DataSync.RealDataSource.Reference
{
    class DBReferenceKey : IReferenceKey
    {
        private String _key;
        private Type _referencedType;
        private String _foreignKey;

        public DBReferenceKey(String key, Type referencedType, String foreignKey)
        {
            this._key = key;
            this._referencedType = referencedType;
            this._foreignKey = foreignKey;
        }

        public String GetKey()
        {
            return _key;
        }

        public String GetForeignKey()
        {
            return _foreignKey;
        }

        public Type GetRefrencedType()
        {
            return _referencedType;
        }
    }
}
