/*
 * Prepares an Aspose.Cells worksheet as a fill-in template: a bordered, locked header row, a
 * bordered, unlocked body of RowCount rows below it, and hidden gridlines. The constructor does
 * this in a fixed order and keeps the sheet and both sizes for the later calls. Afterwards callers
 * can lock more rows, columns or ranges, add whole-number, decimal or date validation to a column,
 * and protect the workbook structure. Each styling call copies only the properties switched on in
 * its StyleFlag, so other formatting on the cells stays as it was.
 */
using System;
using System.Globalization;
using Aspose.Cells;

namespace TorsaRen.ExcelImportExport.ByAspose
{
    /// <summary>
    /// Excel操作帮助类
    /// </summary>
    public class ExcelOperateImpl
    {

        /// <summary>
        /// 当前工作表
        /// </summary>
        private Worksheet WorkSheet { get; set; }
        /// <summary>
        /// 总的列数
        /// </summary>
        private int ColumnCount { get; set; }
        /// <summary>
        /// 总的行数
        /// </summary>
        private int RowCount { get; set; }

        /// <summary>
        /// 构造函数，初始化Excel样式（设置表样标题格式-无锁）
        /// </summary>
        /// <param name="workSheet"></param>
        /// <param name="rowCount"></param>
        /// <param name="columnCount"></param>
        public ExcelOperateImpl( Worksheet workSheet, int rowCount, int columnCount)
        {
            // The sizes must be stored before SetHeaderStyle and SetBodyStyle run, because both
            // build their ranges from them.
            RowCount = rowCount;
            ColumnCount = columnCount;
            WorkSheet = workSheet;

            int i;
            Style cellStyle;
            StyleFlag styleFlag = new StyleFlag();

            //默认列均为锁定
            for (i = 0; i <= 255; i++)
            {
                // Marks 256 columns, indexes 0 through 255, as locked, so every cell outside the
                // body range set later stays locked; Excel enforces this flag only on a protected
                // sheet.
                cellStyle = WorkSheet.Cells.Columns[i].Style;
                cellStyle.IsLocked = true;
                styleFlag.Locked = true;
                WorkSheet.Cells.Columns[i].ApplyStyle(cellStyle, styleFlag);

            }

            //去掉网格线
            WorkSheet.IsGridlinesVisible = false;
            //设置标题样式
            SetHeaderStyle();
            //设置正文样式
            SetBodyStyle();
            //设置行和列不能增加
            Protection pw;
            // These switches forbid inserting or deleting rows and columns; Excel applies them
            // while the sheet is protected.
            pw = WorkSheet.Protection;
            pw.AllowDeletingColumn = false; //删除列
            pw.AllowDeletingRow = false;  //删除行
            pw.AllowInsertingColumn = false; //插入列
            pw.AllowInsertingRow = false; //插入行
            //以上工作表设置到Excel工作表后，可以禁止用户在工作表时插入和删除行和列


        }

        /// <summary>
        /// 设置标题样式（带边框且加锁）
        /// </summary>
        private void SetHeaderStyle()
        {
            Range headerRange;
            // Covers row 0 only, columns 0 to ColumnCount-1; for example, a ColumnCount of 5 gives
            // cells A1:E1.
            headerRange = WorkSheet.Cells.CreateRange(0, 0, 1, ColumnCount);
            // Starts from the style of the first header cell and applies it to the whole row; the
            // flags below limit the copy to borders, locking and vertical alignment.
            Style style = WorkSheet.Cells[0, 0].GetStyle();
            style.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
            style.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
            style.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
            style.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;
            style.VerticalAlignment = TextAlignmentType.Center;
            style.IsLocked = true;
            StyleFlag styleFlag = new StyleFlag();
            styleFlag.Borders = true;
            styleFlag.Locked = true;
            styleFlag.VerticalAlignment = true;
            headerRange.ApplyStyle(style, styleFlag);
        }



        /// <summary>
        /// 设置正文样式：带边框且不加锁
        /// </summary>
        private void SetBodyStyle()
        {
            //数据区域加边框
            Range dataRange;
            // The body starts at row 1, under the header, and spans RowCount rows: with a RowCount
            // of 10 it covers rows 1 to 10. Because this runs after the column loop, its unlocked
            // flag overrides the column lock for these cells only.
            dataRange = WorkSheet.Cells.CreateRange(1, 0, RowCount, ColumnCount);
            Style style = WorkSheet.Cells[1, 0].GetStyle();
            style.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
            style.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
            style.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
            style.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;
            style.IsLocked = false;
            StyleFlag styleFlag = new StyleFlag();
            styleFlag.Borders = true;
            // Locked must be flagged even though the value is false, or ApplyStyle would not copy
            // the unlocked state.
            styleFlag.Locked = true;
            dataRange.ApplyStyle(style, styleFlag);
        }


        /// <summary>
        /// 锁定行
        /// </summary>
        /// <param name="RowIndex"></param>
        public void LockRow(int RowIndex)
        {
            Style cellStyle;
            // Only the Locked flag is applied, so the row keeps its borders; the first cell's
            // style serves only as a base.
            cellStyle = WorkSheet.Cells[RowIndex, 0].GetStyle();
            cellStyle.IsLocked = true;
            StyleFlag styleFlag = new StyleFlag();
            styleFlag.Locked = true;
            WorkSheet.Cells.Rows[RowIndex].ApplyStyle(cellStyle, styleFlag);
        }

