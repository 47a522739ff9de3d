/*
 * Seeds the database once for the test classes in the "Database" collection and gives them
 * factories for suppliers, packages, job cards, invoices and renumerations. The fixture stores
 * customers and suppliers before anything reads ListOfObjects, so the lists load with them. Make
 * looks customers up through Database.Customer. Tests read results back through Database.Stored, a
 * context separate from DB.Instance.x.
 */
using System;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MIDANIX.Tests
{
    /// <summary>
    /// xUnit builds one Database for every class marked [Collection("Database")]; with
    /// parallelization off, those classes run one after another on its data.
    /// </summary>
    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<Database> { }

    /// <summary>
    /// The first start on the stand-in's empty data folder. Customers and a few suppliers are
    /// stored before the lists load, as the program finds them at its start.
    /// </summary>
    public class Database
    {
        public Database()
        {
            var x = DB.Instance.x;
            foreach (var name in new[] { "Acme", "Beta", "Gamma", "Gone" })
                x.CUSTOMERs.InsertOnSubmit(new CUSTOMER { CUSTOMER_NAME = name, INVOICE_DAY_OF_MONTH = 25, DELETED = name == "Gone" ? 'Y' : 'N' });
            // Each name splits at its space into NAME and SURNAME, so "Alpha A" gives NAME "Alpha"
            // and SURNAME "A".
            foreach (var name in new[] { "Zulu A", "Alpha B", "Alpha A", "Dead D" })
                x.SUPPLIERs.InsertOnSubmit(new SUPPLIER { NAME = name.Split(' ')[0], SURNAME = name.Split(' ')[1], DELETED = name == "Dead D" ? 'Y' : 'N' });
            x.SubmitChanges();
            // These are the first reads of ListOfObjects and come after SubmitChanges, so the
            // suppliers are found while packages and jobs are still empty.
            Assert.NotEmpty(ListOfObjects.Suppiers);
            Assert.Empty(ListOfObjects.SuppiersPackages);
            Assert.Empty(ListOfObjects.Jobs);
        }

        public static MELDAREL_CUSTOMER Customer(string name)
        {
            // Single throws unless exactly one loaded customer has that name.
            return ListOfObjects.Customers.Single(c => c.dbo.CUSTOMER_NAME == name);
        }

        /// <summary>A context of its own, reading what is stored.</summary>
        public static DataClasses1DataContext Stored()
        {
            // A fresh context holds no cached entities, so its reads show the stored rows; callers
            // dispose it.
            return new DataClasses1DataContext();
        }
    }

    static class Make
    {
        /// <summary>
        /// Incremented before use, so the first job is 1001; being static, it keeps counting across
        /// all test classes in the process.
        /// </summary>
        static long JobNumber = 1000;

        public static MELDAREL_SUPPLIER Supplier(string name, string surname, string position = "Welder")
        {
            var supplier = new MELDAREL_SUPPLIER();
            supplier.dbo.NAME = name;
            supplier.dbo.SURNAME = surname;
            supplier.dbo.POSITION = position;
            supplier.Insert();
            return supplier;
        }

        /// <summary>100 an hour, overtime at 1.5 and 2, 1000 allowance, 2 dependants, INSS 3%.</summary>
        public static MELDAREL_SUPPLIERPACKAGE Package(MELDAREL_SUPPLIER supplier, DateTime from)
        {
            var package = new MELDAREL_SUPPLIERPACKAGE(supplier);
            var p = package.dbo;
            p.FROM_TIME = from; p.HOURLY_RATE = 100; p.OT1_FACTOR = 1.5f; p.OT2_FACTOR = 2; p.WA_RATE = 1000;
            p.NUMBER_OF_DEPENDANTS = 2; p.INSS_RATE = 0.03f; p.PAYMENT_DAY_OF_MONTH = 25; p.PAYMENT_CALC_DAY_OF_MONTH = 20;
            package.Insert();
            return package;
        }

        /// <summary>A job card with one time sheet per {standard, OT1, OT2} triple of hours.</summary>
        public static MELDAREL_JOB Job(MELDAREL_SUPPLIER supplier, string customer, DateTime date, string plant, params float[][] hours)
        {
            // Each hours array is read as standard, OT1 and OT2 hours; fewer than three entries
            // throw IndexOutOfRangeException, and extra ones are ignored.
            var job = new MELDAREL_JOB { Supplier = supplier, Customer = Database.Customer(customer) };
            job.dbo.JOB_NUMBER = ++JobNumber;
            job.dbo.DATE = date;
            job.dbo.PLANT_NO = plant;
            job.dbo.INOPERABLE = 'N';
            job.dbo.JOB_COMPLETED = 'Y';
            foreach (var h in hours)
            {
                var sheet = new MELDAREL_TIMESHEET(job);
                sheet.dbo.DATE = date; sheet.dbo.STD_HOURS = h[0]; sheet.dbo.OT1_HRS = h[1]; sheet.dbo.OT2_HRS = h[2];
            }
            job.Insert();
            return job;
        }

        public static MELDAREL_INVOICEPERIOD Month(int month)
        {
            // Only months 1 to 12 of 2026 are valid; EndDate is the last day of the month, so
            // month 2 ends on day 28.
            var start = new DateTime(2026, month, 1);
            return new MELDAREL_INVOICEPERIOD { StartDate = start, EndDate = start.AddMonths(1).AddDays(-1) };
        }

        public static MELDAREL_INVOICE Invoice(string customer, int month)
        {
            var period = Month(month);
            var invoice = new MELDAREL_INVOICE { Customer = Database.Customer(customer) };
            invoice.dbo.INVOICE_DATE = period.EndDate.AddDays(1);
            invoice.dbo.INVOICE_PERIOD_START = period.StartDate;
            invoice.dbo.INVOICE_PERIOD_END = period.EndDate;
            // Work is attached before the number is taken and before Insert stores the invoice.
            invoice.AttachAllNewWork(period);
            invoice.SetInvoiceNumber(invoice.GetNewInvoiceNumber());
            invoice.Insert();
            return invoice;
        }

        public static MELDAREL_RENUMERATION Renumeration(MELDAREL_SUPPLIER supplier, int month)
        {
            var period = Month(month);
            var renumeration = new MELDAREL_RENUMERATION { Supplier = supplier };
            // Unlike Invoice, nothing is stored here; callers run Calculate and InsertUpdate when
            // they need that.
            renumeration.dbo.RENUM_DATE = period.EndDate;
            renumeration.dbo.FROM_DATE = period.StartDate;
            renumeration.dbo.TO_DATE = period.EndDate;
            renumeration.AttachAllNewWork(period);
            return renumeration;
        }
    }
}
