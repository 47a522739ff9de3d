using System;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;

namespace MIDANIX
{
    public partial class ExcelHelper
    {
        /// <summary>
        /// Current target range. Every no-argument formatting method acts on this range, so each
        /// overload that takes coordinates sets it first.
        /// </summary>
        Excel.Range _R = null;
        Excel._Worksheet _W = null;

        /// <summary>
        /// A row alone selects the whole row and a column alone the whole column. Neither selects
        /// every column, which is the whole sheet. Both select a single cell.
        /// </summary>
        private void SetRange(int? Row, int? Col)
        {
            if (Row.HasValue && !Col.HasValue)
                _R = _W.Rows[Row];
            else if (!Row.HasValue && Col.HasValue)
                _R = _W.Columns[Col];
            else if (!Row.HasValue && !Col.HasValue)
                _R = _W.Columns;
            else
                _R = _W.Cells[Row, Col];


        }

        private void SetRange(int RowStart, int ColStart, int RowEnd, int ColEnd)
        {
            try
            {
                // Builds an A1-style address such as "B3" to "D7". Row and column numbers are
                // 1-based.
                _R = _W.get_Range(GetColAlpa(ColStart) + RowStart.ToString(), GetColAlpa(ColEnd) + RowEnd.ToString());
            }
            catch
            {
                // The exception is rethrown unchanged, so callers see the original Excel error.
                throw;
            }

        }

        /// <summary>
        /// Dates are written as text in this pattern, not as Excel date values.
        /// </summary>
        const string _StandardDateFormatString = "d MMM yyyy";
        public ExcelHelper(Excel._Worksheet Sheet, int? Row, int? Col)
        {
            _W = Sheet;
            SetRange(Row,Col);
        }

        public ExcelHelper(Excel._Worksheet Sheet, int RowStart, int ColStart, int RowEnd, int ColEnd)
        {
            _W = Sheet;
            SetRange(RowStart, ColStart, RowEnd, ColEnd);
        }


        /// <summary>
        /// With this constructor no range is set, so call a method that takes coordinates before
        /// any method that formats the current range.
        /// </summary>
        public ExcelHelper(Excel._Worksheet Sheet)
        {
            _W = Sheet;
        }
        //================= Utilities =======================================================================
        public Excel.Range Range
        {
            get { return _R; }
        }

        /// <summary>
        /// Converts a 1-based column number to its letters. For 28, (28-1)%26=1 gives 'B' and
        /// (28-2)/26=1 remains; then (1-1)%26=0 gives 'A', so the result is "AB". A zero or
        /// negative number returns an empty string.
        /// </summary>
        public static string ExcelColumnFromNumber(int column)
        {
            string columnString = "";
            decimal columnNumber = column;
            while (columnNumber > 0)
            {
                // Subtracting 1 first makes the scale run 1 to 26 with no zero digit, so 26 maps
                // to "Z" and 27 to "AA".
                decimal currentLetterNumber = (columnNumber - 1) % 26;
                char currentLetter = (char)(currentLetterNumber + 65);
                columnString = currentLetter + columnString;
                columnNumber = (columnNumber - (currentLetterNumber + 1)) / 26;
            }
            return columnString;
        }


        /// <summary>
        /// Inverse of ExcelColumnFromNumber and case-insensitive. For "AB", B counts 2*1 and A
        /// counts 1*26, which gives 28. Each character must be a letter A to Z for the result to be
        /// a column number.
        /// </summary>
        public static int NumberFromExcelColumn(string column)
        {
            int retVal = 0;
            string col = column.ToUpper();
            for (int iChar = col.Length - 1; iChar >= 0; iChar--)
            {
                char colPiece = col[iChar];
                // Subtracting 64 maps 'A' to 1 and 'Z' to 26.
                int colNum = colPiece - 64;
                retVal = retVal + colNum * (int)Math.Pow(26, col.Length - (iChar + 1));
            }
            return retVal;
        }

