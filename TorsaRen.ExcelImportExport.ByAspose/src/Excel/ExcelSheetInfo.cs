using System;

namespace TorsaRen.Excel
{
    /// <summary>
    /// 功能：Excel文档中的一个Sheet
    /// </summary>
    public class ExcelSheetInfo
    {
        /// <summary>
        /// 属性：Sheet名称
        /// </summary>
        public string TABLE_NAME { get; set; }
    }
}
