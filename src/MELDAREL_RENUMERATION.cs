/*
 * Wraps a RENUMERATION row with its supplier and timesheets and works out the pay figures for the
 * period the row covers. Timesheets are loaded lazily from the database, or gathered for a period
 * by AttachAllNewWork. Calculate sums their hours, prices them with the supplier's package in
 * force on TO_DATE, runs the salary through ART65Table and writes the gross and two deductions
 * back into the row. InsertUpdate then stores the row, links each timesheet to it and sets each
 * timesheet's job RENUMERATED to 'Y'.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MIDANIX
{
    /// <summary>
    /// Holds the breakdown of one calculation; all figures stay 0 when no package applies.
    /// </summary>
    public class MELDAREL_RENUM_RECORD
    {
        #region public member variables

        public MELDAREL_SUPPLIERPACKAGE Package;
        public double NORMAL_HOURS;
        public double NORMAL_HOURS_VALUE;
        public double OT1_HOURS;
        public double OT1_HOURS_VALUE;
        public double OT2_HOURS;
        public double OT2_HOURS_VALUE;
        public double FIXED_VALUE;
        public double SALARY;
        public double LIMIT_ON_GROSS;
        public double SALARY_AFTER_LIMIT;
        public double APPLICABLE_COEFICIENT;
        public double APPLICABLE_COEFICIENT_VALUE;
        public double DEPENDANT_VALUE;
        public double IRPS_DEDUCTION;
        public double INSS_DEDUCTION;
        public double TOTAL_DEDUCTION;
        public double NETT_SALARY;

        #endregion
    }

    public class MELDAREL_RENUMERATION
    {
        private RENUMERATION _dbo;

        public RENUMERATION dbo
        {
            get { return _dbo; }
            set { _dbo = value; }
        }

        private MELDAREL_SUPPLIER _Supplier;

        private List<MELDAREL_TIMESHEET> _Timesheet = null;

        #region constructors

        /// <summary>
        /// Starts a new, unsaved row marked PROCESSED 'N'. No supplier is set, so Supplier must be
        /// assigned before Calculate.
        /// </summary>
        public MELDAREL_RENUMERATION()
        {
            _dbo = new RENUMERATION();
            _dbo.PROCESSED = 'N';
        }

        public MELDAREL_RENUMERATION(RENUMERATION Renum)
        {
            _dbo = Renum;
            // A supplier deleted since is no longer listed, so its own row is wrapped instead.
            _Supplier = ListOfObjects.Suppiers.FirstOrDefault(c => c.dbo.SUPPLIER_ID == _dbo.SUPPLIER_ID) ?? new MELDAREL_SUPPLIER(_dbo.SUPPLIER);
        }
        #endregion

        public MELDAREL_SUPPLIER Supplier
        {
            get
            {
                return _Supplier;
            }
            set
            {
                // Also copies the supplier's id into the row so the stored row points at it; a
                // null value throws here.
                _Supplier = value;
                _dbo.SUPPLIER_ID = _Supplier.dbo.SUPPLIER_ID;
            }
        }

        /// <summary>
        /// Lazily loaded; the MELDAREL_TIMESHEET constructor is relied on to add itself to this list,
        /// since the loop never adds it.
        /// </summary>
        public List<MELDAREL_TIMESHEET> Timesheet
        {
            get
            {
                if (_Timesheet == null)
                {
                    _Timesheet = new List<MELDAREL_TIMESHEET>();
                    foreach (TIMESHEET t in CompiledQueries.Renumeration_Timesheets(DB.Instance.x, _dbo.RENUMERATION_ID))
                    {
                        new MELDAREL_TIMESHEET(t, this);
                    }
                }
                return _Timesheet;
            }
        }

        public void DisposeTimesheet()
        {
            // Only drops the cached list; the next read of Timesheet queries the database again.
            _Timesheet = null;
        }

        /// <summary>
        /// Replaces the list with the timesheets already linked to this row plus those returned by
        /// SupplierJobTimesheets_NotRenumerated for the period's StartDate and EndDate, so
        /// Calculate then covers both.
        /// </summary>
        public void AttachAllNewWork(MELDAREL_INVOICEPERIOD Period)
        {
            _Timesheet = new List<MELDAREL_TIMESHEET>();
            foreach (TIMESHEET t in CompiledQueries.Renumeration_Timesheets(DB.Instance.x, _dbo.RENUMERATION_ID))
            {
                new MELDAREL_TIMESHEET(t, this);
            }
            foreach (TIMESHEET t in CompiledQueries.SupplierJobTimesheets_NotRenumerated(DB.Instance.x, dbo.SUPPLIER_ID, Period.StartDate, Period.EndDate))
            {
                new MELDAREL_TIMESHEET(t, this);
            }
        }

        public MELDAREL_RENUM_RECORD Calculate()
        {
            MELDAREL_RENUM_RECORD _Res = new MELDAREL_RENUM_RECORD();
            // The package is chosen by the period's end date. When there is none, the empty record
            // is returned and the row is left unchanged.
            _Res.Package = _Supplier.ApplicableSupplierPackage(dbo.TO_DATE);
            if (_Res.Package != null)
            {
                // Reading Timesheet here loads the list if needed. The sums below read _Timesheet
                // directly and rely on this line running first.
                _Res.NORMAL_HOURS = Timesheet.Sum(t => t.dbo.STD_HOURS);
                _Res.NORMAL_HOURS_VALUE = _Res.NORMAL_HOURS * _Res.Package.dbo.HOURLY_RATE;
                _Res.OT1_HOURS = _Timesheet.Sum(t => t.dbo.OT1_HRS);
                _Res.OT1_HOURS_VALUE = _Res.OT1_HOURS * _Res.Package.dbo.OT1_FACTOR * _Res.Package.dbo.HOURLY_RATE;
                _Res.OT2_HOURS = _Timesheet.Sum(t => t.dbo.OT2_HRS);
                _Res.OT2_HOURS_VALUE = _Res.OT2_HOURS * _Res.Package.dbo.OT2_FACTOR * _Res.Package.dbo.HOURLY_RATE;
                // WA_RATE is added as a flat amount. Example: 160 normal hours at rate 150 is
                // 24000; with no overtime and WA_RATE 1000 the salary is 25000.
                _Res.SALARY = _Res.NORMAL_HOURS_VALUE + _Res.OT1_HOURS_VALUE + _Res.OT2_HOURS_VALUE + _Res.Package.dbo.WA_RATE;
                _Res.LIMIT_ON_GROSS = ART65Table.Instance.GetLimitOnGross(_Res.SALARY);
                // Only the part above the band's lower bound is multiplied by the coefficient.
                // Example: 25000 − 22250 = 2750, and 2750 × 0.15 is 412.5.
                _Res.SALARY_AFTER_LIMIT = _Res.SALARY - _Res.LIMIT_ON_GROSS;
                _Res.APPLICABLE_COEFICIENT = ART65Table.Instance.GetCoeficient(_Res.SALARY);
                _Res.APPLICABLE_COEFICIENT_VALUE = _Res.SALARY_AFTER_LIMIT * _Res.APPLICABLE_COEFICIENT;
                _Res.DEPENDANT_VALUE = ART65Table.Instance.GetDepandantVal(_Res.SALARY, _Res.Package.dbo.NUMBER_OF_DEPENDANTS);
                // The dependant amount is added to the coefficient value; with 2 dependants the
                // example gives 412.5 + 125 = 537.5.
                _Res.IRPS_DEDUCTION = _Res.APPLICABLE_COEFICIENT_VALUE + _Res.DEPENDANT_VALUE;
                // INSS is the package's rate of the salary.
                _Res.INSS_DEDUCTION = _Res.SALARY * _Res.Package.dbo.INSS_RATE;
                _Res.TOTAL_DEDUCTION = _Res.IRPS_DEDUCTION + _Res.INSS_DEDUCTION;
                _Res.NETT_SALARY = _Res.SALARY - _Res.TOTAL_DEDUCTION;
                // Only the gross and the two deductions are stored on the row, as decimals; the
                // net salary exists only in the returned record.
                _dbo.GROSS_SALARY = (decimal)_Res.SALARY;
                _dbo.INSS_DEDUCTION = (decimal)_Res.INSS_DEDUCTION;
                _dbo.IRPS_DEDUCTION = (decimal)_Res.IRPS_DEDUCTION;
            }
            return (_Res);
         }

        public void Load(Int64 ID)
        {
            _dbo = DB.Instance.x.RENUMERATIONs.FirstOrDefault(i => i.RENUMERATION_ID == ID);
        }

        public void Load(RENUMERATION  Renumeration)
        {
            _dbo = Renumeration;
        }


        public override string ToString()
        {
            return _dbo.SUPPLIER.NAME+" ("+_dbo.FROM_DATE.ToShortDateString()+"->"+_dbo.TO_DATE.ToShortDateString()+")";
        }


        private void UpdateTimeSheetLines()
        {
            // Goes through the Timesheet property, so a list never loaded is read from the
            // database first.
            foreach (MELDAREL_TIMESHEET t in Timesheet )
            {
                // Each timesheet is tied to this row and its job flagged 'Y'. One SubmitChanges
                // then writes all of them and stops at the first conflict with
                // ChangeConflictException.
                t.Renumeration = this;
                t.Job.dbo.RENUMERATED = 'Y';
            }
            DB.Instance.x.SubmitChanges(System.Data.Linq.ConflictMode.FailOnFirstConflict);
        }

        public void Insert()
        {
            // Read before the row is stored, so the list's first load cannot hold it already.
            List<MELDAREL_RENUMERATION> Renumerations = ListOfObjects.Renumerations;
            DB.Instance.x.RENUMERATIONs.InsertOnSubmit(dbo);
            DB.Instance.x.SubmitChanges(System.Data.Linq.ConflictMode.FailOnFirstConflict);
            // Linking runs only after the row has been submitted, so the row exists in the
            // database before any timesheet points at it.
            UpdateTimeSheetLines();
            Renumerations.Add(this);
        }

        public void Update()
        {
            UpdateTimeSheetLines();
            DB.Instance.x.SubmitChanges(System.Data.Linq.ConflictMode.FailOnFirstConflict);
        }

        public void InsertUpdate()
        {
            // An id of 0 means the row has never been stored.
            if (_dbo.RENUMERATION_ID == 0)
                Insert();
            else
                Update();
        }
    }
    
    
}
