/*
 * Builds column mappings from attributes: the sheet name comes from ExcelSheetAttribute or falls
 * back to the class name, and the column list holds each public property that the attribute
 * provider reports as a column, skipping the rest.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace TorsaRen.Excel
{
    /// <summary>
    /// 功能：基于特性的列属性与实体属性关系映射信息管理
    /// </summary>
    public class ExcelColumnMngImpl : IExcelColumnMng
    {
        /// <summary>
        /// 私有属性：实体属性的列特性提供者
        /// </summary>
        private AttributeProviderOrmProperty2ExcelColumn _attributeProvider;

        /// <summary>
        /// 构造方法
        /// </summary>
        public ExcelColumnMngImpl(AttributeProviderOrmProperty2ExcelColumn attributeProvider)
        {
            _attributeProvider = attributeProvider;
        }

        /// <summary>
        /// 功能：实体类的 ExcelSheetAttribute 名称，没有时为类名
        /// </summary>
        public string GetSheetName(Type type)
        {
            ExcelSheetAttribute excelSheetAttribute = (ExcelSheetAttribute)Attribute.GetCustomAttribute(type, typeof(ExcelSheetAttribute));
            // Customer has no sheet attribute, so its sheet is named "Customer".
            return excelSheetAttribute == null ? type.Name : excelSheetAttribute.Name;
        }

        /// <summary>
        /// 功能：实体类中有列特性的属性与列的映射，按声明顺序
        /// </summary>
        public IList<ExcelColumnAndPropertyMap> ListClmPropertyMap(Type type)
        {
            List<ExcelColumnAndPropertyMap> list = new List<ExcelColumnAndPropertyMap>();
            // Column order follows the order GetProperties returns, which the tests expect to be
            // declaration order.
            foreach (PropertyInfo propertyInfo in type.GetProperties())
            {
                ExcelColumnAttribute columnInfo = _attributeProvider.GetExcelColumn(propertyInfo);
                if (columnInfo != null) list.Add(new ExcelColumnAndPropertyMap(propertyInfo, columnInfo));
            }
            return list;
        }
    }
}
