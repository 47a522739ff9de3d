/*
 * Wraps a SUPPLIER row with its packages and a default customer, both resolved lazily from
 * ListOfObjects and the database. ApplicableSupplierPackage picks the package in force on a date
 * from the cached, start-ordered package list. Insert, Update and Delete submit the row and keep
 * ListOfObjects.Suppiers in step. Delete only flags the row and drops it from that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MIDANIX
{
    public class MELDAREL_SUPPLIER : IBTCEntity
    {
        private SUPPLIER _dbo;

        public SUPPLIER dbo { get { return _dbo; } set { _dbo = value; } }

        private List<MELDAREL_SUPPLIERPACKAGE> _SupplierPackages = null;

        private MELDAREL_CUSTOMER _DefaultCustomer = null;

        public MELDAREL_SUPPLIER()
        {
            _dbo = new SUPPLIER();
            _dbo.DELETED = 'N';
        }
        public MELDAREL_SUPPLIER(SUPPLIER Supplier)
        {
            _dbo = Supplier;
        }

        public override string ToString()
        {
            return dbo.NAME+" "+dbo.SURNAME;
        }

        public string FullName
        {
            get
            {
                return _dbo.NAME + " " + _dbo.SURNAME;
            }
        }

        public List<MELDAREL_SUPPLIERPACKAGE> SupplierPackages
        {
            get
            {
                if(_SupplierPackages == null)
                {
                    _SupplierPackages = new List<MELDAREL_SUPPLIERPACKAGE>();
                    // The list is filtered from the shared package list and sorted by FROM_TIME,
                    // and ApplicableSupplierPackage depends on that order. Once built, it is kept
                    // until it is reassigned.
                    _SupplierPackages.AddRange(ListOfObjects.SuppiersPackages.Where(sp => sp.dbo.SUPPLIER_ID == _dbo.SUPPLIER_ID).OrderBy(sp => sp.dbo.FROM_TIME));
                }
                return _SupplierPackages;
            }
            set
            {
                _SupplierPackages = value;
            }
        }        
        
        /// <summary>
        /// Example: with one package running from day 1 to day 9 and another starting on day 10
        /// with no end, day 9 picks the first and day 12 the second. If two packages cover the
        /// date, the earlier start wins.
        /// </summary>
        public MELDAREL_SUPPLIERPACKAGE ApplicableSupplierPackage(DateTime SelectionDate)
        {
            // A package applies from its FROM_TIME on, so on its first day too. END_TIME is
            // inclusive and null means open-ended. Returns null when none covers the date.
            return SupplierPackages.FirstOrDefault(p => p.dbo.FROM_TIME <= SelectionDate && (!p.dbo.END_TIME.HasValue || p.dbo.END_TIME >= SelectionDate));
        }


        public MELDAREL_CUSTOMER DefaultCustomer
        {
            get
            {
                if(_DefaultCustomer == null)
                {
                    // When no job is found, or its customer is not in ListOfObjects.Customers, the
                    // field stays null and the query runs again on the next read.
                    JOBCARD LastJob = CompiledQueries.Supplier_LastJob(DB.Instance.x, _dbo.SUPPLIER_ID);
                    if (LastJob != null)
                        _DefaultCustomer = ListOfObjects.Customers.FirstOrDefault(c => c.dbo.CUSTOMER_ID == LastJob.CUSTOMER_ID);
                }
                    return _DefaultCustomer;
            }
            set
            {
                _DefaultCustomer = value;
            }
        }

        public void Load(Int64 ID)
        {
            // FirstOrDefault leaves _dbo null when no row has the id.
            _dbo = DB.Instance.x.SUPPLIERs.FirstOrDefault(e => e.SUPPLIER_ID == ID);
        }

        public void Load(SUPPLIER Supplier)
        {
            _dbo = Supplier;
        }

        public void Insert()
        {
            _dbo.DELETED = 'N';
            // Read before the row is stored, so the list's first load cannot hold it already.
            List<MELDAREL_SUPPLIER> Suppliers = ListOfObjects.Suppiers;
            DB.Instance.x.SUPPLIERs.InsertOnSubmit(_dbo);
            DB.Instance.x.SubmitChanges(System.Data.Linq.ConflictMode.FailOnFirstConflict);
            Suppliers.Add(this);
        }

        public void Update()
        {
            DB.Instance.x.SubmitChanges(System.Data.Linq.ConflictMode.FailOnFirstConflict);
        }

        public void Delete()
        {
            // The row stays in the database with DELETED 'Y'; only the cached list forgets this
            // object.
            _dbo.DELETED = 'Y';
            DB.Instance.x.SubmitChanges(System.Data.Linq.ConflictMode.FailOnFirstConflict);
            ListOfObjects.Suppiers.Remove(this);
        }      
        
        public void UpdateInsert()
        {
            // An id of 0 means the row has never been stored.
            if (_dbo.SUPPLIER_ID == 0)
                Insert();
            else
                Update();
        }
    }
}
