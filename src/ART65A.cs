/*
 * Plain data holder with no behaviour; DepandantVal starts as five zeroed doubles.
 */
namespace MIDANIX
{
    class ART65A
    {
        internal double MinSal;
        internal double MaxSal;
        internal double Coeficient;
        internal double[] DepandantVal = new double[5];
    }
}
