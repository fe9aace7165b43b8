/*
 * Reads the ExcelColumnAttribute, or a subclass such as the boolean column attribute, from one
 * property; a property without one gives null and is not a column.
 */
using System;
using System.Reflection;

namespace TorsaRen.Excel
{
    /// <summary>
    /// 功能：读取实体属性上的列特性
    /// </summary>
    public class AttributeProviderOrmProperty2ExcelColumn
    {
        /// <summary>
        /// 功能：属性的列特性，没有时为null
        /// </summary>
        public ExcelColumnAttribute GetExcelColumn(PropertyInfo propertyInfo)
        {
            return (ExcelColumnAttribute)Attribute.GetCustomAttribute(propertyInfo, typeof(ExcelColumnAttribute));
        }
    }
}
