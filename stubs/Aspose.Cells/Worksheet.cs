// Stand-in for Aspose.Cells (a paid licence, not served here): the members the library calls,
// handing the real work on to ClosedXML.
using System;
using System.Collections;
using System.Collections.Generic;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    /// <summary>
    /// The sheets of a workbook, in order.
    /// </summary>
    public class WorksheetCollection : IEnumerable
    {
        readonly XLWorkbook book;
        readonly List<Worksheet> sheets = new List<Worksheet>();

        internal WorksheetCollection(XLWorkbook book)
        {
            this.book = book;
            foreach (IXLWorksheet sheet in book.Worksheets)
            {
                sheets.Add(new Worksheet(sheet));
            }
        }

        public int Count { get { return sheets.Count; } }

        public Worksheet this[int index] { get { return sheets[index]; } }

        /// <summary>
        /// The sheet of that name, or null.
        /// </summary>
        public Worksheet this[string name]
        {
            get { return sheets.Find(delegate(Worksheet sheet) { return string.Equals(sheet.Name, name, StringComparison.OrdinalIgnoreCase); }); }
        }

        /// <summary>
        /// Adds a sheet named SheetN and returns its index.
        /// </summary>
        public int Add()
        {
            int number = sheets.Count + 1;
            while (this["Sheet" + number] != null)
                number++;
            Add("Sheet" + number);
            return sheets.Count - 1;
        }

        public Worksheet Add(string name)
        {
            Worksheet sheet = new Worksheet(book.AddWorksheet(name));
            sheets.Add(sheet);
            return sheet;
        }

        public void Clear()
        {
            foreach (Worksheet sheet in sheets)
            {
                book.Worksheets.Delete(sheet.Name);
            }
            sheets.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return sheets.GetEnumerator();
        }

        internal void WriteValidations()
        {
            foreach (Worksheet sheet in sheets)
            {
                sheet.Validations.Write();
            }
        }
    }

    /// <summary>
    /// One sheet.
    /// </summary>
    public class Worksheet
    {
        readonly IXLWorksheet sheet;
        readonly Cells cells;
        readonly Protection protection = new Protection();
        readonly ValidationCollection validations;

        internal Worksheet(IXLWorksheet sheet)
        {
            this.sheet = sheet;
            cells = new Cells(sheet);
            validations = new ValidationCollection(sheet);
        }

        public string Name { get { return sheet.Name; } set { sheet.Name = value; } }

        public Cells Cells { get { return cells; } }

        public bool IsGridlinesVisible { get { return sheet.ShowGridLines; } set { sheet.ShowGridLines = value; } }

        public Protection Protection { get { return protection; } }

        public ValidationCollection Validations { get { return validations; } }
    }

    /// <summary>
    /// What users may still do once the sheet is protected; kept, they act only then.
    /// </summary>
    public class Protection
    {
        public bool AllowDeletingColumn { get; set; }
        public bool AllowDeletingRow { get; set; }
        public bool AllowInsertingColumn { get; set; }
        public bool AllowInsertingRow { get; set; }
    }
}
