using Microsoft.Office.Interop.Excel;

namespace MIDANIX
{
    /// <summary>
    /// Holds no members.
    /// </summary>
    public class Interfaces
    {

    }

    /// <summary>
    /// Marks the MELDAREL_ wrappers of editable entities; it holds no members.
    /// </summary>
    public interface IBTCEntity
    {
    }
}
