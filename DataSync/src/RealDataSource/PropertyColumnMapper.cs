/*
 * Links one entity property to one table column: the reflected property and its accessor methods,
 * the column name and position, and flags for uniqueness and a foreign-key reference. Setting
 * Property also derives the column name from the property name, and Value reads the column at
 * ColumnOrdinate from a data cursor.
 */
using DataSync.DataSource;
using System;
using System.Reflection;
using DataSync.DBConnector;

namespace DataSync.RealDataSource
{
    public class PropertyColumnMapper
    {
        private PropertyInfo _property;
        private MethodInfo _setter_method;
        private MethodInfo _getter_method;
        private String _columnName;
        private int _columnOrdinate;

        public PropertyInfo Property {
            get
            {
                return _property;
            }
            set
            {
                _property = value;
                // The derived name replaces any ColumnName set earlier, so an explicit ColumnName
                // must be assigned after Property to take effect.
                _columnName = CamelCaseUnderScopeTransUtils.CamelCase2UnderScope(_property.Name, false);
            }
        }

        

        public MethodInfo SetterMethod
        {
            get
            {
                return _setter_method;
            }
            set
            {
                _setter_method = value;
            }
        }

        public MethodInfo GetterMethod
        {
            get
            {
                return _getter_method;
            }
            set
            {
                _getter_method = value;
            }
        }

        public String ColumnName
        {
            get
            {
                return _columnName;
            }
            set
            {
                _columnName = value;
            }
        }

        public int ColumnOrdinate
        {
            get
            {
                return _columnOrdinate;
            }
            set
            {
                this._columnOrdinate = value;
            }
        }

        public bool IsUnique { get; set; }

        public IReferenceKey ReferenceKey { get; set; }

        /// <summary>
        /// Reads by position, not by name, so ColumnOrdinate must match the column order of the
        /// query that produced the cursor.
        /// </summary>
        public T Value<T>(IDataCursor cursor)
        {
            return cursor.GetColumnValue<T>(this._columnOrdinate);
        }
    }
}
