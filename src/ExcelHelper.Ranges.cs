using Excel = Microsoft.Office.Interop.Excel;

namespace MIDANIX
{
    /// <summary>
    /// Borders, and the forms with named coordinates: rowStart and colStart alone pick a row, a
    /// column or a cell as SetRange(Row, Col) does; with rowTo or colTo they pick the block from
    /// (rowStart, colStart) to (rowTo, colTo), a missing end standing at its start.
    /// </summary>
    public partial class ExcelHelper
    {
        private void SetRange(int? rowStart, int? colStart, int? rowTo, int? colTo)
        {
            if (rowTo.HasValue || colTo.HasValue)
                SetRange(rowStart.Value, colStart.Value, rowTo ?? rowStart.Value, colTo ?? colStart.Value);
            else
                SetRange(rowStart, colStart);
        }

        /// <summary>
        /// Draws all borders, edges and inside lines, of the current Excel Range
        /// </summary>
        /// <param name="UseBlackLines">bool to draw black lines or use default colors</param>
        public void DrawAllBorders(bool UseBlackLines)
        {
            // Set on the Borders collection, the line style applies to every border of the range.
            _R.Borders.LineStyle = Excel.XlLineStyle.xlContinuous;
            _R.Borders.Weight = Excel.XlBorderWeight.xlThin;
            _R.Borders.ColorIndex = UseBlackLines ? 1 : (int)Excel.Constants.xlAutomatic;
        }

        public void DrawAllBorders(bool allEdges, int? rowStart = null, int? colStart = null, int? rowTo = null, int? colTo = null)
        {
            SetRange(rowStart, colStart, rowTo, colTo);
            DrawAllBorders(allEdges);
        }

        public void Font(string family, int size, bool bold, int? rowStart = null, int? colStart = null, int? rowTo = null, int? colTo = null)
        {
            SetRange(rowStart, colStart, rowTo, colTo);
            Font(family, size, bold, false);
        }

        public void BackgroundFill(int? rowStart = null, int? colStart = null, int? rowTo = null, int? colTo = null)
        {
            SetRange(rowStart, colStart, rowTo, colTo);
            BackgroundFill();
        }

        public void NumberFormatGeneral(int? rowStart = null, int? colStart = null, int? rowTo = null, int? colTo = null)
        {
            SetRange(rowStart, colStart, rowTo, colTo);
            NumberFormatGeneral();
        }

        public void NumberFormatCurrency(int? rowStart = null, int? colStart = null, int? rowTo = null, int? colTo = null)
        {
            SetRange(rowStart, colStart, rowTo, colTo);
            NumberFormatCurrency();
        }

        public void NumberFormatPercentage(int? rowStart = null, int? colStart = null, int? rowTo = null, int? colTo = null)
        {
            SetRange(rowStart, colStart, rowTo, colTo);
            NumberFormatPercentage();
        }
    }
}
