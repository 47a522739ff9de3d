namespace MIDANIX
{
    /// <summary>
    /// Values shared by the MELDAREL_ classes.
    /// </summary>
    public static class EMGlobal
    {
        /// <summary>
        /// The DELETED column of a row: every constructor sets 'N', every Delete sets 'Y'.
        /// </summary>
        public enum DeleteLevel
        {
            Normal = 'N'
        }
    }
}