        public string GetColRowAlpa(int RowNumber, int ColNumber)
        { return ExcelColumnFromNumber(ColNumber) + RowNumber.ToString(); }

        public string GetColAlpa(int ColNumber)
        { return ExcelColumnFromNumber(ColNumber); }

        //================= Populate sheet with data =======================================================================
        /// <summary>
        /// Populates Current Sheet row and column with values formatted
        /// </summary>
        /// <param name="Row">Row to populate</param>
        /// <param name="Col">Column to populate</param>
        /// <param name="Value">Value to populate</param>
        public void SetCell(int Row, int Col, string Value)
        {
            // The leading apostrophe makes Excel store the value as text, so values that look like
            // numbers or dates keep their exact characters, including leading zeros.
            if (Value != "")
                _W.Cells[Row, Col] = "'" + Value;
            else
                _W.Cells[Row, Col] = "";
        }
        /// <summary>
        /// Populates Current Sheet row and column with values formatted
        /// </summary>
        /// <param name="Row">Row to populate</param>
        /// <param name="Col">Column to populate</param>
        /// <param name="Value">Value to populate</param>
        public void SetCell(int Row, int Col, DateTime? Value)
        {
            // The date is written as a formatted string, so Excel date arithmetic and date number
            // formats do not apply to it.
            if (Value.HasValue)
                _W.Cells[Row, Col] = String.Format("{0:" + _StandardDateFormatString + "}", Value);
            else
                _W.Cells[Row, Col] = "";
        }
        /// <summary>
        /// Populates Current Sheet row and column with values formatted
        /// </summary>
        /// <param name="Row">Row to populate</param>
        /// <param name="Col">Column to populate</param>
        /// <param name="Value">Value to populate</param>
        public void SetCell(int Row, int Col, double? Value)
        {
            // "f" gives a fixed two-decimal string in the current culture. A null value clears the
            // cell.
            if (Value.HasValue)
                _W.Cells[Row, Col] = String.Format("{0:f}", Value);
            else
                _W.Cells[Row, Col] = "";
        }

        /// <summary>
        /// Sets Font properties of Current Excel Range
        /// </summary>
        /// <param name="FontName">String: Name of the font E.G: Verdana</param>
        /// <param name="FontSize">Int: Size of the font</param>
        /// <param name="FontBold">Bool: bold T or F</param>
        public void Font(string FontName, int FontSize, bool FontBold, bool Underline)
        {
            _R.Font.Name = FontName;
            _R.Font.Size = FontSize;
            _R.Font.Bold = FontBold;
            _R.Font.Underline = Underline;
        }
        /// <summary>
        /// Sets Font properties of Range based on cell or range determined by From Row and col, To Row and Col
        /// </summary>
        /// <param name="RowFrom">(Int) From Row Selection</param>
        /// <param name="ColFrom">(Int) From Col Selection</param>
        /// <param name="RowTo">(Int) To Row Selection</param>
        /// <param name="ColTo">(Int) To Column Selection</param>
        /// <param name="FontName">String: Name of the font E.G: Verdana</param>
        /// <param name="FontSize">Int: Size of the font</param>
        /// <param name="FontBold">Bool: bold T or F</param>
        public void Font(int RowFrom, int ColFrom, int RowTo, int ColTo, string FontName, int FontSize, bool FontBold, bool Underline)
        {
            // The range is set first, so the font applies to the given block, which then stays the
            // current range.
            SetRange(RowFrom, ColFrom, RowTo, ColTo);
            Font(FontName, FontSize, FontBold, Underline);
            _R.Font.Name = FontName;
            _R.Font.Size = FontSize;
            _R.Font.Bold = FontBold;
            _R.Font.Underline = Underline;
        } 

        //================== Background Fill ==========================================================
        /// <summary>
        /// Sets Backgroung Fill on current Excel Range
        /// </summary>
        public void BackgroundFill()
        {
            // A very light shade of the theme background colour is applied with automatic pattern
            // colour.
            _R.Interior.Pattern = Excel.Constants.xlBoth;
            _R.Interior.PatternColorIndex = Excel.Constants.xlAutomatic;
            _R.Interior.ThemeColor = Excel.XlThemeColor.xlThemeColorDark1;
            _R.Interior.TintAndShade = -0.0499893185216834;
            _R.Interior.PatternTintAndShade = 0;
        }

