/*
 * Writes ADO.NET tables, or a two-dimensional string array, into an Aspose.Cells workbook, with
 * one worksheet per table. The workbook is saved either to a named file or to a memory stream.
 * Each public pair of overloads forwards to a private worker that takes a file name and a ref
 * stream. A null file name makes the worker fill the stream, so the stream-returning overloads
 * pass null and hand back whatever the worker stored. DataTable export is routed through the
 * DataSet worker, so both share one layout and date formatting.
 */
using System;
using System.Data;
using TorsaRen.Framework.GridBind;
using System.IO;
using Aspose.Cells;
using TorsaRen.Extend;

namespace TorsaRen.ExcelImportExport.ByAspose
{
    public class BindToExcelImpl:IBindToExcel
    {
        #region 通过Aspose来操作excel: DataSetToExcel
        public KeyText<bool> DataSetToExcel(DataSet data, string excelFileName)
        {
            MemoryStream stream = null;
            return this.DataSetToExcel(data, excelFileName, ref stream);
        }
        public MemoryStream DataSetToExcel(DataSet data)
        {
            MemoryStream mstream = null;
            this.DataSetToExcel(data, null, ref mstream);
            return mstream;
        }
        /// <summary>
        /// Shared worker for both DataSet overloads. Aspose exceptions are not caught here, so they
        /// reach the caller. Otherwise the result is always constructed with true.
        /// </summary>
        private KeyText<bool> DataSetToExcel(DataSet data, string excelFileName, ref MemoryStream stream)
        {
            Workbook book = new Workbook();
            // Clearing first means the saved workbook holds only the sheets added below, in the
            // order of data.Tables.
            book.Worksheets.Clear();
            foreach (DataTable table in data.Tables)
            {
                // Worksheets.Add() returns the index of the new sheet, which the indexer then uses
                // to fetch it.
                Aspose.Cells.Worksheet worksheet = book.Worksheets[book.Worksheets.Add()];
                worksheet.Name = table.TableName;

                int headerColumnIndex = 0;
                foreach (DataColumn column in table.Columns)
                {
                    // Row 0 holds the column names, so the data rows must start one row lower.
                    worksheet.Cells[0, headerColumnIndex++].PutValue(column.ColumnName);
                }

                int rowIndex = 0;
                foreach (DataRow row in table.Rows)
                {
                    // Incrementing before writing places the first DataRow at sheet row 1, just
                    // under the header; a table with 3 rows fills sheet rows 1 to 3.
                    rowIndex++;
                    for (int columnIndex = 0; columnIndex < table.Columns.Count; columnIndex++)
                    {
                        // Null and DBNull values are skipped, which leaves those cells empty
                        // rather than writing a placeholder.
                        if (row[columnIndex] != null && row[columnIndex] != DBNull.Value)
                        {
                            worksheet.Cells[rowIndex, columnIndex].PutValue(row[columnIndex]);
                            // Date formatting is decided by the column's declared DataType rather
                            // than by the value. The custom format is applied after the value is
                            // put.
                            if (table.Columns[columnIndex].DataType == typeof(DateTime))
                            {
                                worksheet.Cells[rowIndex, columnIndex].SetStyle(new Aspose.Cells.Style()
                                {
                                    Custom = Excel.ExcelConst.DateTimeStyle
                                });
                            }
                        }
                    }
                }
            }
            // An empty name is treated like null: output goes to the ref stream and nothing is
            // written to disk.
            if (string.IsNullOrEmpty(excelFileName))
                stream = book.SaveToStream();
            else
                book.Save(excelFileName);
            return new KeyText<bool>(true);
        }
        #endregion

        #region 通过Aspose来操作excel: DataTableToExcel
        public KeyText<bool> DataTableToExcel(DataTable data, string excelFileName)
        {
            MemoryStream stream = null;
            return this.DataTableToExcel(data, excelFileName, ref stream);
        }
        public MemoryStream DataTableToExcel(DataTable data)
        {
            MemoryStream mstream = null;
            this.DataTableToExcel(data, null, ref mstream);
            return mstream;
        }
        private KeyText<bool> DataTableToExcel(DataTable dataTable, string excelFileName, ref MemoryStream stream)
        {
            DataSet data = new DataSet();
            // Copy is needed because a DataTable can belong to only one DataSet, and adding the
            // caller's own table could throw if it already has one. The copy also leaves the
            // caller's table untouched.
            data.Tables.Add(dataTable.Copy());
            return this.DataSetToExcel(data, excelFileName, ref stream);
        }
        #endregion

        #region 通过Aspose来操作excel: ArrayToExcel
        public KeyText<bool> ArrayToExcel(string[,] data, string sheetName, string excelFileName)
        {
            MemoryStream stream = null;
            return this.ArrayToExcel(data, sheetName, excelFileName, ref stream);
        }
        public MemoryStream ArrayToExcel(string[,] data, string sheetName)
        {
            MemoryStream mstream = null;
            this.ArrayToExcel(data, sheetName, null, ref mstream);
            return mstream;
        }
        /// <summary>
        /// Array indexes map directly to cell coordinates, with no header row; a 2-by-3 array fills
        /// A1:C2.
        /// </summary>
        private KeyText<bool> ArrayToExcel(string[,] dataArr, string sheetName, string excelFileName, ref MemoryStream stream)
        {
            Workbook book = new Workbook();
            book.Worksheets.Clear();
            Aspose.Cells.Worksheet worksheet = book.Worksheets[book.Worksheets.Add()];
            worksheet.Name = sheetName;

            // Dimension 1 is the column count and dimension 0 the row count, so dataArr[r, c]
            // lands at row r, column c.
            int colCount = dataArr.GetLength(1);
            int rowCount = dataArr.GetLength(0);

            int rowIndex = 0;
            while (rowIndex < rowCount)
            {
                int columnIndex = 0;
                while (columnIndex < colCount)
                {
                    string cellValue = dataArr[rowIndex, columnIndex];
                    worksheet.Cells[rowIndex, columnIndex].PutValue(cellValue);

                    if (cellValue != null && cellValue.GetType() == typeof(DateTime))
                    {
                        worksheet.Cells[rowIndex, columnIndex].SetStyle(new Aspose.Cells.Style()
                        {
                            Custom = Excel.ExcelConst.DateTimeStyle
                        });
                    }

                    columnIndex++;
                }// while (columnIndex < colCount)
                rowIndex++;
            }// while (rowIndex < rowCount)

            // Same output rule as the DataSet worker: a null or empty name fills the ref stream
            // instead of saving a file.
            if (string.IsNullOrEmpty(excelFileName))
                stream = book.SaveToStream();
            else
                book.Save(excelFileName);
            return new KeyText<bool>(true);
        }
        #endregion
    }
}
