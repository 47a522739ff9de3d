/*
 * Checks renumeration against the shared database. It covers pay worked out from a supplier's
 * package and one month's hours, which time sheets and job cards get marked, whether changes
 * persist, and what the workbook shows for suppliers with and without a package. All jobs go to
 * customer Beta.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace MIDANIX.Tests
{
    [Collection("Database")]
    public class RenumerationTests
    {
        [Fact]
        public void Renumeration_PaysTheSuppliersUnpaidWork()
        {
            var rex = Make.Supplier("Rex", "Rand");
            Make.Package(rex, new DateTime(2026, 1, 1));
            var first = Make.Job(rex, "Beta", new DateTime(2026, 7, 1), "PL-4", new float[] { 100, 10, 0 });
            var last = Make.Job(rex, "Beta", new DateTime(2026, 7, 31), "PL-4", new float[] { 100, 10, 5 });
            Make.Job(rex, "Beta", new DateTime(2026, 8, 1), "PL-4", new float[] { 9, 0, 0 });
            // The August job lies outside month 7, so only the first two jobs are taken: 200
            // standard, 20 OT1 and 5 OT2 hours.
            var renumeration = Make.Renumeration(rex, 7);

            var pay = renumeration.Calculate();

            // 200 h x 100 + 20 h x 150 + 5 h x 200 + 1000 allowance
            Assert.Equal(25000, pay.SALARY);
            // 2750 × 0.15 + 125 = 537.5, and INSS is 3% of 25000, which is 750.
            Assert.Equal(2750 * 0.15 + 125, pay.IRPS_DEDUCTION, 6);
            Assert.Equal(25000 * 0.03, pay.INSS_DEDUCTION, 2);
            // 25000 − 537.5 − 750 = 23712.5.
            Assert.Equal(25000 - 537.5 - 750, pay.NETT_SALARY, 2);

            renumeration.InsertUpdate();
            using (var stored = Database.Stored())
            {
                var row = stored.RENUMERATIONs.Single(r => r.RENUMERATION_ID == renumeration.dbo.RENUMERATION_ID);
                // Stored amounts are decimals, compared after rounding to two places.
                Assert.Equal(new decimal[] { 25000, 537.5m, 750 }, new[] { row.GROSS_SALARY, row.IRPS_DEDUCTION, row.INSS_DEDUCTION }.Select(v => Math.Round(v.Value, 2)));
                var sheets = stored.TIMESHEETs.Where(t => t.JOB_ID >= first.dbo.JOB_ID && t.JOB_ID <= last.dbo.JOB_ID + 1).OrderBy(t => t.TIMESHEET_ID).ToList();
                // The two July sheets carry the renumeration id; the August one stays null.
                Assert.Equal(new long?[] { row.RENUMERATION_ID, row.RENUMERATION_ID, null }, sheets.Select(t => t.RENUMERATION_ID));
                var jobs = stored.JOBCARDs.Where(j => j.JOB_ID >= first.dbo.JOB_ID && j.JOB_ID <= last.dbo.JOB_ID + 1).OrderBy(j => j.JOB_ID).ToList();
                Assert.Equal("YYN", new string(jobs.Select(j => j.RENUMERATED).ToArray()));
            }
            // All July work is now paid, so a new renumeration for that month finds nothing.
            Assert.Empty(Make.Renumeration(rex, 7).Timesheet);

            var next = new MELDAREL_RENUMERATION(renumeration.dbo);
            next.dbo.PROCESSED = 'Y';
            next.Update();
            using (var stored = Database.Stored())
                Assert.Equal('Y', stored.RENUMERATIONs.Single(r => r.RENUMERATION_ID == renumeration.dbo.RENUMERATION_ID).PROCESSED);
        }

        [Fact]
        public void DeletedTimeSheet_LeavesThePay()
        {
            var sue = Make.Supplier("Sue", "Sheet");
            Make.Package(sue, new DateTime(2026, 1, 1));
            Make.Job(sue, "Beta", new DateTime(2026, 5, 6), "PL-1", new float[] { 8, 0, 0 }, new float[] { 2, 0, 0 });
            var renumeration = Make.Renumeration(sue, 5);

            // Removing the 2-hour sheet before Calculate leaves only the 8-hour one in
            // NORMAL_HOURS.
            renumeration.Timesheet.Single(t => t.dbo.STD_HOURS == 2).Delete();

            Assert.Equal(8, renumeration.Calculate().NORMAL_HOURS);
        }

        [Fact]
        public void Workbook_StacksThePayBlocksAndListsTheJobs()
        {
            var wes = Make.Supplier("Wes", "West");
            Make.Package(wes, new DateTime(2026, 1, 1));
            Make.Job(wes, "Beta", new DateTime(2026, 10, 5), "PL-6", new float[] { 40, 0, 0 });
            var nia = Make.Supplier("Nia", "Nopack");
            // Nia gets no package, unlike Wes, so the workbook writes her block without one.
            Make.Job(nia, "Beta", new DateTime(2026, 10, 6), "PL-7", new float[] { 10, 0, 0 });
            var paid = Make.Renumeration(wes, 10);
            var unpaid = Make.Renumeration(nia, 10);
            paid.InsertUpdate();
            unpaid.InsertUpdate();

            var shown = Shown.Of(() => new ExcelRenumeration().Create(new List<MELDAREL_RENUMERATION> { paid, unpaid })).Split('\n');

            // For Wes, 40 h × 100 = 4000 normal pay; adding the 1000 allowance gives 5000 gross.
            Assert.Equal(new[] { "Sheet1", "Wes West", "NORMAL TIME\t40\t100\t4000\t\tIRPS CALCULATION" }, shown.Take(3));
            Assert.Equal(new[] { "GROSS SALARY\t\t\t5000\t\tCOEFFICIANT\t0", "IRPS\t\t\t0\t\tIRPS\t0" }, new[] { shown[6], shown[9] });
            Assert.Equal(new[] { "INSS", "NETT SALARY" }, new[] { shown[10], shown[11] }.Select(l => l.Split('\t')[0]));
            // INSS is 3% of 5000, which is 150, and nett is 5000 − 0 − 150 = 4850.
            Assert.Equal(new[] { 150.0, 4850 }, new[] { shown[10], shown[11] }.Select(l => Math.Round(double.Parse(l.Split('\t')[3]), 2)));
            // Nia's block holds only her name and the message, before the job list on Sheet2.
            Assert.Equal(new[] { "Nia Nopack", "N0 RENUMERATION Information", "Sheet2" }, shown.Skip(14).Take(3));
            Assert.StartsWith("Job Number\t", shown[17]);
            Assert.Contains("\tWes West\tWelder\t40\t0\t0\t\tPL-6", shown[18]);
            Assert.Contains("\tNia Nopack\tWelder\t10\t0\t0\t\tPL-7", shown[20]);
            using (var stored = Database.Stored())
                Assert.Equal('Y', stored.RENUMERATIONs.Single(r => r.RENUMERATION_ID == unpaid.dbo.RENUMERATION_ID).PROCESSED);

            var excel = new Application();
            _Worksheet sheet = excel.Workbooks.Add().Worksheets[1];
            // Writing one renumeration's job lines at offset 0 gives the same header and first job
            // line.
            new ExcelRenumeration().WriteJobLines(sheet, paid, 0);
            Assert.Equal(new[] { "Sheet1", shown[17], shown[18] }, Shown.Of(() => excel.Visible = true).Split('\n').Take(3));
        }
    }
}
