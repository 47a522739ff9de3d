/*
 * Runs one month through the library, over a period from the first to the last day of the current
 * month. It writes a customer row through the data context and finds it again as its wrapper, then
 * adds a supplier with a pay package, and a job card with two time sheets. It then builds the
 * customer's invoice and the supplier's remuneration over that period, an Excel remuneration sheet
 * and a database backup. The customer and supplier are saved before anything built on them, and
 * the job card is saved before the invoice and remuneration.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MIDANIX.Example
{
    /// <summary>
    /// A short run through the library: a customer, a supplier with a package, a job card, the
    /// customer's invoice and the supplier's remuneration for this month, then a backup into the
    /// data folder named by the first argument.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            DateTime month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            // The first of next month less one day is the last day of this month, whether it has
            // 28, 29, 30 or 31 days.
            var period = new MELDAREL_INVOICEPERIOD { StartDate = month, EndDate = month.AddMonths(1).AddDays(-1) };

            // 1. A customer, added through the data context, and a supplier with a package
            var row = new CUSTOMER { CUSTOMER_NAME = "Harbour Works", INVOICE_DAY_OF_MONTH = 25, DELETED = 'N' };
            DB.Instance.x.CUSTOMERs.InsertOnSubmit(row);
            DB.Instance.x.SubmitChanges();
            // Runs after SubmitChanges and matches on the row's CUSTOMER_ID; First throws
            // InvalidOperationException when no wrapper matches.
            MELDAREL_CUSTOMER customer = ListOfObjects.Customers.First(c => c.dbo.CUSTOMER_ID == row.CUSTOMER_ID);
            Console.WriteLine("Customer " + row.CUSTOMER_ID + ": " + row.CUSTOMER_NAME);

            var supplier = new MELDAREL_SUPPLIER();
            supplier.dbo.NAME = "Joao";
            supplier.dbo.SURNAME = "Mabunda";
            supplier.dbo.POSITION = "Welder";
            supplier.Insert();
            var package = new MELDAREL_SUPPLIERPACKAGE(supplier);
            package.dbo.FROM_TIME = month;
            package.dbo.HOURLY_RATE = 1000;
            package.dbo.OT1_FACTOR = 1.5f;
            package.dbo.OT2_FACTOR = 2;
            package.dbo.WA_RATE = 1500;
            package.dbo.NUMBER_OF_DEPENDANTS = 1;
            package.dbo.INSS_RATE = 0.03f;
            package.dbo.PAYMENT_DAY_OF_MONTH = 25;
            package.dbo.PAYMENT_CALC_DAY_OF_MONTH = 20;
            package.Insert();
            Console.WriteLine("Supplier " + supplier.dbo.SUPPLIER_ID + ": " + supplier.FullName + ", " + package.dbo.HOURLY_RATE + " an hour from " + month.ToShortDateString());

            // 2. A job card with two time sheets
            var job = new MELDAREL_JOB { Supplier = supplier, Customer = customer };
            // One more than the count of all JOBCARD rows at this point: with 4 stored cards the
            // new one gets 5.
            job.dbo.JOB_NUMBER = DB.Instance.x.JOBCARDs.Count() + 1;
            job.dbo.DATE = month.AddDays(2);
            job.dbo.SITE = "Quay 3";
            job.dbo.PLANT_NO = "CR-12";
            job.dbo.INOPERABLE = 'N';
            job.dbo.JOB_COMPLETED = 'Y';
            var first = new MELDAREL_TIMESHEET(job);
            first.dbo.DATE = job.dbo.DATE;
            first.dbo.STD_HOURS = 8;
            first.dbo.OT1_HRS = 2;
            var second = new MELDAREL_TIMESHEET(job);
            // Days 3 and 4 of the month, both inside the period that the invoice and remuneration
            // use.
            second.dbo.DATE = job.dbo.DATE.AddDays(1);
            second.dbo.STD_HOURS = 8;
            second.dbo.OT2_HRS = 1.5f;
            job.Insert();
            // The sheets above hold 8 + 8 normal hours, 2 at the first overtime rate and 1.5 at
            // the second.
            Console.WriteLine("Job card " + job.dbo.JOB_NUMBER + ": " + job.Timesheet.Count + " time sheets, " + job.Timesheet_StdHours + " normal hours, "
                + job.Timesheet_OT1Hours + " + " + job.Timesheet_OT2Hours + " overtime hours");

            // 3. The customer's invoice for the month, saved and issued
            var invoice = new MELDAREL_INVOICE { Customer = customer };
            invoice.dbo.INVOICE_DATE = period.EndDate;
            invoice.dbo.INVOICE_PERIOD_START = period.StartDate;
            invoice.dbo.INVOICE_PERIOD_END = period.EndDate;
            // The number is generated and set before Insert saves the invoice, and Issue follows
            // the insert.
            invoice.SetInvoiceNumber(invoice.GetNewInvoiceNumber());
            invoice.AttachAllNewWork(period);
            invoice.Insert();
            Console.WriteLine("Invoice " + invoice.GetInvoiceNumber() + ": " + invoice.Timesheet.Count + " time sheets, " + invoice.Timesheet_StdHours + " normal hours");
            invoice.Issue();

            // 4. The supplier's remuneration for the month, saved and written
            var renumeration = new MELDAREL_RENUMERATION { Supplier = supplier };
            renumeration.dbo.RENUM_DATE = period.EndDate;
            renumeration.dbo.FROM_DATE = period.StartDate;
            renumeration.dbo.TO_DATE = period.EndDate;
            renumeration.AttachAllNewWork(period);
            // Calculate runs before InsertUpdate, and its record gives the four printed figures;
            // N2 shows each with two decimals and the current culture's group separators.
            MELDAREL_RENUM_RECORD pay = renumeration.Calculate();
            renumeration.InsertUpdate();
            Console.WriteLine("Remuneration of " + supplier.FullName + ": gross " + pay.SALARY.ToString("N2") + ", IRPS " + pay.IRPS_DEDUCTION.ToString("N2")
                + ", INSS " + pay.INSS_DEDUCTION.ToString("N2") + ", nett " + pay.NETT_SALARY.ToString("N2"));
            new ExcelRenumeration().Create(new List<MELDAREL_RENUMERATION> { renumeration });

            // 5. A backup of the database
            string file = Path.Combine(Path.GetFullPath(args[0]), "MIDANIX-" + DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".bak");
            // args[0] must name the folder; the file name carries the time only to the second, so
            // two runs within one second give the same file.
            Console.WriteLine("Backup to " + file + ": " + DB.Instance.Backup(file));
        }
    }
}
