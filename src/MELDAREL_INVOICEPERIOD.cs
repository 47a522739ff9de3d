using System;

namespace MIDANIX
{
    /// <summary>
    /// The dates, both inclusive, between which new work is attached to an invoice or a
    /// remuneration.
    /// </summary>
    public class MELDAREL_INVOICEPERIOD
    {
        public DateTime StartDate;
        public DateTime EndDate;
    }
}
