// Excel stand-in: not Microsoft Excel and not its interop assembly. There is no Excel and no COM
// on these machines, so this assembly, named like the interop one, holds only the types and
// members that MIDANIX calls, in the form it calls them. Workbooks keep their cells in memory;
// formatting properties are accepted and kept on the range they were set on. Setting
// Application.Visible to true shows the workbooks: every sheet is printed to standard output,
// its name and then each row of its used range, the cells separated by tabs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public enum Constants { xlBoth = 1, xlAutomatic = -4105, xlLeft = -4131, xlRight = -4152, xlCenter = -4108, xlTop = -4160, xlBottom = -4107 }
    public enum XlThemeColor { xlThemeColorDark1 = 1 }
    public enum XlLineStyle { xlContinuous = 1 }
    public enum XlBorderWeight { xlThin = 2 }
    public enum XlPrintLocation { xlPrintNoComments = -4142 }
    public enum XlPageOrientation { xlPortrait = 1, xlLandscape = 2 }
    public enum XlPaperSize { xlPaperA4 = 9 }
    public enum XlOrder { xlDownThenOver = 1 }
    public enum XlPrintErrors { xlPrintErrorsDisplayed = 0 }

    public class Application
    {
        public Application() { Workbooks = new Workbooks(this); }

        public Workbooks Workbooks { get; }

        public bool Visible
        {
            get { return _Visible; }
            set
            {
                _Visible = value;
                if (value)
                    foreach (_Workbook book in Workbooks.Books)
                        foreach (_Worksheet sheet in book.Worksheets.List)
                            sheet.Print();
            }
        }
        private bool _Visible;

        public double InchesToPoints(double Inches) { return Inches * 72; }
    }

    public class Workbooks
    {
        internal List<_Workbook> Books = new List<_Workbook>();
        private readonly Application Application;

        internal Workbooks(Application Application) { this.Application = Application; }

        public _Workbook Add()
        {
            var book = new _Workbook(Application);
            Books.Add(book);
            return book;
        }
    }

    public class _Workbook
    {
        internal _Workbook(Application Application) { Worksheets = new Sheets(Application); }

        public Sheets Worksheets { get; }
    }

    public class Sheets
    {
        internal List<_Worksheet> List;
        private readonly Application Application;

        internal Sheets(Application Application)
        {
            this.Application = Application;
            // A new workbook always starts with the one sheet Sheet1 in this stub, while in Excel
            // the count follows Application.SheetsInNewWorkbook.
            List = new List<_Worksheet> { new _Worksheet(Application, "Sheet1") };
        }

        /// <summary>Index counts from 1.</summary>
        public dynamic this[object Index] { get { return List[(int)Index - 1]; } }

        /// <summary>A new sheet goes after After, before Before, or first.</summary>
        public dynamic Add(object Before = null, object After = null)
        {
            var sheet = new _Worksheet(Application, "Sheet" + (List.Count + 1));
            // With neither Before nor After, the new sheet goes first in this stub, where Excel
            // puts it before the active sheet.
            int at = After != null ? List.IndexOf((_Worksheet)After) + 1 : Before != null ? List.IndexOf((_Worksheet)Before) : 0;
            List.Insert(at, sheet);
            return sheet;
        }
    }

    public class _Worksheet
    {
        internal const int MaxRow = 1048576, MaxCol = 16384;
        internal readonly Dictionary<Tuple<int, int>, object> Values = new Dictionary<Tuple<int, int>, object>();

        public _Worksheet(Application Application, string Name)
        {
            this.Application = Application;
            this.Name = Name;
            Cells = new Range(this, 1, 1, MaxRow, MaxCol, 'C');
            Rows = new Range(this, 1, 1, MaxRow, MaxCol, 'R');
            Columns = new Range(this, 1, 1, MaxRow, MaxCol, 'L');
        }

        public Application Application { get; }
        public string Name { get; set; }
        public Range Cells { get; }
        public Range Rows { get; }
        public Range Columns { get; }
        public PageSetup PageSetup { get; } = new PageSetup();

        /// <summary>The block between two A1-style corners, such as "B3" and "D7".</summary>
        public Range get_Range(string Cell1, string Cell2)
        {
            // Each corner must be a plain address such as B3: "$B$3" or "B3:D7" throws
            // ArgumentException in this stub, though Excel accepts absolute and area references.
            int[] a = Address(Cell1), b = Address(Cell2);
            return new Range(this, a[0], a[1], b[0], b[1], 'C');
        }

        private static int[] Address(string Cell)
        {
            string letters = new string(Cell.TakeWhile(char.IsLetter).ToArray()).ToUpperInvariant();
            int row, col = letters.Aggregate(0, (n, ch) => n * 26 + ch - 'A' + 1);
            if (col < 1 || col > MaxCol || !int.TryParse(Cell.Substring(letters.Length), out row) || row < 1 || row > MaxRow)
                throw new ArgumentException("Not a cell address: " + Cell);
            return new[] { row, col };
        }

        internal void Print()
        {
            Console.WriteLine(Name);
            var used = Values.Where(v => v.Value != null && Convert.ToString(v.Value) != "").Select(v => v.Key).ToList();
            int rows = used.Count == 0 ? 0 : used.Max(k => k.Item1);
            for (int r = 1; r <= rows; r++)
            {
                int cols = used.Where(k => k.Item1 == r).Select(k => k.Item2).DefaultIfEmpty(0).Max();
                Console.WriteLine(string.Join("\t", Enumerable.Range(1, cols).Select(c =>
                {
                    object v;
                    return Values.TryGetValue(Tuple.Create(r, c), out v) ? Convert.ToString(v) : "";
                })));
            }
        }
    }

    /// <summary>
    /// A block of cells on a sheet. Kind tells how one index picks inside it: 'R' a row, 'L' a
    /// column; two indexes ('C') pick a cell, counted from the block's top left corner.
    /// </summary>
    public class Range
    {
        private readonly _Worksheet Sheet;
        private readonly int Row1, Col1, Row2, Col2;
        private readonly char Kind;

        internal Range(_Worksheet Sheet, int Row1, int Col1, int Row2, int Col2, char Kind)
        {
            this.Sheet = Sheet; this.Row1 = Row1; this.Col1 = Col1; this.Row2 = Row2; this.Col2 = Col2; this.Kind = Kind;
        }

        public dynamic this[object RowIndex, object ColumnIndex = null]
        {
            get
            {
                int i = Convert.ToInt32(RowIndex);
                if (ColumnIndex != null)
                    return new Range(Sheet, Row1 + i - 1, Col1 + Convert.ToInt32(ColumnIndex) - 1, Row1 + i - 1, Col1 + Convert.ToInt32(ColumnIndex) - 1, 'C');
                if (Kind == 'L')
                    return new Range(Sheet, Row1, Col1 + i - 1, Row2, Col1 + i - 1, 'L');
                // One index on Cells picks a whole row in this stub, so Cells[2] is row 2; in
                // Excel it counts cells left to right, so Cells[2] is B1.
                return new Range(Sheet, Row1 + i - 1, Col1, Row1 + i - 1, Col2, 'R');
            }
            set
            {
                Range cell = this[RowIndex, ColumnIndex];
                // Only the top-left cell of the picked range takes the value, so Rows[3] = x fills
                // A3 alone, while Excel fills every cell of the range.
                Sheet.Values[Tuple.Create(cell.Row1, cell.Col1)] = value;
            }
        }

        public Font Font { get; } = new Font();
        public Interior Interior { get; } = new Interior();
        public Borders Borders { get; } = new Borders();
        public object HorizontalAlignment { get; set; }
        public object VerticalAlignment { get; set; }
        public object WrapText { get; set; }
        public object Orientation { get; set; }
        public object AddIndent { get; set; }
        public object IndentLevel { get; set; }
        public object ShrinkToFit { get; set; }
        public object MergeCells { get; set; }
        public int ReadingOrder { get; set; }
        public object NumberFormat { get; set; }
        public object Style { get; set; }

        /// <summary>
        /// Across is ignored and cell values are left as they are; Excel merges each row separately
        /// when Across is true and keeps only the top-left value.
        /// </summary>
        public void Merge(object Across) { MergeCells = true; }

        /// <summary>
        /// No column width or row height changes in this stub, unlike Excel's AutoFit.
        /// </summary>
        public object AutoFit() { return true; }
    }

    public class Font
    {
        public object Name { get; set; }
        public object Size { get; set; }
        public object Bold { get; set; }
        public object Underline { get; set; }
    }

    public class Interior
    {
        public object Pattern { get; set; }
        public object PatternColorIndex { get; set; }
        public object ThemeColor { get; set; }
        public object TintAndShade { get; set; }
        public object PatternTintAndShade { get; set; }
    }

    public class Borders
    {
        public object LineStyle { get; set; }
        public object Weight { get; set; }
        public object ColorIndex { get; set; }
    }

    public class PageSetup
    {
        public string LeftHeader { get; set; }
        public string CenterHeader { get; set; }
        public string RightHeader { get; set; }
        public string LeftFooter { get; set; }
        public string CenterFooter { get; set; }
        public string RightFooter { get; set; }
        public double LeftMargin { get; set; }
        public double RightMargin { get; set; }
        public double TopMargin { get; set; }
        public double BottomMargin { get; set; }
        public double HeaderMargin { get; set; }
        public double FooterMargin { get; set; }
        public bool PrintHeadings { get; set; }
        public bool PrintGridlines { get; set; }
        public XlPrintLocation PrintComments { get; set; }
        public bool CenterHorizontally { get; set; }
        public bool CenterVertically { get; set; }
        public XlPageOrientation Orientation { get; set; }
        public bool Draft { get; set; }
        public XlPaperSize PaperSize { get; set; }
        public XlOrder Order { get; set; }
        public bool BlackAndWhite { get; set; }
        public object Zoom { get; set; }
        public object FitToPagesWide { get; set; }
        public object FitToPagesTall { get; set; }
        public XlPrintErrors PrintErrors { get; set; }
        public bool OddAndEvenPagesHeaderFooter { get; set; }
        public bool DifferentFirstPageHeaderFooter { get; set; }
        public bool ScaleWithDocHeaderFooter { get; set; }
        public bool AlignMarginsHeaderFooter { get; set; }
        public Page EvenPage { get; } = new Page();
        public Page FirstPage { get; } = new Page();
    }

    public class Page
    {
        public HeaderFooter LeftHeader { get; } = new HeaderFooter();
        public HeaderFooter CenterHeader { get; } = new HeaderFooter();
        public HeaderFooter RightHeader { get; } = new HeaderFooter();
        public HeaderFooter LeftFooter { get; } = new HeaderFooter();
        public HeaderFooter CenterFooter { get; } = new HeaderFooter();
        public HeaderFooter RightFooter { get; } = new HeaderFooter();
    }

    public class HeaderFooter
    {
        public string Text { get; set; }
    }
}
