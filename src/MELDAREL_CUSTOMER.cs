/*
 * Wraps one CUSTOMER row in dbo, set by the constructor and replaceable through the property
 * setter.
 */
namespace MIDANIX
{
    /// <summary>
    /// Wraps a CUSTOMER row.
    /// </summary>
    public class MELDAREL_CUSTOMER
    {
        private CUSTOMER _dbo;

        public CUSTOMER dbo { get { return _dbo; } set { _dbo = value; } }

        public MELDAREL_CUSTOMER(CUSTOMER Customer)
        {
            _dbo = Customer;
        }
    }
}
