/*
 * Wraps a SUPPLIER_PACKAGE row and keeps a supplier's packages back to back in time. Each Insert,
 * Update and Delete submits the row and updates the shared and per-supplier lists.
 * AllignPackageDates then recomputes every END_TIME of that supplier from the start dates and
 * submits again.
 */
using System.Collections.Generic;
using System.Linq;

namespace MIDANIX
{
    public class MELDAREL_SUPPLIERPACKAGE : IBTCEntity
    {
        private SUPPLIER_PACKAGE _dbo;
        private MELDAREL_SUPPLIER _Supplier;

        public SUPPLIER_PACKAGE dbo { get { return _dbo; } set { _dbo = value; } }

        public MELDAREL_SUPPLIER Supplier { get { return _Supplier; } set { _Supplier = value; } }

        public MELDAREL_SUPPLIERPACKAGE(MELDAREL_SUPPLIER Supplier)
        {
            _dbo = new SUPPLIER_PACKAGE();
            _dbo.DELETED = 'N';
            _dbo.SUPPLIER_ID = Supplier.dbo.SUPPLIER_ID;
            _Supplier = Supplier;
        }

        public MELDAREL_SUPPLIERPACKAGE(SUPPLIER_PACKAGE SupplierPackage)
        {
            _dbo = SupplierPackage;
            // _Supplier is null when no listed supplier has this id; Insert, Update and Delete all
            // go through it and then throw NullReferenceException.
            _Supplier = ListOfObjects.Suppiers.FirstOrDefault(s => s.dbo.SUPPLIER_ID == _dbo.SUPPLIER_ID);
        }

        public void Load(long ID)
        {
            _dbo = DB.Instance.x.SUPPLIER_PACKAGEs.FirstOrDefault(e => e.SUPPLIERPACKAGE_ID == ID);
            _Supplier = ListOfObjects.Suppiers.FirstOrDefault(s => s.dbo.SUPPLIER_ID == _dbo.SUPPLIER_ID);
        }

        public void Load(SUPPLIER_PACKAGE SupplierPackage)
        {
            _dbo = SupplierPackage;
            _Supplier = ListOfObjects.Suppiers.FirstOrDefault(s => s.dbo.SUPPLIER_ID == _dbo.SUPPLIER_ID);
        }

        private void AllignPackageDates()
        {
            // Each package ends the day before the next later start, and the last one has no end.
            // Example: starts on day 1, day 10 and day 20 give ends on day 9, day 19 and none.
            // Packages sharing a start both end before the next strictly later start.
            foreach (var SP in _Supplier.SupplierPackages.OrderBy(sp => sp.dbo.FROM_TIME))
            {
                MELDAREL_SUPPLIERPACKAGE _NextPackage = _Supplier.SupplierPackages.Where(sp => sp.dbo.FROM_TIME > SP.dbo.FROM_TIME).OrderBy(sp => sp.dbo.FROM_TIME).FirstOrDefault();
                if (_NextPackage != null)
                    SP.dbo.END_TIME = _NextPackage.dbo.FROM_TIME.AddDays(-1);
                else
                    SP.dbo.END_TIME = null;
            }            
            DB.Instance.x.SubmitChanges(System.Data.Linq.ConflictMode.FailOnFirstConflict);
        }

        public void Insert()
        {
            _dbo.DELETED = 'N';
            // Read before the row is stored, so the first load of the supplier's list, and of
            // ListOfObjects' list that it is taken from, cannot hold it already.
            List<MELDAREL_SUPPLIERPACKAGE> SupplierPackages = _Supplier.SupplierPackages;
            DB.Instance.x.SUPPLIER_PACKAGEs.InsertOnSubmit(dbo);
            DB.Instance.x.SubmitChanges(System.Data.Linq.ConflictMode.FailOnFirstConflict);
            // The package is added to the lists only after its submit, so a failed insert leaves
            // both lists unchanged.
            ListOfObjects.SuppiersPackages.Add(this);
            SupplierPackages.Add(this);
            AllignPackageDates();
        }

        public void Update()
        {
            DB.Instance.x.SubmitChanges(System.Data.Linq.ConflictMode.FailOnFirstConflict);
            // Realignment follows every update, since a changed FROM_TIME moves where the
            // neighbouring packages end.
            AllignPackageDates();
        }

        public void UpdateInsert()
        {
            if (_dbo.SUPPLIERPACKAGE_ID == 0)
                Insert();
            else
                Update();
        }

        public void Delete()
        {
            _dbo.DELETED = 'Y';
            DB.Instance.x.SubmitChanges(System.Data.Linq.ConflictMode.FailOnFirstConflict);
            ListOfObjects.SuppiersPackages.Remove(this);
            // The package is removed before realigning, so the preceding package is stretched to
            // end before the next remaining start, or left open if none remains.
            _Supplier.SupplierPackages.Remove(this);
            AllignPackageDates();
        }


    }
}
