using System;

namespace TorsaRen.Excel
{
    /// <summary>
    /// 功能：Excel导入导出常量
    /// </summary>
    public static class ExcelConst
    {
        /// <summary>
        /// 日期时间单元格的格式：长日期+时间
        /// </summary>
        public const string DateTimeStyle = "yyyy-MM-dd HH:mm:ss";
    }
}