        /// <summary>
        /// 锁定列
        /// </summary>
        /// <param name="ColumnIndex"></param>
        public void LockColumn(int ColumnIndex)
        {
            Style cellStyle;
            // As in LockRow, only locking is copied, so the column's other formatting is kept.
            cellStyle = WorkSheet.Cells.Columns[ColumnIndex].Style;
            cellStyle.IsLocked = true;
            StyleFlag styleFlag = new StyleFlag();
            styleFlag.Locked = true;
            WorkSheet.Cells.Columns[ColumnIndex].ApplyStyle(cellStyle, styleFlag);
        }


        /// <summary>
        /// 锁定单元格区域
        /// </summary>
        /// <param name="StartX"></param>
        /// <param name="StartY"></param>
        /// <param name="EndX"></param>
        /// <param name="EndY"></param>
        public void LockRange(int StartX, int StartY, int EndX, int EndY)
        {
            Range range;
            // StartX and EndX are rows and StartY and EndY are columns, both inclusive: (1, 2, 3,
            // 4) builds a range from row 1, column 2 that is 3 rows by 3 columns.
            range = WorkSheet.Cells.CreateRange(StartX, StartY, EndX - StartX + 1, EndY - StartY + 1);
            Style cellStyle;
            cellStyle = WorkSheet.Cells[StartX, StartY].GetStyle();
            cellStyle.IsLocked = true;
            StyleFlag styleFlag = new StyleFlag();
            styleFlag.Locked = true;
            range.ApplyStyle(cellStyle, styleFlag);
        }


        /// <summary>
        /// 保护工作簿
        /// </summary>
        /// <param name="WorkBook"></param>
        public void ProtectWork(Workbook WorkBook)
        {
            // Protects the workbook's structure, such as adding or removing sheets, rather than
            // cell contents.
            WorkBook.Protect(ProtectionType.Structure, "CH");

        }



        /// <summary>
        /// 为单元格设置Int32类型的数据有效性检查
        /// </summary>
        /// <param name="ColumnIndex"></param>
        public void SetColumnInt32(int ColumnIndex, int MinNum, int MaxNum)
        {
            ValidationCollection validations = WorkSheet.Validations;
            // Add returns the index of a new empty validation, which is then filled in through the
            // indexer.
            int index = validations.Add();
            Validation validation = validations[index];
            validation.Type = ValidationType.WholeNumber;
            validation.Operator = OperatorType.Between;
            // Invariant culture writes the bounds without locale-specific separators, whatever the
            // machine's culture.
            validation.Formula1 = MinNum.ToString(CultureInfo.InvariantCulture);
            validation.Formula2 = MaxNum.ToString(CultureInfo.InvariantCulture);
            validation.ErrorTitle = "系统提示";
            validation.ErrorMessage = "请输入整型";
            Column objColumn = WorkSheet.Cells.Columns[ColumnIndex];
            CellArea area;
            // The area runs from row 0 to RowCount inclusive, so it covers the header row as well
            // as the whole body of RowCount rows.
            area.StartRow = 0;
            area.StartColumn = ColumnIndex;
            area.EndRow = RowCount;
            area.EndColumn = ColumnIndex;
            validation.AreaList.Add(area);

        }


        /// <summary>
        /// 为单元格设置Single类型的数据有效性检查
        /// </summary>
        /// <param name="ColumnIndex"></param>
        public void SetColumnFloat(int ColumnIndex)
        {
            ValidationCollection validations = WorkSheet.Validations;
            int index = validations.Add();
            Validation validation = validations[index];
            validation.Type = ValidationType.Decimal;
            validation.Operator = OperatorType.Between;
            // The bounds span the full float range, so any decimal value inside it passes the
            // check.
            validation.Formula1 = float.MinValue.ToString(CultureInfo.InvariantCulture);
            validation.Formula2 = float.MaxValue.ToString(CultureInfo.InvariantCulture);
            validation.ErrorTitle = "系统提示";
            validation.ErrorMessage = "请输入浮点型";
            Column objColumn = WorkSheet.Cells.Columns[ColumnIndex];
            CellArea area;
            area.StartRow = 0;
            area.StartColumn = ColumnIndex;
            area.EndRow = RowCount;
            area.EndColumn = ColumnIndex;
            validation.AreaList.Add(area);

        }

        /// <summary>
        /// 为单元格设置日期类型的数据有效性检查
        /// </summary>
        /// <param name="ColumnIndex"></param>
        public void SetColumnDate(int ColumnIndex)
        {
            ValidationCollection validations = WorkSheet.Validations;
            int index = validations.Add();
            Validation validation = validations[index];
            // Only the type is set here; unlike the number checks, no operator or bounds are
            // given.
            validation.Type = ValidationType.Date;
            validation.ErrorTitle = "系统提示";
            validation.ErrorMessage = "请输入日期格式";
            Column objColumn = WorkSheet.Cells.Columns[ColumnIndex];
            CellArea area;
            // This is the same area as in the number checks: rows 0 to RowCount of the one column.
            area.StartRow = 0;
            area.StartColumn = ColumnIndex;
            area.EndRow = RowCount;
            area.EndColumn = ColumnIndex;
            validation.AreaList.Add(area);
        }
    }
}
