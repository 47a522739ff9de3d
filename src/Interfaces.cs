using Microsoft.Office.Interop.Excel;

namespace MIDANIX
{
    /// <summary>
    /// Holds no members.
    /// </summary>
    public class Interfaces
    {

    }
}