        /// <summary>
        /// Sets Backgroung Fill on Range determined by Row and Col
        /// </summary>
        /// <param name="Row">(Int)Row Selection</param>
        /// <param name="Col">(Int)Column Selection</param>
        public void BackgroundFill(int? Row, int? Col)
        {
            // The range is reset first, so the fill goes to the given row, column or cell, which
            // stays current afterwards.
            SetRange(Row, Col);
            BackgroundFill();
        }

        /// <summary>
        /// Sets Backgroung Fill on Range determined by From Row and col, To Row and Col
        /// </summary>
        /// <param name="RowFrom">(Int) From Row Selection</param>
        /// <param name="ColFrom">(Int) From Col Selection</param>
        /// <param name="RowTo">(Int) To Row Selection</param>
        /// <param name="ColTo">(Int) To Column Selection</param>
        public void BackgroundFill(int RowFrom, int ColFrom, int RowTo, int ColTo)
        {
            SetRange(RowFrom, ColFrom, RowTo, ColTo);
            BackgroundFill();
        }

        //================== Range Outline Border ==========================================================
        /// <summary>
        /// Draws All borders on excel Range determined by Row and Col
        /// </summary>
        /// <param name="UseBlackLines">bool to draw black lines or use default colors</param>
        public void DrawAllBorders(bool UseBlackLines, int? Row, int? Col)
        {
            // The given range stays current after this call, so later no-argument calls act on it
            // too.
            SetRange(Row, Col);
            DrawAllBorders(UseBlackLines);
        }
        /// <summary>
        /// Draws All borders on excel Range determined by From Row and col, To Row and Col
        /// </summary>
        /// <param name="UseBlackLines">bool to draw black lines or use default colors</param>
        public void DrawAllBorders(bool UseBlackLines, int RowFrom, int ColFrom, int RowTo, int ColTo)
        {
            SetRange(RowFrom, ColFrom, RowTo, ColTo);
            DrawAllBorders(UseBlackLines);
        }

