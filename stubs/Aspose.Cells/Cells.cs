// Stand-in for Aspose.Cells (a paid licence, not served here): the members the library calls,
// handing the real work on to ClosedXML. Rows and columns are zero-based, as in Aspose.Cells.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    /// <summary>
    /// The cells of a sheet.
    /// </summary>
    public class Cells
    {
        readonly IXLWorksheet sheet;
        readonly ColumnCollection columns;
        readonly RowCollection rows;

        internal Cells(IXLWorksheet sheet)
        {
            this.sheet = sheet;
            columns = new ColumnCollection(sheet);
            rows = new RowCollection(sheet);
        }

        public Cell this[int row, int column] { get { return new Cell(sheet.Cell(row + 1, column + 1)); } }

        public ColumnCollection Columns { get { return columns; } }

        public RowCollection Rows { get { return rows; } }

        /// <summary>
        /// A range by its first cell and size; zero rows or columns give a range with no cells.
        /// </summary>
        public Range CreateRange(int firstRow, int firstColumn, int totalRows, int totalColumns)
        {
            if (totalRows == 0 || totalColumns == 0)
                return new Range(null);
            return new Range(sheet.Range(firstRow + 1, firstColumn + 1, firstRow + totalRows, firstColumn + totalColumns));
        }

        /// <summary>
        /// The last row holding data, -1 when there is none.
        /// </summary>
        public int MaxDataRow
        {
            get
            {
                IXLRow row = sheet.LastRowUsed(XLCellsUsedOptions.AllContents);
                return row == null ? -1 : row.RowNumber() - 1;
            }
        }

        /// <summary>
        /// The last column holding data, -1 when there is none.
        /// </summary>
        public int MaxDataColumn
        {
            get
            {
                IXLColumn column = sheet.LastColumnUsed(XLCellsUsedOptions.AllContents);
                return column == null ? -1 : column.ColumnNumber() - 1;
            }
        }

        /// <summary>
        /// The texts the cells of an area display, as a table; with exportColumnName the first row
        /// names the columns, and a blank name becomes F and the column's number in the area.
        /// </summary>
        public DataTable ExportDataTableAsString(int firstRow, int firstColumn, int totalRows, int totalColumns, bool exportColumnName)
        {
            if (totalRows <= 0 || totalColumns <= 0)
                throw new ArgumentException("The area to export holds no cells.");
            DataTable table = new DataTable();
            for (int j = 0; j < totalColumns; j++)
            {
                string name = exportColumnName ? Text(firstRow, firstColumn + j) : "";
                table.Columns.Add(name.Length == 0 ? "F" + (j + 1) : name, typeof(string));
            }
            for (int i = exportColumnName ? 1 : 0; i < totalRows; i++)
            {
                DataRow row = table.NewRow();
                for (int j = 0; j < totalColumns; j++)
                {
                    string text = Text(firstRow + i, firstColumn + j);
                    if (text.Length > 0)
                        row[j] = text;
                }
                table.Rows.Add(row);
            }
            return table;
        }

        string Text(int row, int column)
        {
            return sheet.Cell(row + 1, column + 1).GetFormattedString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// One cell.
    /// </summary>
    public class Cell
    {
        readonly IXLCell cell;

        internal Cell(IXLCell cell)
        {
            this.cell = cell;
        }

        /// <summary>
        /// Writes text, a number, a bool or a date (as its serial number, shown as a date only
        /// through a date format); null leaves the cell empty.
        /// </summary>
        public void PutValue(object value)
        {
            switch (Convert.GetTypeCode(value))
            {
                case TypeCode.Empty:
                case TypeCode.DBNull:
                    cell.Clear(XLClearOptions.Contents);
                    break;
                case TypeCode.Boolean:
                    cell.SetValue((bool)value);
                    break;
                case TypeCode.DateTime:
                    cell.SetValue(((DateTime)value).ToOADate());
                    break;
                case TypeCode.Char:
                case TypeCode.String:
                case TypeCode.Object:
                    cell.SetValue(value.ToString());
                    break;
                default:
                    cell.SetValue(Convert.ToDouble(value, CultureInfo.InvariantCulture));
                    break;
            }
        }

        public Style GetStyle()
        {
            return new Style(cell.Style);
        }

        public void SetStyle(Style style)
        {
            style.ApplyTo(cell.Style, null);
        }
    }

    /// <summary>
    /// A rectangle of cells.
    /// </summary>
    public class Range
    {
        readonly IXLRange range;

        internal Range(IXLRange range)
        {
            this.range = range;
        }

        /// <summary>
        /// Gives every cell of the range the flagged parts of the style.
        /// </summary>
        public void ApplyStyle(Style style, StyleFlag flag)
        {
            if (range != null)
                style.ApplyTo(range.Style, flag);
        }
    }

    /// <summary>
    /// The column entries of a sheet: those reached through the indexer.
    /// </summary>
    public class ColumnCollection
    {
        readonly IXLWorksheet sheet;
        readonly Dictionary<int, Column> columns = new Dictionary<int, Column>();

        internal ColumnCollection(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public Column this[int index]
        {
            get
            {
                Column column;
                if (!columns.TryGetValue(index, out column))
                {
                    column = new Column(sheet.Column(index + 1));
                    columns.Add(index, column);
                }
                return column;
            }
        }

        public int Count { get { return columns.Count; } }
    }

    /// <summary>
    /// One column.
    /// </summary>
    public class Column
    {
        readonly IXLColumn column;

        internal Column(IXLColumn column)
        {
            this.column = column;
        }

        /// <summary>
        /// The column's style; setting its Number sets the column's number format.
        /// </summary>
        public Style Style
        {
            get
            {
                Style style = new Style(column.Style);
                style.NumberTarget = column.Style;
                return style;
            }
        }

        public void ApplyStyle(Style style, StyleFlag flag)
        {
            style.ApplyTo(column.Style, flag);
        }
    }

    /// <summary>
    /// The rows of a sheet.
    /// </summary>
    public class RowCollection
    {
        readonly IXLWorksheet sheet;

        internal RowCollection(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public Row this[int index] { get { return new Row(sheet.Row(index + 1)); } }

        /// <summary>
        /// The number of rows holding cells.
        /// </summary>
        public int Count { get { return sheet.RowsUsed(XLCellsUsedOptions.AllContents).Count(); } }
    }

    /// <summary>
    /// One row.
    /// </summary>
    public class Row
    {
        readonly IXLRow row;

        internal Row(IXLRow row)
        {
            this.row = row;
        }

        public void ApplyStyle(Style style, StyleFlag flag)
        {
            style.ApplyTo(row.Style, flag);
        }
    }
}
