using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.ComponentModel;
using System.Data.Linq;

namespace MIDANIX
{
    //Extended Classes

    public class MELDAREL_INVOICE
    {
        private INVOICE _dbo = null;
        private MELDAREL_CUSTOMER _Customer = null;

        /// <summary>
        /// Public Direct to DBO. WARNING: Avoid Using
        /// </summary>
        public INVOICE dbo
        {
            get { return _dbo; }
            set { _dbo = value; } //Cant be readonly - as binding needs this
        }

        /// <summary>
        /// List of timesheets assigned to this invoice
        /// </summary>
        private List<MELDAREL_TIMESHEET> _Timesheet = null;
        private List<MELDAREL_JOB> _Jobs = null;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public MELDAREL_INVOICE()
        {
            _dbo = new INVOICE() { ISSUED = 'N' };
        }


        /// <summary>
        /// Default Constructor
        /// </summary>
        public MELDAREL_INVOICE(INVOICE Invoice)
            : base()
        {
            _dbo = Invoice;

            // A customer deleted since is no longer listed, so its own row is wrapped instead.
            _Customer = ListOfObjects.Customers.FirstOrDefault(c => c.dbo.CUSTOMER_ID == _dbo.CUSTOMER_ID) ?? new MELDAREL_CUSTOMER(_dbo.CUSTOMER);
        }

        /// <summary>
        /// Gets the Customer for this Invoice, Onyly way to set the Customer_id
        /// </summary>
        public MELDAREL_CUSTOMER Customer
        {
            get { return _Customer; }
            set { _Customer = value; _dbo.CUSTOMER_ID = _Customer.dbo.CUSTOMER_ID; }
        }

        /// <summary>
        /// Lazy Load timesheet from DB
        /// </summary>
        public List<MELDAREL_TIMESHEET> Timesheet
        {
            get
            {
                //Lazy Loader lists are initialised to null
                if (_Timesheet == null)
                {
                    _Timesheet = new List<MELDAREL_TIMESHEET>();
                    // Each MELDAREL_TIMESHEET constructor adds itself to this invoice's Timesheet, so
                    // the loop needs no Add; _Timesheet must be non-null before the loop or the
                    // getter would recurse.
                    foreach (var dboTimesheet in CompiledQueries.Invoice_Timesheets(DB.Instance.x, _dbo.INVOICE_ID))
                    {
                        new MELDAREL_TIMESHEET(dboTimesheet, this);
                    }
                }
                return _Timesheet;
            }
        }

        /// <summary>
        /// Gets Timesheet Total of Std_Hrs
        /// </summary>
        public float Timesheet_StdHours
        {
            get
            {
                // Getting this list triggers the lazy load, so the first call may query the
                // database.
                return Timesheet.Sum(t => t.dbo.STD_HOURS);
            }
        }

        /// <summary>
        /// Gets Timesheet Total of OT1_Hrs
        /// </summary>
        public float Timesheet_OT1Hours
        {
            get
            {
                return Timesheet.Sum(t => t.dbo.OT1_HRS);
            }
        }

        /// <summary>
        /// Gets Timesheet Total of OT2_Hrs
        /// </summary>
        public float Timesheet_OT2Hours
        {
            get
            {
                return Timesheet.Sum(t => t.dbo.OT2_HRS);
            }
        }

        /// <summary>
        /// Gets the unique assigned to this invoice, from the attached Timesheet
        /// </summary>
        public List<MELDAREL_JOB> Jobs
        {
            get
            {
                var UniqueJobs = new List<MELDAREL_JOB>();
                // AsParallel does not change the order of this foreach, which still runs one item
                // at a time, so the unguarded Exists and Add are not raced here.
                foreach (var Ts in Timesheet.AsParallel())
                {
                    // Jobs are de-duplicated by JOB_ID rather than by reference, since several
                    // timesheets may point at separate MELDAREL_JOB objects for the same card.
                    if (!UniqueJobs.Exists(j => j.dbo.JOB_ID == Ts.Job.dbo.JOB_ID))
                        UniqueJobs.Add(Ts.Job);
                }

                // Rebuilt on every get, so the list always reflects the current timesheets,
                // ordered by job date.
                _Jobs = new List<MELDAREL_JOB>();//Clear out and start again
                _Jobs.AddRange(UniqueJobs.OrderBy(j => j.dbo.DATE));
                return _Jobs;
            }
        }

