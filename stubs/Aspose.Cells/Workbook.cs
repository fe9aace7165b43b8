// Stand-in for Aspose.Cells (a paid licence, not served here): the members the library calls,
// handing the real work on to ClosedXML. Rows and columns are zero-based, as in Aspose.Cells.
using System.IO;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    /// <summary>
    /// An xlsx workbook.
    /// </summary>
    public class Workbook
    {
        readonly XLWorkbook book;
        readonly WorksheetCollection worksheets;

        /// <summary>
        /// A new workbook with one empty sheet.
        /// </summary>
        public Workbook()
            : this(new XLWorkbook())
        {
            worksheets.Add();
        }

        /// <summary>
        /// Opens a file; a missing or unreadable file throws.
        /// </summary>
        public Workbook(string fileName)
            : this(new XLWorkbook(fileName))
        {
        }

        /// <summary>
        /// Opens a workbook from a stream; an unreadable stream throws.
        /// </summary>
        public Workbook(Stream stream)
            : this(new XLWorkbook(stream))
        {
        }

        Workbook(XLWorkbook book)
        {
            this.book = book;
            worksheets = new WorksheetCollection(book);
        }

        public WorksheetCollection Worksheets { get { return worksheets; } }

        /// <summary>
        /// Saves as xlsx.
        /// </summary>
        public void Save(string fileName)
        {
            worksheets.WriteValidations();
            book.SaveAs(fileName);
        }

        /// <summary>
        /// Saves as xlsx into a new stream, at position 0.
        /// </summary>
        public MemoryStream SaveToStream()
        {
            worksheets.WriteValidations();
            MemoryStream stream = new MemoryStream();
            book.SaveAs(stream);
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Protects the workbook's structure (sheets cannot be added, removed or renamed).
        /// </summary>
        public void Protect(ProtectionType type, string password)
        {
            book.Protect(password, XLProtectionAlgorithm.Algorithm.SimpleHash, XLWorkbookProtectionElements.Windows);
        }
    }

    public enum ProtectionType
    {
        Structure
    }
}
