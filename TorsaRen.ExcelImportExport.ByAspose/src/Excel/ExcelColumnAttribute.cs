using System;

namespace TorsaRen.Excel
{
    /// <summary>
    /// 功能：实体属性对应的Excel列，Title 为表头文字
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExcelColumnAttribute : Attribute
    {
        /// <summary>
        /// 属性：表头文字
        /// </summary>
        public string Title { get; set; }
    }
}
