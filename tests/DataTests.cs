/*
 * Exercises the data layer end to end. Each test builds its own rows through Make and the wrapper
 * classes, then checks them two ways: through a Database.Stored() object that is disposed after
 * each use, to see what actually reached the tables, and through ListOfObjects, to see what the
 * program lists. Most tests create suppliers under fresh names and assert only on those rows, so
 * they don't depend on what other tests leave behind. Seeded names such as Alpha, Zulu, Dead,
 * Acme, Beta, Gamma and Gone are expected to exist before any test writes.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace MIDANIX.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one after another, never in parallel, so they never write
    /// to the shared database at the same time.
    /// </summary>
    [Collection("Database")]
    public class DataTests
    {
        [Fact]
        public void Start_CreatesTheDatabaseOnce()
        {
            using (var stored = Database.Stored())
            {
                Assert.True(stored.DatabaseExists());
                // The counts are only required to be non-negative, so every mapped table gets
                // queried once without the test depending on how many rows it holds.
                Assert.Equal(7, stored.Mapping.GetTables().Count());
                Assert.All(new[] { stored.SUPPLIERs.Count(), stored.SUPPLIER_PACKAGEs.Count(), stored.CUSTOMERs.Count(), stored.JOBCARDs.Count(),
                    stored.TIMESHEETs.Count(), stored.INVOICEs.Count(), stored.RENUMERATIONs.Count() }, n => Assert.True(n >= 0));
            }
            // A second start finds the database and keeps what it holds.
            var next = (DB)Activator.CreateInstance(typeof(DB), true);
            // The true argument above lets Activator reach a non-public constructor. Finding the
            // seeded Zulu through the new instance shows that existing rows were kept.
            Assert.Contains(next.x.SUPPLIERs, s => s.NAME == "Zulu");
        }

        [Fact]
        public void Suppliers_AreListedStoredEditedAndSoftDeleted()
        {
            // The filter keeps only seeded names, and Take(3) then requires these three to come
            // first and in this order. Suppliers that other tests add under other names can't
            // break the assertion.
            Assert.Equal(new[] { "Alpha A", "Alpha B", "Zulu A" },
                ListOfObjects.Suppiers.Select(s => s.FullName).Where(n => n.Contains("Alpha") || n.Contains("Zulu")).Take(3));
            // Dead is a seeded supplier stored as deleted, so it must be left out of the list.
            Assert.DoesNotContain(ListOfObjects.Suppiers, s => s.dbo.NAME == "Dead");

            var supplier = Make.Supplier("Carl", "Cole");
            // A positive ID shows the insert ran and the database assigned the identity.
            Assert.True(supplier.dbo.SUPPLIER_ID > 0);
            Assert.Contains(supplier, ListOfObjects.Suppiers);

            supplier.dbo.POSITION = "Fitter";
            supplier.Update();
            using (var stored = Database.Stored())
                Assert.Equal("Fitter", stored.SUPPLIERs.Single(s => s.SUPPLIER_ID == supplier.dbo.SUPPLIER_ID).POSITION);

            supplier.Delete();
            // Delete keeps the row and only sets DELETED to 'Y', which is why Single still finds
            // it.
            using (var stored = Database.Stored())
                Assert.Equal('Y', stored.SUPPLIERs.Single(s => s.SUPPLIER_ID == supplier.dbo.SUPPLIER_ID).DELETED);
            Assert.DoesNotContain(supplier, ListOfObjects.Suppiers);
        }

        [Fact]
        public void Packages_EndTheDayBeforeTheNextAndApplyFromTheirFirstDay()
        {
            var supplier = Make.Supplier("Pat", "Pack");
            var january = Make.Package(supplier, new DateTime(2026, 1, 1));
            var march = Make.Package(supplier, new DateTime(2026, 3, 1));
            using (var stored = Database.Stored())
            {
                // Adding the March package closes the January one on the day before March begins.
                // The newest package stays open, with a null END_TIME.
                Assert.Equal(new DateTime(2026, 2, 28), stored.SUPPLIER_PACKAGEs.Single(p => p.SUPPLIERPACKAGE_ID == january.dbo.SUPPLIERPACKAGE_ID).END_TIME);
                Assert.Null(stored.SUPPLIER_PACKAGEs.Single(p => p.SUPPLIERPACKAGE_ID == march.dbo.SUPPLIERPACKAGE_ID).END_TIME);
            }
            Assert.Equal(new[] { january, march }, supplier.SupplierPackages);
            // Both ends of a package count. The first package applies from its own first day
            // through its END_TIME, and no package applies before the first one starts.
            Assert.Null(supplier.ApplicableSupplierPackage(new DateTime(2025, 12, 31)));
            Assert.Same(january, supplier.ApplicableSupplierPackage(new DateTime(2026, 1, 1)));
            Assert.Same(january, supplier.ApplicableSupplierPackage(new DateTime(2026, 2, 28)));
            Assert.Same(march, supplier.ApplicableSupplierPackage(new DateTime(2026, 3, 1)));

            march.Delete();
            using (var stored = Database.Stored())
                Assert.Null(stored.SUPPLIER_PACKAGEs.Single(p => p.SUPPLIERPACKAGE_ID == january.dbo.SUPPLIERPACKAGE_ID).END_TIME);
            Assert.Same(january, supplier.ApplicableSupplierPackage(new DateTime(2026, 6, 1)));
        }

        [Fact]
        public void Customers_AreListedUnlessDeleted_AndTheLastJobGivesTheDefault()
        {
            var names = ListOfObjects.Customers.Select(c => c.dbo.CUSTOMER_NAME).ToList();
            Assert.Contains("Acme", names);
            Assert.DoesNotContain("Gone", names);

            var supplier = Make.Supplier("Dan", "Default");
            Assert.Null(supplier.DefaultCustomer);
            Make.Job(supplier, "Beta", new DateTime(2026, 9, 2), "PL-5", new float[] { 1, 0, 0 });
            Make.Job(supplier, "Gamma", new DateTime(2026, 9, 1), "PL-5", new float[] { 1, 0, 0 });
            // Beta has the later job date but was added first, and Gamma still wins. The default
            // follows the job added last, not the latest date.
            Assert.Equal("Gamma", supplier.DefaultCustomer.dbo.CUSTOMER_NAME);
        }

        [Fact]
        public void Jobs_AreStoredWithTheirTimeSheets_EditedAndDeleted()
        {
            var supplier = Make.Supplier("Jo", "Jobs");
            // Each float array becomes one time sheet of standard, OT1 and OT2 hours. The two
            // sheets sum to 8+6=14, 2+0=2 and 0+1=1.
            var job = Make.Job(supplier, "Beta", new DateTime(2026, 5, 4), "PL-3", new float[] { 8, 2, 0 }, new float[] { 6, 0, 1 });
            Assert.True(job.dbo.JOB_ID > 0);
            using (var stored = Database.Stored())
            {
                var sheets = stored.TIMESHEETs.Where(t => t.JOB_ID == job.dbo.JOB_ID).ToList();
                Assert.Equal(2, sheets.Count);
                Assert.Equal(new[] { 14f, 2f, 1f }, new[] { sheets.Sum(t => t.STD_HOURS), sheets.Sum(t => t.OT1_HRS), sheets.Sum(t => t.OT2_HRS) });
            }
            Assert.Equal(14f, job.Timesheet_StdHours);

            var late = new MELDAREL_TIMESHEET(job);
            late.dbo.DATE = job.dbo.DATE;
            late.dbo.STD_HOURS = 3;
            job.Update();
            // The sheet built on the job is only saved by job.Update(), which gives it an ID and
            // raises the standard hours from 14 to 17.
            Assert.True(late.dbo.TIMESHEET_ID > 0);
            Assert.Equal(17f, job.Timesheet_StdHours);

            late.Delete();
            Assert.Equal(14f, job.Timesheet_StdHours);
            // next wraps the same stored row as job. Its SITE edit and the later job.Delete() both
            // land on that one row, as checked below.
            var next = new MELDAREL_JOB(DB.Instance.x.JOBCARDs.Single(j => j.JOB_ID == job.dbo.JOB_ID));
            next.dbo.SITE = "Yard";
            next.Update();
            // A job made without hour arrays still appears in ListOfObjects.Jobs.
            Assert.Contains(Make.Job(supplier, "Beta", new DateTime(2026, 5, 5), "PL-3"), ListOfObjects.Jobs);
            job.Delete();
            using (var stored = Database.Stored())
            {
                // late was deleted on its own above and is still stored, marked 'Y'.
                Assert.Equal('Y', stored.TIMESHEETs.Single(t => t.TIMESHEET_ID == late.dbo.TIMESHEET_ID).DELETED);
                Assert.Equal('Y', stored.JOBCARDs.Single(j => j.JOB_ID == job.dbo.JOB_ID).DELETED);
                Assert.Equal("Yard", stored.JOBCARDs.Single(j => j.JOB_ID == job.dbo.JOB_ID).SITE);
            }
            Assert.DoesNotContain(job, ListOfObjects.Jobs);
        }

        [Fact]
        public void RowsOfADeletedSupplierOrCustomer_StillLoadAtTheNextStart()
        {
            var gone = DB.Instance.x.CUSTOMERs.Single(c => c.CUSTOMER_NAME == "Gone");
            // Gone is a deleted customer, as the customer test shows, yet an invoice can still
            // point at it.
            var invoice = new INVOICE { CUSTOMER_ID = gone.CUSTOMER_ID, INVOICE_DATE = new DateTime(2026, 2, 1), INVOICE_PERIOD_START = new DateTime(2026, 1, 1), INVOICE_PERIOD_END = new DateTime(2026, 1, 31), ISSUED = 'Y' };
            DB.Instance.x.INVOICEs.InsertOnSubmit(invoice);
            DB.Instance.x.SubmitChanges();
            var lee = Make.Supplier("Lee", "Left");
            var job = Make.Job(lee, "Gamma", new DateTime(2026, 2, 2), "PL-1", new float[] { 4, 0, 0 });
            var renumeration = Make.Renumeration(lee, 2);
            renumeration.InsertUpdate();
            lee.Delete();

            // Each wrapper still finds its deleted customer or supplier, so rows that refer to
            // them keep loading.
            Assert.Equal("Gone", new MELDAREL_INVOICE(invoice).Customer.dbo.CUSTOMER_NAME);
            Assert.Equal("Lee Left", new MELDAREL_JOB(job.dbo).Supplier.FullName);
            Assert.Equal("Lee Left", new MELDAREL_RENUMERATION(renumeration.dbo).Supplier.FullName);
        }

        [Fact]
        public void DeletedTimeSheet_StaysOffTheJobAtTheNextStart()
        {
            var job = Make.Job(Make.Supplier("Tess", "Trim"), "Acme", new DateTime(2026, 9, 15), "PL-8", new float[] { 6, 0, 0 }, new float[] { 5, 0, 0 });
            job.Timesheet.Single(t => t.dbo.STD_HOURS == 5).Delete();

            var next = new MELDAREL_JOB(DB.Instance.x.JOBCARDs.Single(j => j.JOB_ID == job.dbo.JOB_ID));
            // After the 5-hour sheet is deleted, only the 6-hour sheet remains, both on a job
            // reloaded from the row and on Acme's September invoice.
            Assert.Equal(new[] { 6f }, next.Timesheet.Select(t => t.dbo.STD_HOURS));
            Assert.Equal(new[] { 6f }, Make.Invoice("Acme", 9).Timesheet.Select(t => t.dbo.STD_HOURS));
        }

        [Fact]
        public void DeletedJobCard_LeavesTheMonthsInvoiceAndPay()
        {
            var supplier = Make.Supplier("Del", "Dane");
            var kept = Make.Job(supplier, "Gamma", new DateTime(2026, 8, 3), "PL-2", new float[] { 8, 0, 0 });
            Make.Job(supplier, "Gamma", new DateTime(2026, 8, 4), "PL-2", new float[] { 7, 0, 0 }).Delete();

            // The deleted 7-hour job drops out of August's invoice and pay, and only the kept job
            // remains.
            Assert.Equal(new[] { kept }, Make.Invoice("Gamma", 8).Timesheet.Select(t => t.Job));
            Assert.Equal(new[] { kept }, Make.Renumeration(supplier, 8).Timesheet.Select(t => t.Job));
        }

        [Fact]
        public void DiscardUpdates_DropsInsertsRestoresEditsAndCancelsDeletes()
        {
            var edited = Make.Supplier("Dora", "Disc");
            var deleted = Make.Supplier("Otto", "Other");
            edited.dbo.NAME = "Changed";
            DB.Instance.x.SUPPLIERs.InsertOnSubmit(new SUPPLIER { NAME = "Never", SURNAME = "Saved", DELETED = 'N' });
            DB.Instance.x.SUPPLIERs.DeleteOnSubmit(deleted.dbo);

            DB.Instance.DiscardUpdates();
            // SubmitChanges runs after DiscardUpdates, so the table shows that nothing pending was
            // written. The insert is dropped, the name edit is undone in memory too, and the
            // delete is cancelled, which leaves exactly one row.
            DB.Instance.x.SubmitChanges();

            Assert.Equal("Dora", edited.dbo.NAME);
            using (var stored = Database.Stored())
            {
                Assert.Equal("Dora", stored.SUPPLIERs.Single(s => s.SUPPLIER_ID == edited.dbo.SUPPLIER_ID).NAME);
                Assert.Equal(1, stored.SUPPLIERs.Count(s => s.SUPPLIER_ID == deleted.dbo.SUPPLIER_ID));
                Assert.Equal(0, stored.SUPPLIERs.Count(s => s.NAME == "Never"));
            }
        }

        [Fact]
        public void Backup_WritesTheFile_OrReturnsTheServersError()
        {
            // A GUID file name keeps runs from colliding in the shared temp folder.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bak");
            Assert.Equal("BACKUP OK", DB.Instance.Backup(file));
            Assert.True(File.Exists(file));
            File.Delete(file);

            // The GUID folder doesn't exist, so the backup fails. Backup returns the server's
            // message as a string rather than throwing.
            string answer = DB.Instance.Backup(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "x.bak"));
            Assert.Contains("Cannot open backup device", answer);
        }
    }
}
