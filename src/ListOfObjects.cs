/*
 * Each property uses its static backing field as a cache: while the field is null, the getter
 * queries one table from DB.Instance.x, orders it, wraps every row in the matching MELDAREL_ type
 * and stores the list. Later reads hand back that same list object, so rows changed in the
 * database afterwards are not seen. Suppliers, packages, jobs and customers keep only rows at the
 * Normal delete level, while invoices and renumerations load every row.
 */
using System.Collections.Generic;
using System.Linq;

namespace MIDANIX
{
    /// <summary>
    /// Lazily built, sorted lists of database rows, each wrapped in its MELDAREL_ type. Each list
    /// loads on first access and is reused for the rest of the process.
    /// </summary>
    public static class ListOfObjects
    {
        static List<MELDAREL_SUPPLIER> _Suppliers = null;
        public static List <MELDAREL_SUPPLIER>  Suppiers
        {
            get
            {
                if (_Suppliers == null)
                {
                    // The field is set before the loop fills it, so if the query throws part way
                    // through, later reads return the partly filled list and do not query again.
                    _Suppliers = new List<MELDAREL_SUPPLIER>();
                    // Suppliers that share a NAME are ordered by SURNAME.
                    foreach (SUPPLIER c in DB.Instance.x.SUPPLIERs.Where(s => s.DELETED == (int)EMGlobal.DeleteLevel.Normal).OrderBy(s => s.NAME).ThenBy(s=>s.SURNAME))
                        _Suppliers.Add(new MELDAREL_SUPPLIER(c));
                }
                return _Suppliers;
            }
        }

        static List<MELDAREL_SUPPLIERPACKAGE> _SupplierPakages = null;
        public static List<MELDAREL_SUPPLIERPACKAGE> SuppiersPackages
        {
            get
            {
                if (_SupplierPakages == null)
                {
                    _SupplierPakages = new List<MELDAREL_SUPPLIERPACKAGE>();
                    // FROM_TIME is the only sort key, so packages with equal times have no defined
                    // order between them.
                    foreach (SUPPLIER_PACKAGE c in DB.Instance.x.SUPPLIER_PACKAGEs.Where(sp => sp.DELETED==(int)EMGlobal.DeleteLevel.Normal).OrderBy(sp=>sp.FROM_TIME))
                    {
                        _SupplierPakages.Add(new MELDAREL_SUPPLIERPACKAGE(c));
                    }
                }

                return _SupplierPakages;
            }

        }

        static List<MELDAREL_JOB> _Jobs = null;
        public static List<MELDAREL_JOB> Jobs
        {
            get
            {
                if (_Jobs ==  null)
                {
                    _Jobs = new List<MELDAREL_JOB>();
                    // Jobs are ordered by JOB_NUMBER alone.
                    foreach (JOBCARD j in DB.Instance.x.JOBCARDs.Where(j => j.DELETED == (int)EMGlobal.DeleteLevel.Normal).OrderBy(j => j.JOB_NUMBER))
                        _Jobs.Add(new MELDAREL_JOB(j));
                }
                return _Jobs;
            }
        }

        static List<MELDAREL_CUSTOMER> _Customers = null;
        public static List<MELDAREL_CUSTOMER> Customers
        {
            get
            {
                if (_Customers == null)
                {
                    _Customers = new List<MELDAREL_CUSTOMER>();
                    foreach (CUSTOMER c in DB.Instance.x.CUSTOMERs.Where(c => c.DELETED == (int)EMGlobal.DeleteLevel.Normal).OrderBy(c=>c.CUSTOMER_NAME))
                        _Customers.Add(new MELDAREL_CUSTOMER(c));
                }
                return _Customers;
            }
        }

        static List<MELDAREL_INVOICE> _Invoices = null;
        public static List<MELDAREL_INVOICE> Invoices 
        { 
            get 
            {
                if (_Invoices == null)
                {
                    _Invoices = new List<MELDAREL_INVOICE>();
                    // Invoices have no DELETED filter, so rows at any delete level appear in this
                    // list.
                    foreach (INVOICE i in DB.Instance.x.INVOICEs.OrderBy(i => i.INVOICE_NUMBER))
                        _Invoices.Add(new MELDAREL_INVOICE(i));
                }
                return _Invoices;
            }
        }

        /// <summary>
        /// This field is public, so a caller can set it to null to make the next read of
        /// Renumerations query the table again.
        /// </summary>
        public static List<MELDAREL_RENUMERATION> _Renumerations = null;
        public static List<MELDAREL_RENUMERATION> Renumerations 
        {
            get
            {
                if (_Renumerations == null)
                {
                    _Renumerations = new List<MELDAREL_RENUMERATION>();
                    // As with invoices, there is no DELETED filter. Rows are ordered by FROM_DATE.
                    foreach (RENUMERATION r in DB.Instance.x.RENUMERATIONs.OrderBy(r => r.FROM_DATE))
                        _Renumerations.Add(new MELDAREL_RENUMERATION(r));

                }
                return _Renumerations; 
            }
        }


    }
}