        //================== Alignment ==========================================================
        /// <summary>
        /// Aligns current Excel Range text to the left and wraps the text
        /// </summary>
        public void AllignTextLeftWrap()
        {
            _R.HorizontalAlignment = Excel.Constants.xlLeft;
            _R.VerticalAlignment = Excel.Constants.xlTop;
            _R.WrapText = true;
            _R.Orientation = 0;
            _R.AddIndent = false;
            _R.IndentLevel = 0;
            _R.ShrinkToFit = false;
            // The alignment presets also clear MergeCells, which unmerges any merged cells in the
            // range.
            _R.MergeCells = false;
        }
        /// <summary>
        /// Aligns Excel Range text to the left and wraps the text determined by Row and Col
        /// </summary>
        public void AllighTextLeftWrap(int? Row, int? Col)
        {
            SetRange(Row, Col);
            AllignTextLeftWrap();
        }
        /// <summary>
        /// Aligns current Excel Range horizontally and vertically centers and wraps the text
        /// </summary>
        public void AllignCenterWrap()
        {
            _R.HorizontalAlignment = Excel.Constants.xlCenter;
            _R.VerticalAlignment = Excel.Constants.xlCenter;
            _R.WrapText = true;
            _R.Orientation = 0;
            _R.AddIndent = false;
            _R.IndentLevel = 0;
            _R.ShrinkToFit = false;
            _R.MergeCells = false;
        }
        /// <summary>
        /// Aligns Excel Range horizontally and vertically centers and wraps the text determined by Row and Col
        /// </summary>
        public void AllignCenterWrap(int? Row, int? Col)
        {
            SetRange(Row, Col);
            AllignCenterWrap();
        }
        /// <summary>
        /// Aligns current Excel Range's text to the left and does not wrap
        /// </summary>
        public void AllignTextLeft()
        {
            _R.HorizontalAlignment = Excel.Constants.xlLeft;
            _R.VerticalAlignment = Excel.Constants.xlTop;
            _R.WrapText = false;
            _R.Orientation = 0;
            _R.AddIndent = false;
            _R.IndentLevel = 0;
            _R.ShrinkToFit = false;
            _R.MergeCells = false;
        }
        /// <summary>
        /// Aligns Excel Range's text to the left and does not wrap determened by Row and Col
        /// </summary>
        public void AllignTextLeft(int? Row, int? Col)
        {
            SetRange(Row, Col);
            AllignTextLeft();
        }
        /// <summary>
        /// Aligns the current Excel Ranges text to the horizontal center and does not wrap
        /// </summary>
        public void AllignTextCenter()
        {
            _R.HorizontalAlignment = Excel.Constants.xlCenter;
            _R.VerticalAlignment = Excel.Constants.xlTop;
            _R.WrapText = false;
            _R.Orientation = 0;
            _R.AddIndent = false;
            _R.IndentLevel = 0;
            _R.ShrinkToFit = false;
            _R.MergeCells = false;
        }
        /// <summary>
        /// Aligns the Excel Ranges determined by Row and Col text to the horizontal center and does not wrap
        /// </summary>
        public void AllignTextCenter(int? Row, int? Col)
        {
            SetRange(Row, Col);
            AllignTextCenter();
        }
        /// <summary>
        /// Aligns the current Excel Ranges text to the right and does not wrap
        /// </summary>
        public void AllignTextRight()
        {
            _R.HorizontalAlignment = Excel.Constants.xlRight;
            _R.VerticalAlignment = Excel.Constants.xlTop;
            _R.WrapText = false;
            _R.Orientation = 0;
            _R.AddIndent = false;
            _R.IndentLevel = 0;
            _R.ShrinkToFit = false;
            _R.MergeCells = false;
        }
        /// <summary>
        /// Alligns the Excel Ranges right text and does not wrap determined by Row and Col
        /// </summary>
        public void AllignTextRight(int? Row, int? Col)
        {
            SetRange(Row, Col);
            AllignTextRight();
        }
        /// <summary>
        /// Aligns the Excel Ranges right text and does not wrap as determined From Row and col, To Row and Col
        /// </summary>
        /// <param name="RowFrom">(Int) From Row Selection</param>
        /// <param name="ColFrom">(Int) From Col Selection</param>
        /// <param name="RowTo">(Int) To Row Selection</param>
        /// <param name="ColTo">(Int) To Column Selection</param>
        public void AllignTextRight(int RowFrom, int ColFrom, int RowTo, int ColTo)
        {
            SetRange(RowFrom, ColFrom, RowTo, ColTo);
            AllignTextRight();
        }
        /// <summary>
        /// Aligns the current Excel Ranges text to Horizontal alignment, vertical alignment, wraps the text determined by template
        /// </summary>
        /// <param name="Horizontal">Constants, includes Left, Right, Center, Justify</param>
        /// <param name="Vertcal">Constants, includes Top, Center, Bottom, Justify</param>
        /// <param name="WrapText">bool true or false</param>
        public void AllignText(Excel.Constants Horizontal, Excel.Constants Vertcal, bool WrapText)
        {
            // Only the alignment and wrap are set here. Orientation, indent and merge state are
            // left as they were.
            _R.HorizontalAlignment = Horizontal;
            _R.VerticalAlignment = Vertcal;
            _R.WrapText = WrapText;
        }

