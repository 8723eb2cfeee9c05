using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;

namespace CalvoVio.Model.Common
{
    public static class DataTableExtensions
    {
        /// <summary>
        /// One T per row: each settable property takes the value of the column of the same name
        /// (case-insensitive), converted to the property's type with the invariant culture, as
        /// the text columns of a DataSet read from XML need. Properties without a column, and
        /// empty cells, keep their defaults.
        /// </summary>
        public static List<T> ToList<T>(this DataTable table) where T : new()
        {
            List<T> list = new List<T>();
            PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (DataRow row in table.Rows)
            {
                T item = new T();
                foreach (PropertyInfo property in properties)
                {
                    if (!property.CanWrite || !table.Columns.Contains(property.Name))
                    {
                        continue;
                    }
                    object value = row[property.Name];
                    if (value == null || value == DBNull.Value)
                    {
                        continue;
                    }
                    Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    if (value is string && ((string)value).Length == 0 && type != typeof(string))
                    {
                        continue;
                    }
                    if (type.IsEnum)
                    {
                        property.SetValue(item, System.Enum.Parse(type, value.ToString(), true), null);
                    }
                    else if (type.IsAssignableFrom(value.GetType()))
                    {
                        property.SetValue(item, value, null);
                    }
                    else if (typeof(IConvertible).IsAssignableFrom(type))
                    {
                        property.SetValue(item, Convert.ChangeType(value, type, CultureInfo.InvariantCulture), null);
                    }
                }
                list.Add(item);
            }
            return list;
        }
    }
}