        /// <summary>
        /// Splits an alphanumeric invoice number into its prefix and numeric part
        /// </summary>
        public void SetInvoiceNumber(string AlphaNumericInvoiceNumber)
        {
            // LenAlph ends as the index of the last non-digit; the prefix is everything up to and
            // including it. Example: "INV0042" gives prefix "INV" and number 42, "A12B" gives
            // prefix "A12B" and no number.
            int LenAlph = AlphaNumericInvoiceNumber.Length;
            bool NumberStartFound = false;
            int LenNum = AlphaNumericInvoiceNumber.Length;

            // Scans from the right, so only the trailing run of digits counts as the number.
            for (int i = AlphaNumericInvoiceNumber.Length - 1; i >= 0; i--)
            {
                if (AlphaNumericInvoiceNumber[i] < '0' || AlphaNumericInvoiceNumber[i] > '9')
                {
                    LenAlph = i; //Ok, this position wasnt a number
                    NumberStartFound = true; //Stop searching for characters
                    break;
                }
            }

            if (NumberStartFound)
            {
                _dbo.INVOICE_NUMBER_PREFIX = AlphaNumericInvoiceNumber.Substring(0, LenAlph + 1); //Grab the first N characters, first index is 0
                // False when the string ends in a non-digit, leaving INVOICE_NUMBER null.
                if (LenAlph + 1 < LenNum) //See if there are any numeric chars left
                    _dbo.INVOICE_NUMBER = Functions.fStringToInt64(AlphaNumericInvoiceNumber.Substring(LenAlph + 1, LenNum - LenAlph-1));
                else
                    _dbo.INVOICE_NUMBER = null;
            }
            else //Just a number
            {
                // No non-digit found, including the empty string, so the whole string is parsed as
                // the number.
                _dbo.INVOICE_NUMBER_PREFIX = "";
                _dbo.INVOICE_NUMBER = Functions.fStringToInt64(AlphaNumericInvoiceNumber);
            }
        }

        public string GetInvoiceNumber()
        {
            // A null number adds nothing, so "INV" with no number reads back as "INV".
            return _dbo.INVOICE_NUMBER_PREFIX + (_dbo.INVOICE_NUMBER == null ? "": _dbo.INVOICE_NUMBER.ToString());
        }

        /// <summary>
        /// Gets the next invoice number, following the last one used
        /// </summary>
        public string GetNewInvoiceNumber()
        {
            // Only the last invoice's prefix is carried over; with no invoices yet the first
            // number is "1" with no prefix.
            INVOICE LastInvoice = CompiledQueries.LastInvoiceNumberUsed(DB.Instance.x);
            if (LastInvoice != null)
                return LastInvoice.INVOICE_NUMBER_PREFIX + (LastInvoice.INVOICE_NUMBER.Value + 1).ToString();
            else
                return "1";
        }

        /// <summary>
        /// Replaces the timesheet list with this invoice's existing work plus the customer's
        /// unbilled timesheets in the period; nothing is saved until Insert or Update.
        /// </summary>
        public void AttachAllNewWork(MELDAREL_INVOICEPERIOD Period)
        {
            //Need to ensure work isnt already attached
            _Timesheet = new List<MELDAREL_TIMESHEET>();
            // Re-reading attached work first keeps it on the invoice when new work is added again
            // for the same period.
            foreach (TIMESHEET dbo in CompiledQueries.Invoice_Timesheets(DB.Instance.x, this._dbo.INVOICE_ID))
            {
                new MELDAREL_TIMESHEET(dbo, this);//Re-Attach all this Invoice's work
            }
            //NOw attach new work for the period
            foreach (TIMESHEET dbo in CompiledQueries.CustomerJobTimesheets_NotOnInvoice(DB.Instance.x, this._dbo.CUSTOMER_ID, Period.StartDate, Period.EndDate))
            {
                new MELDAREL_TIMESHEET(dbo, this);
            }
        }

