/*
 * Pairs an entity property with its column attribute so import and export can go between column
 * titles and properties; both values are set only in the constructor.
 */
using System;
using System.Reflection;

namespace TorsaRen.Excel
{
    /// <summary>
    /// 功能：导入导出的列属性与实体属性关系映射信息
    /// </summary>
    public class ExcelColumnAndPropertyMap
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public ExcelColumnAndPropertyMap(PropertyInfo propertyInfo, ExcelColumnAttribute columnInfo)
        {
            PropertyInfo = propertyInfo;
            ColumnInfo = columnInfo;
        }

        /// <summary>
        /// 属性：实体属性
        /// </summary>
        public PropertyInfo PropertyInfo { get; private set; }

        /// <summary>
        /// 属性：列特性
        /// </summary>
        public ExcelColumnAttribute ColumnInfo { get; private set; }
    }
}
