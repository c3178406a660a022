/*
 * Converts by hand between DataTable, entity lists and JSON text. DT2JSON walks rows and columns,
 * writing each column name as a key and each cell through Obj2JSON. Obj2JSON picks a rendering by
 * the value's runtime type name, recurses into DT2JSON for nested tables and sends text to
 * String2JSON. GetList and ToDataTable map between rows and objects by public property name using
 * reflection, and Deserialize hands parsing to the Json library.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace wcfJson
{
    /// <summary>
    /// JSON 转换帮助类
    /// </summary>
    public class JsonDal
    {
        /// <summary>
        /// DataTable 转 JSON
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string DT2JSON(DataTable dt)
        {
            StringBuilder sb = new StringBuilder();
            // A null table yields an empty string rather than "[]", while a table with no rows
            // yields "[]".
            if (dt != null)
            {
                sb.Append('[');
                for (int row = 0; row < dt.Rows.Count; row++)
                {
                    sb.Append('{');
                    for (int col = 0; col < dt.Columns.Count; col++)
                    {
                        sb.Append("\"" + dt.Columns[col].ColumnName + "\":");
                        sb.Append(Obj2JSON(dt.Rows[row][col]));
                        // Commas go only between cells, so a row with columns a and b becomes
                        // {"a":1,"b":2} with no trailing comma.
                        if (col < dt.Columns.Count - 1)
                        {
                            sb.Append(',');
                        }
                    }
                    // Earlier rows close with a brace and comma and the last row with a brace
                    // alone, giving [{...},{...}] for two rows.
                    if (row < dt.Rows.Count - 1)
                    {
                        sb.Append("},");
                    }
                    else
                    {
                        sb.Append('}');
                    }
                }
                sb.Append(']');
            }
            return sb.ToString();
        }

        /// <summary>
        /// 对象转 JSON
        /// </summary>
        /// <param name="jobj"></param>
        /// <returns></returns>
        public static string Obj2JSON(object jobj)
        {
            if (jobj == null)
            {
                return "null";
            }
            // Matching on the exact type name means types not listed, such as float or uint, fall
            // through to the final return.
            string typeName = jobj.GetType().ToString();
            if (typeName == "System.Int32")
            {
                return ((int)jobj).ToString();
            }
            if (typeName == "System.Int16")
            {
                return ((short)jobj).ToString();
            }
            if (typeName == "System.Int64")
            {
                return ((long)jobj).ToString();
            }
            if (typeName == "System.Double")
            {
                // Invariant culture keeps a dot as the decimal separator, so 1.5 stays 1.5 on a
                // machine whose culture uses a comma.
                return ((double)jobj).ToString(CultureInfo.InvariantCulture);
            }
            if (typeName == "System.Decimal")
            {
                return ((decimal)jobj).ToString(CultureInfo.InvariantCulture);
            }
            if (typeName == "System.Byte")
            {
                return ((byte)jobj).ToString();
            }
            if (typeName == "System.Guid")
            {
                return "\"" + ((Guid)jobj).ToString() + "\"";
            }
            if (typeName == "System.Boolean")
            {
                // Boolean.ToString gives True or False, which is lowered here to the JSON literals
                // true and false.
                return ((bool)jobj).ToString().ToLower();
            }
            if (typeName == "System.DateTime")
            {
                return DateTime2JSON((DateTime)jobj);
            }
            // DataTable cells store missing values as DBNull, so empty cells become null in the
            // output.
            if (typeName == "System.DBNull")
            {
                return "null";
            }
            if (typeName == "System.Data.DataTable")
            {
                return DT2JSON((DataTable)jobj);
            }
            if (typeName == "System.String")
            {
                return String2JSON((string)jobj);
            }
            return "\"????\"";
        }

        /// <summary>
        /// 字符串转 JSON
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string String2JSON(string s)
        {
            if (s == null)
            {
                return "null";
            }
            if (s.Length == 0)
            {
                return "\"\"";
            }
            char c;
            int i;
            int len = s.Length;
            StringBuilder sb = new StringBuilder(len + 4);
            string hex = "";
            for (i = 0; i < len; i++)
            {
                c = s[i];
                // The forward slash is escaped too, so a/b is written as a\/b, which JSON readers
                // treat as the same text.
                if (c == '\\' || c == '"' || c == '/')
                {
                    sb.Append('\\');
                    sb.Append(c);
                }
                else if (c == '\b')
                {
                    sb.Append("\\b");
                }
                else if (c == '\t')
                {
                    sb.Append("\\t");
                }
                else if (c == '\n')
                {
                    sb.Append("\\n");
                }
                else if (c == '\f')
                {
                    sb.Append("\\f");
                }
                else if (c == '\r')
                {
                    sb.Append("\\r");
                }
                else if (c < ' ')
                {
                    hex = "000" + ((int)c).ToString("x", CultureInfo.InvariantCulture);
                    sb.Append("\\u" + hex.Substring(hex.Length - 4));
                }
                else
                {
                    sb.Append(c);
                }
            }
            return "\"" + sb.ToString() + "\"";
        }

        /// <summary>
        /// 时间转 JSON
        /// </summary>
        /// <param name="dte"></param>
        /// <returns></returns>
        public static string DateTime2JSON(DateTime dte)
        {
            // DateTime.ToString uses the current culture's format, so the same value can serialize
            // differently on machines with different regional settings.
            return "\"" + dte.ToString() + "\"";
        }

        /// <summary>
        /// DataTable 转实体列表
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static List<T> GetList<T>(DataTable obj) where T : class, new()
        {
            List<T> list = new List<T>();
            if (obj != null)
            {
                T item;
                foreach (DataRow row in obj.Rows)
                {
                    // Each row gets a fresh instance, and properties with no matching column keep
                    // their default.
                    item = Activator.CreateInstance<T>();
                    foreach (PropertyInfo property in item.GetType().GetProperties())
                    {
                        if (row.Table.Columns.Contains(property.Name))
                        {
                            // The cell is always converted with ToString, so this works only for
                            // string properties and throws on others. A DBNull cell becomes the
                            // empty string.
                            property.SetValue(item, row[property.Name].ToString(), null);
                        }
                    }
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// 实体列表转 DataTable
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="items"></param>
        /// <returns></returns>
        public static DataTable ToDataTable<T>(List<T> items)
        {
            DataTable table = new DataTable(typeof(T).Name);
            PropertyInfo[] properties = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            Type columnType;
            foreach (PropertyInfo property in properties)
            {
                columnType = GetCoreType(property.PropertyType);
                // GetCoreType strips Nullable, so an int? property becomes an int column while a
                // string property stays a string column.
                table.Columns.Add(property.Name, columnType);
            }
            object[] values;
            int i;
            foreach (T item in items)
            {
                values = new object[properties.Length];
                for (i = 0; i < properties.Length; i++)
                {
                    // Values are read in the same order the columns were added, which keeps each
                    // value under its own column.
                    values[i] = properties[i].GetValue(item, null);
                }
                table.Rows.Add(values);
            }
            return table;
        }

        /// <summary>
        /// 是否可为空类型
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static bool IsNullable(Type t)
        {
            // Reference types and Nullable<T> count as nullable, while plain value types such as
            // int do not.
            return !t.IsValueType || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>);
        }

        /// <summary>
        /// 获取基础类型
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static Type GetCoreType(Type t)
        {
            if (t != null && IsNullable(t))
            {
                if (!t.IsValueType)
                {
                    return t;
                }
                // For int? this returns int, reference types come back unchanged, and a null type
                // reaches the final return as null.
                return Nullable.GetUnderlyingType(t);
            }
            return t;
        }

        /// <summary>
        /// JSON 反序列化
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public static T Deserialize<T>(string strValue)
        {
            // Parsing, and any error on malformed text, comes from the Json library's JsonReader
            // and JsonDeserializer.
            return Json.JsonDeserializer.Deserialize<T>(new Json.JsonReader(strValue));
        }
    }
}
