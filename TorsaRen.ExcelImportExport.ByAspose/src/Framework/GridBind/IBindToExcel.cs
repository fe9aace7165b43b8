/*
 * Writes raw tabular data into a new workbook, one sheet per DataTable named after the table or
 * one named sheet for a string array, saved to a file or returned as a MemoryStream.
 */
using System;
using System.Data;
using System.IO;
using TorsaRen.Extend;

namespace TorsaRen.Framework.GridBind
{
    /// <summary>
    /// 功能：把表格数据写入新的Excel工作簿，保存为文件或返回内存流
    /// </summary>
    public interface IBindToExcel
    {
        KeyText<bool> DataSetToExcel(DataSet data, string excelFileName);
        MemoryStream DataSetToExcel(DataSet data);
        KeyText<bool> DataTableToExcel(DataTable data, string excelFileName);
        MemoryStream DataTableToExcel(DataTable data);
        KeyText<bool> ArrayToExcel(string[,] data, string sheetName, string excelFileName);
        MemoryStream ArrayToExcel(string[,] data, string sheetName);
    }
}
