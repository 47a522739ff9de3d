/*
 * Holds LINQ to SQL queries that are compiled once, in the static constructor, and exposed as
 * delegates. Each delegate takes the caller's DataClasses1DataContext plus its parameters, so the
 * query translation is reused while each call runs against the given context. The queries return a
 * supplier's latest job card, the invoice with the highest number, the timesheets tied to a
 * renumeration or an invoice, and the timesheets in a date range that are not yet tied to either.
 */
namespace MIDANIX
{
    using System;
    using System.Data.Linq;
    using System.Linq;

    public static class CompiledQueries
    {
        public static Func<DataClasses1DataContext, long, JOBCARD> Supplier_LastJob;
        public static Func<DataClasses1DataContext, long, IQueryable<TIMESHEET>> Renumeration_Timesheets;
        public static Func<DataClasses1DataContext, long, DateTime, DateTime, IQueryable<TIMESHEET>> SupplierJobTimesheets_NotRenumerated;
        public static Func<DataClasses1DataContext, long, IQueryable<TIMESHEET>> Invoice_Timesheets;
        public static Func<DataClasses1DataContext, long, DateTime, DateTime, IQueryable<TIMESHEET>> CustomerJobTimesheets_NotOnInvoice;
        public static Func<DataClasses1DataContext, INVOICE> LastInvoiceNumberUsed;

        /// <summary>
        /// A static constructor runs before the first access to any of these fields, so every
        /// delegate is assigned before use.
        /// </summary>
        static CompiledQueries()
        {
            // Sorting by JOB_ID in descending order and taking the first row gives the job with
            // the highest id, or null when the supplier has none. Deleted job cards are included.
            Supplier_LastJob = CompiledQuery.Compile<DataClasses1DataContext, long, JOBCARD>(
                (db, Supplier_id) =>
                    (from j in db.JOBCARDs
                     where j.SUPPLIER_ID == Supplier_id
                     orderby j.JOB_ID descending
                     select j).FirstOrDefault());

            // No DELETED filter is applied, so timesheets at any delete level are returned.
            Renumeration_Timesheets = CompiledQuery.Compile<DataClasses1DataContext, long, IQueryable<TIMESHEET>>(
                (db, Renumeration_id) =>
                    from t in db.TIMESHEETs
                    where t.RENUMERATION_ID != null && t.RENUMERATION_ID == Renumeration_id
                    select t);

            // The inner join drops timesheets without a matching job card. The date bounds are
            // inclusive on the job's DATE, so if DATE holds a time, an Enddate at midnight leaves
            // out jobs later that same day.
            SupplierJobTimesheets_NotRenumerated = CompiledQuery.Compile<DataClasses1DataContext, long, DateTime, DateTime, IQueryable<TIMESHEET>>(
                (db, Supplier_id, Startdate, Enddate) =>
                    from t in db.TIMESHEETs
                    join j in db.JOBCARDs on t.JOB_ID equals j.JOB_ID
                    where t.RENUMERATION_ID == null
                        && t.DELETED == (int)EMGlobal.DeleteLevel.Normal && j.DELETED == (int)EMGlobal.DeleteLevel.Normal
                        && j.SUPPLIER_ID == Supplier_id
                        && j.DATE >= Startdate
                        && j.DATE <= Enddate
                    select t);

            Invoice_Timesheets = CompiledQuery.Compile<DataClasses1DataContext, long, IQueryable<TIMESHEET>>(
                (db, Invoice_id) =>
                    from t in db.TIMESHEETs
                    where t.INVOICE_ID != null && t.INVOICE_ID == Invoice_id && t.DELETED == (int)EMGlobal.DeleteLevel.Normal
                    select t);

            // Uses the same join, delete-level and date rules as the supplier query, but filters
            // on customer and on INVOICE_ID.
            CustomerJobTimesheets_NotOnInvoice = CompiledQuery.Compile<DataClasses1DataContext, long, DateTime, DateTime, IQueryable<TIMESHEET>>(
                (db, Customer_id, Startdate, Enddate) =>
                    from t in db.TIMESHEETs
                    join j in db.JOBCARDs on t.JOB_ID equals j.JOB_ID
                    where t.INVOICE_ID == null
                        && t.DELETED == (int)EMGlobal.DeleteLevel.Normal && j.DELETED == (int)EMGlobal.DeleteLevel.Normal
                        && j.CUSTOMER_ID == Customer_id
                        && j.DATE >= Startdate
                        && j.DATE <= Enddate
                    select t);

            // Rows without an INVOICE_NUMBER are skipped, so the first row of the descending sort
            // holds the highest number. The result is null when no invoice has a number.
            LastInvoiceNumberUsed = CompiledQuery.Compile<DataClasses1DataContext, INVOICE>(
                db =>
                    (from n in db.INVOICEs
                     where n.INVOICE_NUMBER.HasValue
                     orderby n.INVOICE_NUMBER descending
                     select n).FirstOrDefault());
        }
    }
}
