/*
 * Static helpers that apply Aspose.Cells styling, cell locking, workbook protection and data
 * validation to a worksheet or workbook passed in by the caller. They keep no state of their own.
 * SetStyle combines several of them: it locks the first 256 columns, hides gridlines, styles the
 * header row as locked and the rows below as unlocked, and then sets the sheet's protection
 * allow-flags. Each validation helper adds one Validation that covers a single column, from row 0
 * down to the sheet's current row count.
 */
using System;
using System.Globalization;
using Aspose.Cells;

namespace TorsaRen.ExcelImportExport.ByAspose
{
    public static class ExcelOperate
    {
        #region 简化Style设置的函数

        /// <summary>
        /// 功能：Excel表格设置表头，表体的Style样式为实现点明细方框的外形
        /// 说明：注意添加的先后顺序，如果先添加表体再添加表头，最后表头部分会丢失边框。
        /// </summary>
        /// <param name="workSheet"></param>
        public static void SetStyle(Worksheet workSheet)
        {
            // Covers columns 0 through 255 inclusive, which is 256 columns. Each column's current
            // style is reused and only its lock bit is applied.
            for (int i = 0; i <= 255; i++)
            {
                Style _style = workSheet.Cells.Columns[i].Style;
                _style.IsLocked = true;
                StyleFlag styleFlag = new StyleFlag();
                styleFlag.Locked = true;
                workSheet.Cells.Columns[i].ApplyStyle(_style, styleFlag);
            }
            // Gridlines are hidden so that the thin borders applied below are the only visible
            // lines.
            workSheet.IsGridlinesVisible = false;
            SetHeaderStyle(workSheet);
            SetBodyStyle(workSheet);
            //锁定
            Protection prot = workSheet.Protection;
            // This method sets only these allow-flags on the Protection object. It does not turn
            // protection on for the sheet.
            prot.AllowDeletingColumn = false;
            prot.AllowDeletingRow = false;
            prot.AllowInsertingColumn = false;
            prot.AllowInsertingRow = false;

        }
        /// <summary>
        /// 功能：设置Excel表格表头的Style样式
        /// </summary>
        /// <param name="WorkSheet"></param>
        public static void SetHeaderStyle(Worksheet WorkSheet)
        {
            //表头部分的样式
            int Colnum = WorkSheet.Cells.Columns.Count;
            // Covers row 0 only, one row high and as wide as the sheet's Columns.Count.
            Aspose.Cells.Range rg1 = WorkSheet.Cells.CreateRange(0, 0, 1, Colnum);
            Style _style = new Style();
            _style.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
            _style.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
            _style.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;
            _style.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
            _style.VerticalAlignment = TextAlignmentType.Center;
            _style.IsLocked = true;
            // The StyleFlag limits which parts of _style are applied: borders, the lock bit and
            // vertical alignment. Other formatting of the header cells is kept.
            StyleFlag styleFlag = new StyleFlag();
            styleFlag.Borders = true;
            styleFlag.Locked = true;
            styleFlag.VerticalAlignment = true;
            rg1.ApplyStyle(_style, styleFlag);
        }
        /// <summary>
        /// 功能：Set excel's body style
        /// </summary>
        /// <param name="WorkSheet"></param>
        public static void SetBodyStyle(Worksheet WorkSheet)
        {
            //Excel中表体部分的样式
            int Colnum = WorkSheet.Cells.Columns.Count;//表格列数
            int Rownum = WorkSheet.Cells.Rows.Count;//表格行数
            // Starts at row 1, below the header, and spans Rownum rows by Colnum columns.
            Aspose.Cells.Range rg = WorkSheet.Cells.CreateRange(1, 0, Rownum, Colnum);
            Style _style = new Style();
            _style.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.Thin;
            _style.Borders[BorderType.TopBorder].LineStyle = CellBorderType.Thin;
            _style.Borders[BorderType.RightBorder].LineStyle = CellBorderType.Thin;
            _style.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.Thin;
            // The Locked flag below applies IsLocked = false, so body cells stay editable under
            // protection while header cells stay locked.
            _style.IsLocked = false;
            StyleFlag styleFlag = new StyleFlag();
            styleFlag.Borders = true;
            styleFlag.Locked = true;
            rg.ApplyStyle(_style, styleFlag);

        }
        #endregion

