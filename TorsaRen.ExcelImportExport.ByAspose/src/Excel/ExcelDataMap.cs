/*
 * Turns a sheet read as a DataTable of text into a typed list: each row becomes a new entity, each
 * mapped column is found in the table by its title, and the cell text is converted to the property
 * type. A failed conversion never stops the import; the property keeps its default and a message
 * naming the sheet, row, column and value is appended.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace TorsaRen.Excel
{
    /// <summary>
    /// 功能：把Sheet数据(文本)转换为实体
    /// 说明：按列标题对应实体属性；无法转换的值不赋值，并返回说明，不抛出异常
    /// </summary>
    public static class ExcelDataMap
    {
        /// <summary>
        /// 功能：Sheet数据的每一行转换为一个实体
        /// </summary>
        /// <param name="table">Sheet数据，列名为表头文字</param>
        /// <param name="type">实体类型</param>
        /// <param name="excelColumnMng">列属性与实体属性关系映射信息管理接口</param>
        /// <param name="message">追加无法转换的值的说明</param>
        /// <returns>该实体类型的 List</returns>
        public static IList ImportData_Sheet(DataTable table, Type type, IExcelColumnMng excelColumnMng, ref string message)
        {
            IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
            IList<ExcelColumnAndPropertyMap> clmPropertyMapList = excelColumnMng.ListClmPropertyMap(type);
            foreach (DataRow row in table.Rows)
            {
                object item = Activator.CreateInstance(type);
                string rowMessage = LoadPropertyValues(item, row, clmPropertyMapList);
                if (rowMessage != null) message += rowMessage;
                // Rows with failed cells are still added, so the list always has one entity per
                // table row.
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// 功能：用一行数据给实体的属性赋值
        /// </summary>
        /// <returns>无法转换的值的说明(Sheet、行、列、值)，全部转换成功时为null</returns>
        public static string LoadPropertyValues(object item, DataRow row, IList<ExcelColumnAndPropertyMap> clmPropertyMapList)
        {
            string message = null;
            foreach (ExcelColumnAndPropertyMap clmPropertyMap in clmPropertyMapList)
            {
                string title = clmPropertyMap.ColumnInfo.Title;
                // A title missing from the table is skipped without a message, leaving that
                // property at its default.
                if (!row.Table.Columns.Contains(title)) continue;
                // DBNull becomes an empty string, which ConvertValue maps to the default.
                string text = Convert.ToString(row[title], CultureInfo.InvariantCulture);
                try
                {
                    clmPropertyMap.PropertyInfo.SetValue(item, ConvertValue(text, clmPropertyMap), null);
                }
                catch (Exception)
                {
                    // Adding 2 to the row index accounts for the title row and 1-based numbering,
                    // so the first data row is reported as 第2行.
                    message += string.Format("Sheet[{0}]第{1}行[{2}]列的值[{3}]无法转换；",
                        row.Table.TableName, row.Table.Rows.IndexOf(row) + 2, title, text);
                }
            }
            return message;
        }

        /// <summary>
        /// 功能：单元格文本转换为属性类型的值，空文本为类型的默认值
        /// </summary>
        private static object ConvertValue(string text, ExcelColumnAndPropertyMap clmPropertyMap)
        {
            Type propertyType = clmPropertyMap.PropertyInfo.PropertyType;
            Type valueType = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
            // Empty text gives the default for plain value types (0, false, DateTime.MinValue) and
            // null for strings and Nullable types.
            if (text.Length == 0) return propertyType == valueType && propertyType.IsValueType ? Activator.CreateInstance(propertyType) : null;
            if (valueType == typeof(string)) return text;
            if (valueType == typeof(bool))
            {
                // 设置了真/假文本的列按文本转换，其余为 True/False 或 TRUE/FALSE
                ExcelColumnBooleanAttribute booleanColumn = clmPropertyMap.ColumnInfo as ExcelColumnBooleanAttribute;
                if (booleanColumn != null && text == booleanColumn.TrueString) return true;
                if (booleanColumn != null && text == booleanColumn.FalseString) return false;
                // Other text goes to bool.Parse, which accepts True or False in any case and
                // throws otherwise.
                return bool.Parse(text);
            }
            if (valueType == typeof(DateTime))
            {
                // 没有日期格式的单元格显示为日期序列数
                double serial;
                // A plain number is read as an OLE Automation date, so 1.5 becomes noon on 31
                // December 1899.
                if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out serial)) return DateTime.FromOADate(serial);
                return DateTime.Parse(text, CultureInfo.InvariantCulture);
            }
            // Remaining types use Convert.ChangeType with invariant culture, so "0.1" needs a dot
            // and "很多" throws.
            return Convert.ChangeType(text, valueType, CultureInfo.InvariantCulture);
        }
    }
}
