using System.Collections.Generic;


namespace MIDANIX
{
    /// <summary>
    /// A Timesheet helper for calculations of Values
    /// </summary>
    public class MELDAREL_INVOICE_STATS
    {
        /// <summary>
        /// Each list holds one line per distinct position, worker name or plant number, filled by
        /// MELDAREL_INVOICE.Statistics.
        /// </summary>
        public List<MELDAREL_INVOICE_STATS_LINE> PositionLines = new List<MELDAREL_INVOICE_STATS_LINE>();
        public List<MELDAREL_INVOICE_STATS_LINE> NameLines = new List<MELDAREL_INVOICE_STATS_LINE>();
        public List<MELDAREL_INVOICE_STATS_LINE> PlantNoLines = new List<MELDAREL_INVOICE_STATS_LINE>();
    }

    /// <summary>
    /// The hours of one position, worker or plant number
    /// </summary>
    public class MELDAREL_INVOICE_STATS_LINE
    {
        public string Description;
        public float StdHours;
        public float OT1Hours;
        public float OT2Hours;
    }
}
