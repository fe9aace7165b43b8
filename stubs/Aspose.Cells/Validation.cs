// Stand-in for Aspose.Cells (a paid licence, not served here): the members the library calls,
// handing the real work on to ClosedXML.
using System.Collections.Generic;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    /// <summary>
    /// The data validations of a sheet, written into the file when the workbook is saved.
    /// </summary>
    public class ValidationCollection
    {
        readonly IXLWorksheet sheet;
        readonly List<Validation> validations = new List<Validation>();

        internal ValidationCollection(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>
        /// Adds an empty validation and returns its index.
        /// </summary>
        public int Add()
        {
            validations.Add(new Validation());
            return validations.Count - 1;
        }

        public Validation this[int index] { get { return validations[index]; } }

        internal void Write()
        {
            foreach (Validation validation in validations)
            {
                validation.Write(sheet);
            }
        }
    }

    /// <summary>
    /// A rule on what may be typed into the cells of its areas.
    /// </summary>
    public class Validation
    {
        readonly List<CellArea> areaList = new List<CellArea>();
        readonly List<IXLDataValidation> written = new List<IXLDataValidation>();
        int areasWritten;

        public ValidationType Type { get; set; }
        public OperatorType Operator { get; set; }
        public string Formula1 { get; set; }
        public string Formula2 { get; set; }
        public string ErrorTitle { get; set; }
        public string ErrorMessage { get; set; }
        public List<CellArea> AreaList { get { return areaList; } }

        /// <summary>
        /// Creates the sheet's validations for areas not written yet (an area with no rows has no
        /// cells and is left out), then gives all of them this rule.
        /// </summary>
        internal void Write(IXLWorksheet sheet)
        {
            for (; areasWritten < areaList.Count; areasWritten++)
            {
                CellArea area = areaList[areasWritten];
                if (area.EndRow >= area.StartRow && area.EndColumn >= area.StartColumn)
                    written.Add(sheet.Range(area.StartRow + 1, area.StartColumn + 1, area.EndRow + 1, area.EndColumn + 1).CreateDataValidation());
            }
            foreach (IXLDataValidation validation in written)
            {
                validation.AllowedValues = Type == ValidationType.WholeNumber ? XLAllowedValues.WholeNumber
                    : Type == ValidationType.Decimal ? XLAllowedValues.Decimal : XLAllowedValues.Date;
                validation.Operator = XLOperator.Between;
                validation.MinValue = Formula1 ?? "";
                validation.MaxValue = Formula2 ?? "";
                validation.ErrorTitle = ErrorTitle;
                validation.ErrorMessage = ErrorMessage;
                validation.ShowErrorMessage = true;
            }
        }
    }

    /// <summary>
    /// A rectangle of cells by its first and last row and column, zero-based.
    /// </summary>
    public struct CellArea
    {
        public int StartRow;
        public int EndRow;
        public int StartColumn;
        public int EndColumn;
    }

    public enum ValidationType
    {
        WholeNumber,
        Decimal,
        Date
    }

    public enum OperatorType
    {
        Between
    }
}
