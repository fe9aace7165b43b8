using System;

namespace TorsaRen.Excel
{
    /// <summary>
    /// 功能：实体类对应的Sheet名称
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ExcelSheetAttribute : Attribute
    {
        /// <summary>
        /// 属性：Sheet名称
        /// </summary>
        public string Name { get; set; }
    }
}
