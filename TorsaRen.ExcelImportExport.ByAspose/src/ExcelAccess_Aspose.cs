/*
 * Reads Excel workbooks through Aspose.Cells: it lists sheet names, loads one sheet as a string
 * DataTable, and imports typed model lists. Failures are returned as text inside KeyText instead
 * of being thrown. Both public ImportData overloads build a sheet-loading delegate, one from a
 * file name and one from an open workbook, and hand it to a private loop. That loop maps each
 * requested type to a sheet name, loads the sheet, and passes the table to ExcelDataMap. All error
 * messages are joined into one string returned beside the lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Aspose.Cells;
using TorsaRen.Excel;
using TorsaRen.Extend;

namespace TorsaRen.ExcelImportExport.ByAspose
{
    public class ExcelAccess_Aspose : IExcelAccess
    {
        /// <summary>
        /// 取得Excel文档所有Sheet
        /// </summary>
        /// <param name="xlsFileName"></param>
        /// <returns></returns>
        public KeyText<IList<ExcelSheetInfo>> TryListExcelSheets(string xlsFileName)
        {
            // Any failure, whether opening the file or reading sheets, yields a null list with the
            // exception message.
            try
            {
                Workbook workbook = new Workbook(xlsFileName);

                List<ExcelSheetInfo> list = new List<ExcelSheetInfo>();
                for (int i = 0; i < workbook.Worksheets.Count; i++)
                {
                    Worksheet table = workbook.Worksheets[i];
                    list.Add(new ExcelSheetInfo()
                    {
                        TABLE_NAME = table.Name
                    });
                }

                return new KeyText<IList<ExcelSheetInfo>>(list);
            }
            catch (Exception ex)
            {
                return new KeyText<IList<ExcelSheetInfo>>(null, ex.Message);
            }
        }

        /// <summary>
        /// 读取Excel文件数据
        /// </summary>
        /// <param name="xlsFileName"></param>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        public KeyText<DataTable> TryLoadExcelData(string xlsFileName, string sheetName)
        {
            Workbook workbook;
            // Only opening the file is guarded here; errors while reading the sheet are caught by
            // the workbook overload.
            try
            {
                workbook = new Workbook(xlsFileName);
            }
            catch (Exception ex)
            {
                return new KeyText<DataTable>(null, ex.Message);
            }
            return TryLoadExcelData(workbook, sheetName);
        }

        /// <summary>
        /// 读取已打开的Excel工作簿数据
        /// </summary>
        /// <param name="workbook"></param>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        public KeyText<DataTable> TryLoadExcelData(Workbook workbook, string sheetName)
        {
            try
            {
                // An empty or null sheetName falls back to the first worksheet. A failed lookup by
                // name ends up in the catch below as text.
                Cells cells = string.IsNullOrEmpty(sheetName) ? workbook.Worksheets[0].Cells : workbook.Worksheets[sheetName].Cells;
                // MaxDataRow and MaxDataColumn are zero-based last indexes, so +1 gives counts.
                // With data in A1:C5 this exports 5 rows and 3 columns, and true turns the first
                // row into column names, leaving 4 data rows.
                DataTable dt = cells.ExportDataTableAsString(0, 0, cells.MaxDataRow + 1, cells.MaxDataColumn + 1, true);
                // When the first sheet was chosen by default, the table name is the empty or null
                // name passed in, not the sheet's real name.
                dt.TableName = sheetName;

                return new KeyText<DataTable>(dt);
            }
            catch (Exception ex)
            {
                return new KeyText<DataTable>(null, ex.Message);
            }
        }

        /// <summary>
        /// 导入Excel文件中所有模型数据
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="excelColumnMng"></param>
        /// <param name="temples"></param>
        /// <returns></returns>
        public KeyText<IList<IList>> ImportData(string fileName, IExcelColumnMng excelColumnMng, IList<Type> temples)
        {
            // The captured file name is reopened by TryLoadExcelData for every type, so the file
            // is parsed once per requested sheet.
            return ImportData(delegate(string sheetName) { return this.TryLoadExcelData(fileName, sheetName); }, excelColumnMng, temples);
        }

        /// <summary>
        /// 导入已打开的Excel工作簿中所有模型数据
        /// </summary>
        /// <param name="workbook"></param>
        /// <param name="excelColumnMng"></param>
        /// <param name="temples"></param>
        /// <returns></returns>
        public KeyText<IList<IList>> ImportData(Workbook workbook, IExcelColumnMng excelColumnMng, IList<Type> temples)
        {
            // Unlike the file overload, every sheet is read from this one already-open workbook.
            return ImportData(delegate(string sheetName) { return this.TryLoadExcelData(workbook, sheetName); }, excelColumnMng, temples);
        }

        private KeyText<IList<IList>> ImportData(Converter<string, KeyText<DataTable>> loadSheet, IExcelColumnMng excelColumnMng, IList<Type> temples)
        {
            List<IList> lists = new List<IList>();

            // Errors from every sheet are appended here, and the method as a whole never fails;
            // callers must check the returned text.
            string errMsgAll = "";

            foreach (Type temple in temples)
            {
                ExcelSheetAttribute excelSheetAttribute;
                string sheetName;
                KeyText<DataTable> readTableRes;
                IList tempLists;

                excelSheetAttribute = (ExcelSheetAttribute)Attribute.GetCustomAttribute(temple, typeof(ExcelSheetAttribute));

                // A type without ExcelSheetAttribute is read from a sheet named after the type's
                // simple name, so a type named Order reads sheet "Order".
                sheetName = excelSheetAttribute == null ? temple.Name : excelSheetAttribute.Name;

                readTableRes = loadSheet(sheetName);
                // A sheet that cannot be read adds no list but its error to the message, so the
                // result may have fewer lists than the types passed in, and the indexes need not
                // line up.
                if (readTableRes.Key != null)
                {
                    // errMsgAll is passed by ref so that mapping problems can be added to the same
                    // message.
                    tempLists = ExcelDataMap.ImportData_Sheet(readTableRes.Key, temple, excelColumnMng, ref errMsgAll);

                    lists.Add(tempLists);
                }
                else errMsgAll += string.Format("Sheet[{0}]无法读取：{1}；", sheetName, readTableRes.Text);

            }// foreach (Type temple in temples)
            // The lists are returned even when errMsgAll is not empty.
            return new KeyText<IList<IList>>(lists, errMsgAll);
        }
    }
}
