using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;


namespace MIDANIX
{
    //Extended Classes


    public class MELDAREL_TIMESHEET
    {
        #region Private Members
        private TIMESHEET _dbo = null;
        private MELDAREL_JOB _Job = null;
        private MELDAREL_INVOICE _Invoice = null;
        private MELDAREL_RENUMERATION _Renumeration = null;
        #endregion

        #region Public Properties
        public MELDAREL_JOB Job
        {
            get { return _Job; }
            // Keeps the JOB_ID foreign key in step with the wrapped job.
            set { _Job = value; dbo.JOB_ID = _Job.dbo.JOB_ID; }
        }
        /// <summary>
        /// Public Direct to DBO. WARNING: Avoid Using
        /// </summary>
        public TIMESHEET dbo
        {
            get { return _dbo; }
            set { _dbo = value; } //Cant be readonly - as binding needs this
        }
        #endregion

        /// <summary>
        /// Hook: When Adding a timesheet to Job, use this
        /// </summary>
        public MELDAREL_TIMESHEET(MELDAREL_JOB Job)
        {
            _dbo = new TIMESHEET();
            _dbo.DELETED = 'N'; // Not Deleted
            _dbo.JOB_ID = Job.dbo.JOB_ID;
            _Job = Job;
            // Reading Job.Timesheet loads the job's list on first use, so the add always lands in
            // a list.
            _Job.Timesheet.Add(this); //Would only add if List initialised
            //No App hook
        }

        /// <summary>
        /// Hook: When Adding a timesheet to Job, use this
        /// </summary>
        public MELDAREL_TIMESHEET(TIMESHEET Timesheet, MELDAREL_JOB Job)
        {
            _dbo = Timesheet;
            _dbo.JOB_ID = Job.dbo.JOB_ID;
            _Job = Job;
            _Job.Timesheet.Add(this); //Would only add if List initialised
        }

        /// <summary>
        /// Hook: When Adding a timesheet to renumeration, use this
        /// </summary>
        public MELDAREL_TIMESHEET(TIMESHEET Timesheet, MELDAREL_RENUMERATION Renum)
        {
            _dbo = Timesheet;
            // Throws unless the job is already in ListOfObjects.Jobs.
            _Job = ListOfObjects.Jobs.First(j => j.dbo.JOB_ID == _dbo.JOB_ID);
            // Unsaved renumerations have ID 0, so the foreign key is set only once they exist in
            // the database.
            if (Renum.dbo.RENUMERATION_ID > 0)
                _dbo.RENUMERATION_ID = Renum.dbo.RENUMERATION_ID;
            _Renumeration = Renum;
            _Renumeration.Timesheet.Add(this); //Would only add if List initialised
            //No App hook yet
        }

        /// <summary>
        /// Hook: When Adding a timesheet to an invoice, use this
        /// </summary>
        public MELDAREL_TIMESHEET(TIMESHEET Timesheet, MELDAREL_INVOICE Invoice)
            : base()
        {
            _dbo = Timesheet;
            _Job = ListOfObjects.Jobs.First(j => j.dbo.JOB_ID == _dbo.JOB_ID);
            // An unsaved invoice has INVOICE_ID 0; the ID is copied later by
            // MELDAREL_INVOICE.UpdateTimesheetData after Insert.
            if (Invoice.dbo.INVOICE_ID > 0)
                _dbo.INVOICE_ID = Invoice.dbo.INVOICE_ID;
            _Invoice = Invoice;
            // Reading Invoice.Timesheet may itself lazy-load from the database and construct
            // timesheets through this constructor.
            _Invoice.Timesheet.Add(this); //Would only add if List initialised
            //No app hook yet
        }

        /// <summary>
        /// Gets the Invoice that contains this Timesheet
        /// </summary>
        public MELDAREL_INVOICE Invoice
        {
            get { return _Invoice; }
            set 
            { 
                _Invoice = value; 
                if (Invoice.dbo.INVOICE_ID > 0)
                    dbo.INVOICE_ID = _Invoice.dbo.INVOICE_ID; 
            }
        }

        /// <summary>
        /// Gets the Renumeration that contains this Timesheet
        /// </summary>
        public MELDAREL_RENUMERATION Renumeration
        {
            get { return _Renumeration; }
            set
            {
                _Renumeration = value;
                if (Renumeration.dbo.RENUMERATION_ID > 0)
                    dbo.RENUMERATION_ID = _Renumeration.dbo.RENUMERATION_ID; 
            }
        }

        /// <summary>
        /// Loads a TIMESHEET from the DB
        /// </summary>
        public void Load(long ID)
        {
            _dbo = DB.Instance.x.TIMESHEETs.FirstOrDefault(e => e.TIMESHEET_ID == ID);
        }

        public void Load(TIMESHEET Timesheet)
        {
            _dbo = Timesheet;
        }

        /// <summary>
        /// Inserts Timesheet into DB
        /// </summary>
        public void Insert()
        {
            DB.Instance.x.TIMESHEETs.InsertOnSubmit(_dbo);
            DB.Instance.x.SubmitChanges(ConflictMode.FailOnFirstConflict);
        }

        /// <summary>
        /// Updates Timesheet DB
        /// </summary>
        public void Update()
        {
            DB.Instance.x.SubmitChanges(ConflictMode.FailOnFirstConflict);
        }

        /// <summary>
        /// Updates Timesheet DB
        /// </summary>
        public void UpdateInsert()
        {
            // An ID of 0 means the row has never been saved.
            if (_dbo.TIMESHEET_ID == 0)
                Insert();
            else
                Update();
        }

        /// <summary>
        /// Set deleted = 'Y'
        /// </summary>
        public void Delete()
        {
            // A soft delete: the row stays in the database and is only dropped from the in-memory
            // lists.
            _dbo.DELETED = 'Y';
            DB.Instance.x.SubmitChanges(ConflictMode.FailOnFirstConflict);

            //Update our Lists
            _Job.Timesheet.Remove(this);
            if (_Invoice != null)
                _Invoice.Timesheet.Remove(this);
            if (_Renumeration != null)
                _Renumeration.Timesheet.Remove(this);
        }
    }

}