        /// <summary>
        /// Gets a MELDAREL_INVOICE_STATS which contains a collection of MELDAREL_INVOICE_STATS_LINE objects
        /// </summary>
        public MELDAREL_INVOICE_STATS Statistics
        {
            get
            {
                MELDAREL_INVOICE_STATS R = new MELDAREL_INVOICE_STATS()
                {
                    PositionLines = Timesheet
                        .GroupBy(t => t.Job.Supplier.dbo.POSITION)
                        .Select(g => new MELDAREL_INVOICE_STATS_LINE
                        {
                            Description = g.First().Job.Supplier.dbo.POSITION,
                            StdHours = g.Sum(c => c.dbo.STD_HOURS),
                            OT1Hours = g.Sum(c => c.dbo.OT1_HRS),
                            OT2Hours = g.Sum(c => c.dbo.OT2_HRS)
                        }).ToList(),
                    NameLines = Timesheet
                        .GroupBy(t => t.Job.Supplier.FullName)
                        .Select(g => new MELDAREL_INVOICE_STATS_LINE
                        {
                            Description = g.First().Job.Supplier.FullName,
                            StdHours = g.Sum(c => c.dbo.STD_HOURS),
                            OT1Hours = g.Sum(c => c.dbo.OT1_HRS),
                            OT2Hours = g.Sum(c => c.dbo.OT2_HRS)
                        }).ToList(),
                    PlantNoLines = Timesheet
                        .GroupBy(t => t.Job.dbo.PLANT_NO)
                        .Select(g => new MELDAREL_INVOICE_STATS_LINE
                        {
                            Description = g.First().Job.dbo.PLANT_NO,
                            StdHours = g.Sum(c => c.dbo.STD_HOURS),
                            OT1Hours = g.Sum(c => c.dbo.OT1_HRS),
                            OT2Hours = g.Sum(c => c.dbo.OT2_HRS)
                        }).ToList()
                };
                return R;
            }
        }

        public void Load(long ID)
        {
            _dbo = DB.Instance.x.INVOICEs.FirstOrDefault(i => i.INVOICE_ID == ID);
        }

        public void Load(INVOICE Invoice)
        {
            _dbo = Invoice;
        }

        /// <summary>
        /// To String
        /// </summary>
        /// <returns>String representation of Invoice</returns>
        public override string ToString()
        {
            // Unlike GetInvoiceNumber, a missing number shows as "1".
            return _dbo.INVOICE_NUMBER_PREFIX + (_dbo.INVOICE_NUMBER.HasValue? _dbo.INVOICE_NUMBER.ToString(): "1");
        }

        /// <summary>
        /// Issue this invoice
        /// </summary>
        /// <returns></returns>
        public bool Issue()
        {
            // Saved before the spreadsheet is written, so a failure in ExcelInvoice.Create leaves
            // the invoice marked issued.
            _dbo.ISSUED = 'Y';
            Update();

            var Excel = new ExcelInvoice();
            Excel.Create(this);

            return true;
        }

        /// <summary>
        /// Shorthand for updating timesheet, JOB Invoice_ID
        /// </summary>
        private void UpdateTimesheetData()
        {
            // Every attached job is marked invoiced, including jobs that still have timesheets
            // left off this invoice.
            foreach (MELDAREL_TIMESHEET T in Timesheet)
            {                
                // Sets INVOICE_ID only once the invoice has a database ID, so Insert must submit
                // the invoice before this runs.
                T.Invoice = this;
                T.Job.dbo.INVOICED = 'Y';
            }
            DB.Instance.x.SubmitChanges(ConflictMode.FailOnFirstConflict);
        }

        /// <summary>
        /// Inserts the Invoice into DB
        /// </summary>
        public void Insert()
        {
            // Read before the row is stored, so the list's first load cannot hold it already.
            List<MELDAREL_INVOICE> Invoices = ListOfObjects.Invoices;
            DB.Instance.x.INVOICEs.InsertOnSubmit(dbo);
            // This first submit makes the database assign INVOICE_ID, which UpdateTimesheetData
            // then copies onto each timesheet.
            DB.Instance.x.SubmitChanges(ConflictMode.FailOnFirstConflict);
            Invoices.Add(this);
            //Update our timesheets invoice ID
            UpdateTimesheetData();
        }

        /// <summary>
        /// Updates the Invoice and its timesheets in DB
        /// </summary>
        public void Update()
        {
            //Update our timesheets invoice ID
            UpdateTimesheetData();
            // UpdateTimesheetData has already submitted, so this second submit only commits
            // changes made after it.
            DB.Instance.x.SubmitChanges(ConflictMode.FailOnFirstConflict);
        }
    }
}