        /// <summary>
        /// Aligns the Excel Ranges text determined by Row and Col, to Horizontal alignment, vertical alignment, wraps the text determined by template
        /// </summary>
        /// <param name="Horizontal">Constants, includes Left, Right, Center, Justify</param>
        /// <param name="Vertcal">Constants, includes Top, Center, Bottom, Justify</param>
        /// <param name="WrapText">bool true or false</param>
        /// <param name="Row">Int Row Selection</param>
        /// <param name="Col">Int Column Selection</param>
        public void AllignText(Excel.Constants Horizontal, Excel.Constants Vertcal, bool WrapText, int? Row, int? Col)
        {
            SetRange(Row, Col);
            AllignText(Horizontal, Vertcal, WrapText);
        }
        /// <summary>
        /// Rotates the current Excel Range Text 90 Degrees clockwiise
        /// </summary>
        public void RotateText90()
        {
            _R.HorizontalAlignment = Excel.Constants.xlCenter;
            _R.VerticalAlignment = Excel.Constants.xlCenter;
            _R.WrapText = false;
            // An orientation of -90 turns the text a quarter turn downward, reading top to bottom.
            _R.Orientation = -90;
            _R.AddIndent = false;
            _R.IndentLevel = 0;
            _R.ShrinkToFit = false;
            _R.MergeCells = false;
        }
        /// <summary>
        /// Rotates the Excel Range's text 90 Degrees clockwiise determined by Row and Col
        /// </summary>
        public void RotateText90(int? Row, int? Col)
        {
            SetRange(Row, Col);
            RotateText90();
        }
        /// <summary>
        /// Merges and Centers Excel Range determined by Row and ColFrom and ColTo
        /// </summary>
        public void MergeAndCenter(int Row, int ColFrom, int ColTo)
        {
            // Spans a single row, from ColFrom to ColTo.
            SetRange(Row, ColFrom, Row, ColTo);
            _R.HorizontalAlignment = Excel.Constants.xlCenter;
            _R.VerticalAlignment = Excel.Constants.xlBottom;
            _R.WrapText = false;
            _R.Orientation = 0;
            _R.AddIndent = false;
            _R.IndentLevel = 0;
            _R.ShrinkToFit = false;
            _R.ReadingOrder = -5002;
            // Any existing merge inside the span is cleared before the new merge, so the whole
            // span becomes one cell.
            _R.MergeCells = false;
            _R.Merge(System.Reflection.Missing.Value);
        }
        // =================================== NumberFormat methods =============================
        /// <summary>
        /// Sets Excel Ranges number format to General
        /// </summary>
        public void NumberFormatGeneral()
        {
            _R.NumberFormat = "General";
        }
        /// <summary>
        /// Sets Excel Ranges number format to General determined by Row and Col
        /// </summary>
        public void NumberFormatGeneral(int? Row, int? Col)
        {
            SetRange(Row, Col);
            NumberFormatGeneral();
        }
        /// <summary>
        /// Sets Excel Ranges number format to General determined by From Row and col, To Row and Col
        /// </summary>
        /// <param name="RowFrom">(Int) From Row Selection</param>
        /// <param name="ColFrom">(Int) From Col Selection</param>
        /// <param name="RowTo">(Int) To Row Selection</param>
        /// <param name="ColTo">(Int) To Column Selection</param>
        public void NumberFormatGeneral(int RowFrom, int ColFrom, int RowTo, int ColTo)
        {
            SetRange(RowFrom, ColFrom, RowTo, ColTo);
            NumberFormatGeneral();
        }
        /// <summary>
        /// Formats the Current Excel Ranges numbers as Rand XXX,XXX.XX or R -XXX,XXX.XX 
        /// </summary>
        public void NumberFormatCurrency()
        {
            // Positive values show as R 1,234.50. Negative values show in red as R -1,234.50.
            _R.NumberFormat = "R #,##0.00;[Red]R -#,##0.00";
        }
        /// <summary>
        /// Formats the Excel Ranges numbers as Rand XXX,XXX.XX or R -XXX,XXX.XX determined by Row and Col
        /// </summary>
        public void NumberFormatCurrency(int? Row, int? Col)
        {
            SetRange(Row, Col);
            NumberFormatCurrency();
        }
        /// <summary>
        /// Formats the Excel Ranges numbers as Rand XXX,XXX.XX or R -XXX,XXX.XX determined by 
        /// From Row and col To Row and Col
        /// </summary>
        /// <param name="RowFrom">(Int) From Row Selection</param>
        /// <param name="ColFrom">(Int) From Col Selection</param>
        /// <param name="RowTo">(Int) To Row Selection</param>
        /// <param name="ColTo">(Int) To Column Selection</param>
        public void NumberFormatCurrency(int RowFrom, int ColFrom, int RowTo, int ColTo)
        {
            SetRange(RowFrom, ColFrom, RowTo, ColTo);
            NumberFormatCurrency();
        }
        /// <summary>
        /// Formats the Current Excel Ranges numbers as Nn.xx%, (Nn.xx%) or Nn.xx% / -
        /// </summary>
        public void NumberFormatPercentage()
        {
            // Three sections cover positive, negative and zero values. Negatives appear in
            // brackets and zero appears as a dash.
            _R.NumberFormat = "0.00%;(0.00%);\"-\"";
        }
        /// <summary>
        /// Formats the Excel Ranges numbers as Nn.xx%, (Nn.xx%) or Nn.xx% / - determined by 
        /// Row and Col
        /// </summary>
        public void NumberFormatPercentage(int? Row, int? Col)
        {
            SetRange(Row, Col);
            NumberFormatPercentage();
        }
        /// <summary>
        /// Formats the valeus in the current Range, with the amount of decimals required
        /// </summary>
        /// <param name="DecimalPoints">Amount of Decimal points required</param>
        public void NumberFormatDecimal(short DecimalPoints)
        {
            // The Comma style is applied before the explicit format, since applying a style
            // replaces the number format. A DecimalPoints value outside 0 to 3 leaves just the
            // style's own format.
            _R.Style = "Comma";
            switch (DecimalPoints)
            {
                // Sections cover positive, negative, zero (shown as a dash) and text. The "_ "
                // pads keep values clear of the cell edges.
                case 0: _R.NumberFormat = "_ * #,##0_ ;_ * -#,##0_ ;_ * \"-\"??_ ;_ @_ "; break;
                case 1: _R.NumberFormat = "_ * #,##0.0_ ;_ * -#,##0.0_ ;_ * \"-\"??_ ;_ @_ "; break;
                case 2: _R.NumberFormat = "_ * #,##0.00_ ;_ * -#,##0.00_ ;_ * \"-\"??_ ;_ @_ "; break;
                case 3: _R.NumberFormat = "_ * #,##0.000_ ;_ * -#,##0.000_ ;_ * \"-\"??_ ;_ @_ "; break;
            }
        }
        /// <summary>
        /// Formats the values in the Range detremined by Row and Col in Decimals according to the amount of decimals required
        /// </summary>
        /// <param name="DecimalPoints">Amount of Decimal points required</param>
        public void NumberFormatDecimal(short DecimalPoints, int? Row, int? Col)
        {
            SetRange(Row, Col);
            NumberFormatDecimal(DecimalPoints);
        }
        /// <summary>
        /// Formats the values in the Range detremined By From Row and col To Row and Col in Decimals 
        /// according to the amount of decimals required
        /// </summary>
        /// <param name="DecimalPoints">Amount of Decimal points required</param>
        public void NumberFormatDecimal(short DecimalPoints, int RowFrom, int ColFrom, int RowTo, int ColTo)
        {
            SetRange(RowFrom, ColFrom, RowTo, ColTo);
            NumberFormatDecimal(DecimalPoints);
        }


