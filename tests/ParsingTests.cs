/*
 * Checks parsing and formatting helpers on their own: number strings, invoice-number splitting,
 * Excel column letters and how ExcelHelper.SetCell writes each kind of value. Shown captures what
 * is written to the console.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace MIDANIX.Tests
{
    public class ParsingTests
    {
        [Fact]
        public void Functions_ParseNumbersWithSeparatorsAndRefuseText()
        {
            // Spaces and no-break spaces are dropped, so the text reads as 1234567; a letter makes
            // it throw.
            Assert.Equal(1234567, Functions.fStringToInt32(" 1\u00A0234 567 "));
            Assert.Throws<FormatException>(() => Functions.fStringToInt64("12a"));
        }

        [Fact]
        public void InvoiceNumber_IsSplitIntoPrefixAndTrailingNumber()
        {
            var invoice = new MELDAREL_INVOICE();
            // Trailing digits become the number and the rest becomes the prefix; leading zeros are
            // lost, so INV0042 reads back as INV42.
            invoice.SetInvoiceNumber("INV0042");
            Assert.Equal("INV", invoice.dbo.INVOICE_NUMBER_PREFIX);
            Assert.Equal(42, invoice.dbo.INVOICE_NUMBER);
            Assert.Equal("INV42", invoice.GetInvoiceNumber());

            invoice.SetInvoiceNumber("A12B");
            // With no trailing digits, the whole text is the prefix and the number is null.
            Assert.Equal("A12B", invoice.dbo.INVOICE_NUMBER_PREFIX);
            Assert.Null(invoice.dbo.INVOICE_NUMBER);

            invoice.SetInvoiceNumber("123");
            Assert.Equal("", invoice.dbo.INVOICE_NUMBER_PREFIX);
            Assert.Equal("123", invoice.GetInvoiceNumber());
        }

        [Fact]
        public void ColumnLetters_AndNumbers_ConvertBothWays()
        {
            Assert.Equal("Z", ExcelHelper.ExcelColumnFromNumber(26));
            Assert.Equal("AB", ExcelHelper.ExcelColumnFromNumber(28));
            Assert.Equal("", ExcelHelper.ExcelColumnFromNumber(0));
            Assert.Equal(28, ExcelHelper.NumberFromExcelColumn("ab"));
            // 703 is 26 × 26 + 26 + 1, the first three-letter column, AAA.
            Assert.Equal(703, ExcelHelper.NumberFromExcelColumn(ExcelHelper.ExcelColumnFromNumber(703)));
        }

        [Fact]
        public void SetCell_WritesTextAsTextAndDatesInTheStandardFormat()
        {
            var excel = new Application();
            _Worksheet sheet = excel.Workbooks.Add().Worksheets[1];
            var h = new ExcelHelper(sheet);
            h.SetCell(1, 1, "007");
            h.SetCell(1, 2, new DateTime(2026, 3, 5));
            h.SetCell(1, 3, 2.5);
            h.SetCell(2, 1, (DateTime?)null);

            // Text gets a leading quote, the date uses d MMM yyyy, the double uses "f", and the
            // null date leaves row 2 out.
            Assert.Equal("Sheet1\n'007\t" + new DateTime(2026, 3, 5).ToString("d MMM yyyy") + "\t" + 2.5.ToString("f") + "\n", Shown.Of(() => excel.Visible = true));
        }
    }

    static class Shown
    {
        /// <summary>What the Excel stand-in shows while action runs.</summary>
        public static string Of(Action action)
        {
            var before = Console.Out;
            // NewLine "\n" lets callers split on '\n'; finally restores Console.Out even when
            // action throws.
            var shown = new System.IO.StringWriter { NewLine = "\n" };
            Console.SetOut(shown);
            try { action(); }
            finally { Console.SetOut(before); }
            return shown.ToString();
        }
    }
}