        #region 设置列/行/区域只读属性

        /// <summary>
        /// 功能：锁定某一行
        /// </summary>
        /// <param name="WorkSheet">excel的工作簿WorkSheet</param>
        /// <param name="RowIndex">表格行标题索引编号</param>
        public static void LockRow(Worksheet WorkSheet, int RowIndex)
        {
            // A fresh Style is fine here, because only the Locked flag is applied and the row's
            // other formatting is kept.
            Style _Style = new Style();
            _Style.IsLocked = true;
            StyleFlag styleFlag = new StyleFlag();
            styleFlag.Locked = true;
            WorkSheet.Cells.Rows[RowIndex].ApplyStyle(_Style, styleFlag);
        }
        /// <summary>
        /// 功能：锁定某一列
        /// </summary>
        /// <param name="WorkSheet">excel的工作簿WorkSheet</param>
        /// <param name="ColumnIndex">表格列标题索引编号</param>
        public static void LockColumn(Worksheet WorkSheet, int ColumnIndex)
        {
            // Starts from the column's existing style, so applying it changes only the lock bit.
            Style _Style = WorkSheet.Cells.Columns[ColumnIndex].Style;
            _Style.IsLocked = true;
            StyleFlag styleFlag = new StyleFlag();
            styleFlag.Locked = true;
            WorkSheet.Cells.Columns[ColumnIndex].ApplyStyle(_Style, styleFlag);
        }
        /// <summary>
        /// 功能：锁定某一区域
        /// </summary>
        /// <param name="WorkSheet">excel的工作簿WorkSheet</param>
        /// <param name="StartX">填写区域的左上角起始X轴坐标</param>
        /// <param name="StartY">填写区域的左上角起始Y轴坐标</param>
        /// <param name="EndX">填写区域的右下角起始X轴坐标</param>
        /// <param name="EndY">填写区域的右下角起始Y轴坐标</param>
        public static void LockRange(Worksheet WorkSheet, int StartX, int StartY, int EndX, int EndY)
        {
            // CreateRange takes first row, first column, row count and column count, so X is the
            // row index and Y the column index. Example: (2, 1, 4, 3) covers rows 2 to 4 and
            // columns 1 to 3, a 3 by 3 block.
            Aspose.Cells.Range range = WorkSheet.Cells.CreateRange(StartX, StartY, EndX - StartX + 1, EndY - StartY + 1);
            // The top-left cell's style is used as the base, but only its lock bit is applied to
            // the range.
            Style _Style = WorkSheet.Cells[StartX, StartY].GetStyle();
            _Style.IsLocked = true;
            StyleFlag styleFlag = new StyleFlag();
            styleFlag.Locked = true;
            range.ApplyStyle(_Style, styleFlag);
        }
        #endregion

        #region 保护工作簿/工作表

        /// <summary>
        /// 功能：设置Workbook防止页面被非授权修改的密码
        /// 说明：保存时无权限报错，工作簿Protect方法含义不是：编辑有权限，保存无权限。
        /// </summary>
        /// <param name="WorkBook">当前Excel的实例</param>
        public static void ProtectWork(Workbook WorkBook)
        {
            // Structure protection guards the workbook's set of sheets, not cell contents, and
            // uses a fixed password written in the code.
            WorkBook.Protect(ProtectionType.Structure, "<PROTECT_PASSWORD>");
        }
        #endregion 

