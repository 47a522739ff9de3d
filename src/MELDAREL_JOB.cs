using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;

namespace MIDANIX
{
    //Extended Classes
    public class MELDAREL_JOB
    {
        private JOBCARD _dbo = null;
        private MELDAREL_SUPPLIER _Supplier = null;
        private MELDAREL_CUSTOMER _Customer = null;

        /// <summary>
        /// Public Direct to DBO. WARNING: Avoid Using
        /// </summary>
        public JOBCARD dbo
        {
            get { return _dbo; }
            set { _dbo = value; } //Cant be readonly - as binding needs this
        }

        /// <summary>
        /// List of timesheet assigned to this job
        /// </summary>
        private List<MELDAREL_TIMESHEET> _Timesheet = null;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public MELDAREL_JOB()
        {
            _dbo = new JOBCARD();
            _dbo.DELETED = 'N';
            _dbo.INVOICED = 'N';
            _dbo.RENUMERATED = 'N';
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public MELDAREL_JOB(JOBCARD Jobcard)
            : base()
        {
            _dbo = Jobcard;
            // A supplier or customer deleted since is no longer listed, so its own row is wrapped
            // instead.
            Supplier = ListOfObjects.Suppiers.FirstOrDefault(s => s.dbo.SUPPLIER_ID == _dbo.SUPPLIER_ID) ?? new MELDAREL_SUPPLIER(_dbo.SUPPLIER);
            Customer = ListOfObjects.Customers.FirstOrDefault(c => c.dbo.CUSTOMER_ID == _dbo.CUSTOMER_ID) ?? new MELDAREL_CUSTOMER(_dbo.CUSTOMER);
            _dbo.DELETED = 'N';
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
                    foreach (TIMESHEET dbo in DB.Instance.x.TIMESHEETs.Where(t => t.JOB_ID == _dbo.JOB_ID && t.DELETED == (int)EMGlobal.DeleteLevel.Normal))
                    {
                        // The constructor adds itself to _Timesheet, so the result needs no Add.
                        new MELDAREL_TIMESHEET(dbo, this);
                    }
                }
                return _Timesheet;
            }
        }

        /// <summary>
        /// Gets the Supplier this Job uses
        /// </summary>
        public MELDAREL_SUPPLIER Supplier
        {
            get { return _Supplier; }
            set { _Supplier = value; dbo.SUPPLIER_ID = _Supplier.dbo.SUPPLIER_ID; }
        }

        /// <summary>
        /// Gets the Customer of this Job
        /// </summary>
        public MELDAREL_CUSTOMER Customer
        {
            get { return _Customer; }
            set { _Customer = value; _dbo.CUSTOMER_ID = _Customer.dbo.CUSTOMER_ID; }
        }

        /// <summary>
        /// Gets Timesheet Total of Std_Hrs
        /// </summary>
        public float Timesheet_StdHours
        {
            get
            {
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
        /// Loads a job card from the DB
        /// </summary>
        public void Load(long ID)
        {
            _dbo = DB.Instance.x.JOBCARDs.FirstOrDefault(e => e.JOB_ID == ID);
        }

        public void Load(JOBCARD Jobcard)
        {
            _dbo = Jobcard;
        }

        /// <summary>
        /// Inserts the Job and its timesheets into DB
        /// </summary>
        public void Insert()
        {
            // Read before the row is stored, so the list's first load cannot hold it already.
            List<MELDAREL_JOB> Jobs = ListOfObjects.Jobs;
            DB.Instance.x.JOBCARDs.InsertOnSubmit(dbo);
            // The job is submitted first so JOB_ID is assigned before each timesheet's JOB_ID is
            // set through the Job setter.
            DB.Instance.x.SubmitChanges(ConflictMode.FailOnFirstConflict);
            //Time Sheet
            foreach (MELDAREL_TIMESHEET T in Timesheet)
            {
                T.Job = this;
                T.Insert();            
            }
            Jobs.Add(this);
        }

        /// <summary>
        /// Updates our Job DB Row and its timesheets
        /// </summary>
        public void Update()
        {           
            DB.Instance.x.SubmitChanges(ConflictMode.FailOnFirstConflict);
            foreach (MELDAREL_TIMESHEET T in Timesheet)
                T.UpdateInsert();
        }

        /// <summary>
        /// Set deleted = 'Y'
        /// </summary>
        public void Delete()
        {
            _dbo.DELETED = 'Y';
            DB.Instance.x.SubmitChanges(ConflictMode.FailOnFirstConflict);
            ListOfObjects.Jobs.Remove(this);
        }
    }
}
