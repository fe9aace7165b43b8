// Stand-in for Aspose.Cells (a paid licence, not served here): the members the library calls,
// handing the real work on to ClosedXML.
using ClosedXML.Excel;

namespace Aspose.Cells
{
    /// <summary>
    /// A cell format: borders, vertical alignment, lock and number format. A new style has Excel's
    /// defaults (locked, bottom-aligned, no borders, General).
    /// </summary>
    public class Style
    {
        readonly BorderCollection borders = new BorderCollection();
        int number;

        public Style()
        {
            IsLocked = true;
        }

        internal Style(IXLStyle source)
        {
            borders[BorderType.LeftBorder].LineStyle = ToCellBorder(source.Border.LeftBorder);
            borders[BorderType.TopBorder].LineStyle = ToCellBorder(source.Border.TopBorder);
            borders[BorderType.RightBorder].LineStyle = ToCellBorder(source.Border.RightBorder);
            borders[BorderType.BottomBorder].LineStyle = ToCellBorder(source.Border.BottomBorder);
            VerticalAlignment = source.Alignment.Vertical == XLAlignmentVerticalValues.Center ? TextAlignmentType.Center
                : source.Alignment.Vertical == XLAlignmentVerticalValues.Top ? TextAlignmentType.Top : TextAlignmentType.Bottom;
            IsLocked = source.Protection.Locked;
            number = source.NumberFormat.NumberFormatId;
            if (number < 0)
                Custom = source.NumberFormat.Format;
        }

        /// <summary>
        /// Where a column's style writes its number format.
        /// </summary>
        internal IXLStyle NumberTarget { get; set; }

        public BorderCollection Borders { get { return borders; } }

        public TextAlignmentType VerticalAlignment { get; set; }

        public bool IsLocked { get; set; }

        /// <summary>
        /// A custom number format, such as yyyy-MM-dd; it wins over Number.
        /// </summary>
        public string Custom { get; set; }

        /// <summary>
        /// A built-in number format id, such as 14 for a short date.
        /// </summary>
        public int Number
        {
            get { return number; }
            set
            {
                number = value;
                if (NumberTarget != null)
                    NumberTarget.NumberFormat.NumberFormatId = value;
            }
        }

        /// <summary>
        /// Copies the flagged parts, or all of them without a flag, to a ClosedXML style.
        /// </summary>
        internal void ApplyTo(IXLStyle target, StyleFlag flag)
        {
            if (flag == null || flag.Borders)
            {
                target.Border.LeftBorder = ToXLBorder(borders[BorderType.LeftBorder].LineStyle);
                target.Border.TopBorder = ToXLBorder(borders[BorderType.TopBorder].LineStyle);
                target.Border.RightBorder = ToXLBorder(borders[BorderType.RightBorder].LineStyle);
                target.Border.BottomBorder = ToXLBorder(borders[BorderType.BottomBorder].LineStyle);
            }
            if (flag == null || flag.VerticalAlignment)
            {
                target.Alignment.Vertical = VerticalAlignment == TextAlignmentType.Center ? XLAlignmentVerticalValues.Center
                    : VerticalAlignment == TextAlignmentType.Top ? XLAlignmentVerticalValues.Top : XLAlignmentVerticalValues.Bottom;
            }
            if (flag == null || flag.Locked)
                target.Protection.Locked = IsLocked;
            if (flag == null)
            {
                if (string.IsNullOrEmpty(Custom))
                    target.NumberFormat.NumberFormatId = number;
                else
                    target.NumberFormat.Format = Custom;
            }
        }

        static CellBorderType ToCellBorder(XLBorderStyleValues value)
        {
            return value == XLBorderStyleValues.None ? CellBorderType.None : CellBorderType.Thin;
        }

        static XLBorderStyleValues ToXLBorder(CellBorderType value)
        {
            return value == CellBorderType.Thin ? XLBorderStyleValues.Thin : XLBorderStyleValues.None;
        }
    }

    /// <summary>
    /// Which parts of a style ApplyStyle copies.
    /// </summary>
    public class StyleFlag
    {
        public bool Borders { get; set; }
        public bool Locked { get; set; }
        public bool VerticalAlignment { get; set; }
    }

    /// <summary>
    /// The four borders of a style.
    /// </summary>
    public class BorderCollection
    {
        readonly Border[] borders = { new Border(), new Border(), new Border(), new Border() };

        public Border this[BorderType type] { get { return borders[(int)type]; } }
    }

    public class Border
    {
        public CellBorderType LineStyle { get; set; }
    }

    public enum BorderType
    {
        LeftBorder,
        TopBorder,
        RightBorder,
        BottomBorder
    }

    public enum CellBorderType
    {
        None,
        Thin
    }

    public enum TextAlignmentType
    {
        Bottom,
        Center,
        Top
    }
}
