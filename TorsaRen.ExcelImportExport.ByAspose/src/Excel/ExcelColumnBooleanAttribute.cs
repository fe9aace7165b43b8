using System;

namespace TorsaRen.Excel
{
    /// <summary>
    /// 功能：布尔属性对应的Excel列
    /// 说明：设置了真/假文本时按文本导出导入，否则为 TRUE/FALSE
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExcelColumnBooleanAttribute : ExcelColumnAttribute
    {
        /// <summary>
        /// 属性：真的文本
        /// </summary>
        public string TrueString { get; set; }

        /// <summary>
        /// 属性：假的文本
        /// </summary>
        public string FalseString { get; set; }
    }
}
