/*
 * Checks invoicing end to end against the shared database. It covers which time sheets an invoice
 * takes, how its statistics and next number come out, whether changes persist, and what Issue
 * writes to the workbook. Each test makes its own supplier and jobs in a month no other invoice
 * test bills, so totals involve only that test's work.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace MIDANIX.Tests
{
    [Collection("Database")]
    public class InvoiceTests
    {
        [Fact]
        public void Invoice_TakesTheCustomersUnbilledWorkOfThePeriod()
        {
            var ivy = Make.Supplier("Ivy", "Ives", "Electrician");
            var ike = Make.Supplier("Ike", "Isaacs", "Mechanic");
            // The first two jobs sit on the first and last day of March and must both be taken;
            // the third, on the first of April, falls just outside.
            var march1 = Make.Job(ivy, "Acme", new DateTime(2026, 3, 1), "PL-1", new float[] { 8, 1, 0 });
            var march31 = Make.Job(ike, "Acme", new DateTime(2026, 3, 31), "PL-2", new float[] { 7, 0, 2 }, new float[] { 3, 0, 0 });
            var april = Make.Job(ivy, "Acme", new DateTime(2026, 4, 1), "PL-1", new float[] { 5, 0, 0 });

            var invoice = Make.Invoice("Acme", 3);

            // One sheet comes from the first job and two from the second.
            Assert.Equal(3, invoice.Timesheet.Count);
            using (var stored = Database.Stored())
            {
                var sheets = stored.TIMESHEETs.Where(t => t.JOB_ID == march1.dbo.JOB_ID || t.JOB_ID == march31.dbo.JOB_ID || t.JOB_ID == april.dbo.JOB_ID).ToList();
                // Ordered by id, the three March sheets point at the invoice and the April one
                // stays null.
                Assert.Equal(new long?[] { invoice.dbo.INVOICE_ID, invoice.dbo.INVOICE_ID, invoice.dbo.INVOICE_ID, null }, sheets.OrderBy(t => t.TIMESHEET_ID).Select(t => t.INVOICE_ID));
                var jobs = stored.JOBCARDs.Where(j => j.JOB_ID >= march1.dbo.JOB_ID && j.JOB_ID <= april.dbo.JOB_ID).OrderBy(j => j.JOB_ID).ToList();
                Assert.Equal("YYN", new string(jobs.Select(j => j.INVOICED).ToArray()));
            }

            var stats = invoice.Statistics;
            Func<MELDAREL_INVOICE_STATS_LINE, string> line = l => l.Description + " " + l.StdHours + "/" + l.OT1Hours + "/" + l.OT2Hours;
            // The second job's sheets add up per line: 7 + 3 standard, 0 OT1 and 2 OT2 give
            // 10/0/2.
            Assert.Equal(new[] { "Electrician 8/1/0", "Mechanic 10/0/2" }, stats.PositionLines.Select(line));
            Assert.Equal(new[] { "Ivy Ives 8/1/0", "Ike Isaacs 10/0/2" }, stats.NameLines.Select(line));
            Assert.Equal(new[] { "PL-1 8/1/0", "PL-2 10/0/2" }, stats.PlantNoLines.Select(line));

            // The next number keeps this invoice's prefix and adds one to its trailing number, as
            // read from a new, empty invoice.
            Assert.Equal(invoice.dbo.INVOICE_NUMBER_PREFIX + (invoice.dbo.INVOICE_NUMBER + 1), new MELDAREL_INVOICE().GetNewInvoiceNumber());

            // Rebuilt from the stored entity, the invoice reproduces the same statistics from its
            // time sheets.
            var next = new MELDAREL_INVOICE(DB.Instance.x.INVOICEs.Single(i => i.INVOICE_ID == invoice.dbo.INVOICE_ID));
            Assert.Equal(stats.PlantNoLines.Select(line), next.Statistics.PlantNoLines.Select(line));
            next = new MELDAREL_INVOICE(next.dbo);
            next.dbo.COMMENT = "Paid";
            next.Update();
            using (var stored = Database.Stored())
                Assert.Equal("Paid", stored.INVOICEs.Single(i => i.INVOICE_ID == invoice.dbo.INVOICE_ID).COMMENT);

            var again = new MELDAREL_INVOICE { Customer = Database.Customer("Acme") };
            // All March work now carries an invoice, so a second attach for the same month finds
            // nothing.
            again.AttachAllNewWork(Make.Month(3));
            Assert.Empty(again.Timesheet);
        }

        [Fact]
        public void DeletedTimeSheet_StaysOffTheIssuedInvoiceAtTheNextStart()
        {
            var ola = Make.Supplier("Ola", "Oak", "Rigger");
            Make.Job(ola, "Acme", new DateTime(2026, 11, 2), "PL-3", new float[] { 8, 0, 0 }, new float[] { 3, 0, 0 });
            Make.Job(ola, "Acme", new DateTime(2026, 11, 3), "PL-3", new float[] { 8, 0, 0 }, new float[] { 7.5f, 0, 0 });
            var invoice = Make.Invoice("Acme", 11);
            Shown.Of(() => invoice.Issue());

            // Deleting after Issue drops the 3-hour sheet from this object, leaving 8 + 8 + 7.5 =
            // 23.5 hours; a reload from the entity also lists only those three.
            invoice.Timesheet.Single(t => t.dbo.STD_HOURS == 3).Delete();
            Assert.Equal(23.5f, invoice.Timesheet.Sum(t => t.dbo.STD_HOURS));
            var next = new MELDAREL_INVOICE(DB.Instance.x.INVOICEs.Single(i => i.INVOICE_ID == invoice.dbo.INVOICE_ID));
            Assert.Equal(new[] { 8f, 8f, 7.5f }, next.Timesheet.Select(t => t.dbo.STD_HOURS));
        }

        [Fact]
        public void Issue_MarksTheInvoiceIssuedAndShowsItsWorkbook()
        {
            var una = Make.Supplier("Una", "Udo", "Rigger");
            Make.Job(una, "Acme", new DateTime(2026, 6, 10), "PL-9", new float[] { 8, 0, 0 }, new float[] { 4, 1, 0 });
            var invoice = Make.Invoice("Acme", 6);

            // Issue must return true; the workbook text it shows is captured and split into lines
            // for the checks below.
            var shown = Shown.Of(() => Assert.True(invoice.Issue())).Split('\n');

            using (var stored = Database.Stored())
                Assert.Equal('Y', stored.INVOICEs.Single(i => i.INVOICE_ID == invoice.dbo.INVOICE_ID).ISSUED);
            Assert.Equal(new[] { "Sheet1", "Acme", "INVOICE NUMBER\t" + invoice.GetInvoiceNumber() }, shown.Take(3));
            Assert.Equal("INVOICE PERIOD START\t" + new DateTime(2026, 6, 1).ToShortDateString(), shown[4]);
            Assert.Equal("INVOICE PERIOD END\t" + new DateTime(2026, 6, 30).ToShortDateString(), shown[5]);
            // Each block sums the job's two sheets: 8 + 4 = 12 standard, 1 OT1, 0 OT2.
            Assert.Equal(new[] { "HOURS PER POST TYPE", "LINE DESCRIPTION\tSTD HOURS\tOT1 HOURS\tOT2 HOURS", "Rigger\t12\t1\t0", "",
                                 "HOURS PER SUPPLIER", "LINE DESCRIPTION\tSTD HOURS\tOT1 HOURS\tOT2 HOURS", "Una Udo\t12\t1\t0", "",
                                 "HOURS PER PLANT NO", "LINE DESCRIPTION\tSTD HOURS\tOT1 HOURS\tOT2 HOURS", "PL-9\t12\t1\t0", "Sheet2" }, shown.Skip(7).Take(12));
            Assert.StartsWith("Job Number\tDate\tCustomer Name\tSupplier Name\tSupplier Type\tNormal Hours", shown[19]);
            // Two lines after the header carry the job's combined 12/1/0 hours.
            Assert.Equal(2, shown.Skip(20).Count(l => l.Contains("\tAcme\tUna Udo\tRigger\t12\t1\t0\t\tPL-9")));

            var excel = new Application();
            _Worksheet sheet = excel.Workbooks.Add().Worksheets[1];
            // Writing the summary alone at offset 0 on a new sheet must give the same first 18
            // lines as Issue's first sheet.
            new ExcelInvoice().WriteInvoiceSummery(sheet, invoice, 0);
            Assert.Equal(shown.Take(18), Shown.Of(() => excel.Visible = true).Split('\n').Take(18));
        }
    }
}