        #region 给某列增加输入检查的Validation规则
        /// <summary>
        /// 功能：设置某列为整型输入
        /// </summary>
        /// <param name="WorkSheet">操作表</param>
        /// <param name="ColumnIndex">设置列</param>
        /// <param name="MinNum">设置输入最小值</param>
        /// <param name="MaxNum">设置输入最大值</param>
        public static void SetColumnInt32(Worksheet WorkSheet, int ColumnIndex, int MinNum, int MaxNum)
        {
            // Validations.Add returns the index of the new rule, which is then fetched to
            // configure it.
            Validation validation = WorkSheet.Validations[WorkSheet.Validations.Add()];
            validation.Type = ValidationType.WholeNumber;
            // Between includes both bounds. InvariantCulture gives culture-independent text:
            // MinNum -5 and MaxNum 100 become "-5" and "100".
            validation.Operator = OperatorType.Between;
            // The limits are written as number formulas.
            validation.Formula1 = MinNum.ToString(CultureInfo.InvariantCulture);
            validation.Formula2 = MaxNum.ToString(CultureInfo.InvariantCulture);
            validation.ErrorTitle = "系统提示";
            validation.ErrorMessage = "请输入整型";
            CellArea cellArea = new CellArea();
            cellArea.StartRow = 0;
            // Example: with Rows.Count at 10, the rule covers rows 0 to 9. Row 0, the header row,
            // is included.
            cellArea.EndRow = WorkSheet.Cells.Rows.Count - 1;
            cellArea.StartColumn = ColumnIndex;
            cellArea.EndColumn = ColumnIndex;
            validation.AreaList.Add(cellArea);
        }

        /// <summary>
        /// 功能：设置某列为小数点输入
        /// </summary>
        /// <param name="WorkSheet">操作表</param>
        /// <param name="ColumnIndex">设置列</param>
        public static void SetColumnFloat(Worksheet WorkSheet, int ColumnIndex)
        {
            Validation validation = WorkSheet.Validations[WorkSheet.Validations.Add()];
            validation.Type = ValidationType.Decimal;
            // Between takes the whole range of Single, so any decimal in it is accepted.
            validation.Operator = OperatorType.Between;
            // InvariantCulture gives both limits a "." decimal point whatever the current culture
            // is.
            validation.Formula1 = float.MinValue.ToString(CultureInfo.InvariantCulture);
            validation.Formula2 = float.MaxValue.ToString(CultureInfo.InvariantCulture);
            validation.ErrorTitle = "系统提示";
            validation.ErrorMessage = "请输入浮点型";
            CellArea cellArea = new CellArea();
            cellArea.StartRow = 0;
            // The covered area grows only with rows that exist when this is called; rows added
            // later are outside it.
            cellArea.EndRow = WorkSheet.Cells.Rows.Count - 1;
            cellArea.StartColumn = ColumnIndex;
            cellArea.EndColumn = ColumnIndex;
            validation.AreaList.Add(cellArea);
        }

        /// <summary>
        /// 功能：某列设置为日期输入
        /// </summary>
        /// <param name="WorkSheet">操作表</param>
        /// <param name="ColumnIndex">设置列</param>
        public static void SetColumnDate(Worksheet WorkSheet, int ColumnIndex)
        {
            Validation validation = WorkSheet.Validations[WorkSheet.Validations.Add()];
            // Only the Date type is set here. No operator or limit formulas are given, unlike the
            // two validations above.
            validation.Type = ValidationType.Date;
            validation.ErrorTitle = "系统提示";
            validation.ErrorMessage = "请输入日期格式";
            CellArea cellArea = new CellArea();
            cellArea.StartRow = 0;
            // Covers the same row span as the other validations, from row 0 through the current
            // last row.
            cellArea.EndRow = WorkSheet.Cells.Rows.Count - 1;
            cellArea.StartColumn = ColumnIndex;
            cellArea.EndColumn = ColumnIndex;
            validation.AreaList.Add(cellArea);
        }
        #endregion 
    }
}