        public void AutoSizeCols()
        {
            // Autofits every column of the sheet, regardless of the current range.
            Excel.Range objCol = _W.Columns;
            objCol.AutoFit();
        }
        public void PrepareSheetForPrint(Excel._Worksheet objSheet, int RowCount, bool LandScape, string PageHeader)
        {
            try
            {
                Excel.Application objApp = objSheet.Application;

                objSheet.PageSetup.LeftHeader = "";
                objSheet.PageSetup.LeftHeader = "";
                // &A prints the sheet name as the centre header, and &P of &N prints the page
                // number and page count.
                objSheet.PageSetup.CenterHeader = "&A";
                objSheet.PageSetup.RightHeader = "";

                objSheet.PageSetup.LeftFooter = "";
                objSheet.PageSetup.CenterFooter = "Page &P of &N";
                objSheet.PageSetup.RightFooter = "";

                // Margins are given in inches and converted to points by Excel.
                objSheet.PageSetup.LeftMargin = objApp.InchesToPoints(0.708661417322835);
                objSheet.PageSetup.RightMargin = objApp.InchesToPoints(0.708661417322835);
                objSheet.PageSetup.TopMargin = objApp.InchesToPoints(0.748031496062992);
                objSheet.PageSetup.BottomMargin = objApp.InchesToPoints(0.748031496062992);
                objSheet.PageSetup.HeaderMargin = objApp.InchesToPoints(0.31496062992126);
                objSheet.PageSetup.FooterMargin = objApp.InchesToPoints(0.31496062992126);

                objSheet.PageSetup.PrintHeadings = false;
                objSheet.PageSetup.PrintGridlines = false;
                objSheet.PageSetup.PrintComments = Excel.XlPrintLocation.xlPrintNoComments;
                objSheet.PageSetup.CenterHorizontally = false;
                objSheet.PageSetup.CenterVertically = false;

                objSheet.PageSetup.Orientation = LandScape ? Excel.XlPageOrientation.xlLandscape : Excel.XlPageOrientation.xlPortrait;

                objSheet.PageSetup.Draft = false;
                objSheet.PageSetup.PaperSize = Excel.XlPaperSize.xlPaperA4;
                objSheet.PageSetup.Order = Excel.XlOrder.xlDownThenOver;
                objSheet.PageSetup.BlackAndWhite = false;
                // Zoom must be false for FitToPagesWide and FitToPagesTall to take effect.
                objSheet.PageSetup.Zoom = false;
                objSheet.PageSetup.FitToPagesWide = 1;
                // Integer division allows about 40 rows per landscape page and 80 per portrait
                // page. For 95 rows, landscape gives 95/40+1=3 pages tall and portrait gives
                // 95/80+1=2.
                objSheet.PageSetup.FitToPagesTall = LandScape ? RowCount / 40 + 1 : RowCount / 80 + 1;
                objSheet.PageSetup.PrintErrors = Excel.XlPrintErrors.xlPrintErrorsDisplayed;
                // With odd and even headers turned on, the headers set above apply to odd pages,
                // and PageHeader appears only at the top left of even pages.
                objSheet.PageSetup.OddAndEvenPagesHeaderFooter = true;
                objSheet.PageSetup.DifferentFirstPageHeaderFooter = false;
                objSheet.PageSetup.ScaleWithDocHeaderFooter = true;
                objSheet.PageSetup.AlignMarginsHeaderFooter = true;

                // PageHeader is shown only on even pages. Odd pages use the sheet name set above.
                objSheet.PageSetup.EvenPage.LeftHeader.Text = PageHeader;
                objSheet.PageSetup.EvenPage.CenterHeader.Text = "";
                objSheet.PageSetup.EvenPage.RightHeader.Text = "";

                objSheet.PageSetup.EvenPage.LeftFooter.Text = "";
                objSheet.PageSetup.EvenPage.CenterFooter.Text = "";
                objSheet.PageSetup.EvenPage.RightFooter.Text = "";

                objSheet.PageSetup.FirstPage.LeftHeader.Text = "";
                objSheet.PageSetup.FirstPage.CenterHeader.Text = "";
                objSheet.PageSetup.FirstPage.RightHeader.Text = "";

                objSheet.PageSetup.FirstPage.LeftFooter.Text = "";
                objSheet.PageSetup.FirstPage.CenterFooter.Text = "";
                objSheet.PageSetup.FirstPage.RightFooter.Text = "";

            }
            catch { }
        }

    }
}
