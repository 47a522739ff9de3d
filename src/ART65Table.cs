/*
 * Holds a fixed table of salary bands and answers three lookups on a gross salary: the band's
 * lower bound, its coefficient and its per-dependant amount. One instance is built eagerly and
 * reached through Instance. The constructor fills the list once, and nothing in the class changes
 * it afterwards. Each lookup scans for the first band whose half-open range [MinSal, MaxSal) holds
 * the salary, so the three calls made for one salary each repeat the scan.
 */
using System.Linq;
using System;
using System.Collections.Generic;

namespace MIDANIX
{
    public sealed class ART65Table
    {

        private static readonly ART65Table _instance = new ART65Table();

        /// <summary>
        /// Bands are contiguous: each MaxSal equals the next band's MinSal, so every salary from 0
        /// up to but not including 99999999999 falls in exactly one band.
        /// </summary>
        private List<ART65A> _Lookup = new List<ART65A>();

        public static ART65Table Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Returns the live list itself, so any change a caller makes alters every later lookup.
        /// </summary>
        internal List<ART65A> Lookup
        {
            get
            {
                return _Lookup;
            }
        }

        private ART65Table()
        {
            _Lookup.Add(new ART65A()
            {
                MinSal = 0,
                MaxSal = 20250,
                Coeficient = 0,
                DepandantVal = new double[] { 0, 0, 0, 0, 0 }
            });

            _Lookup.Add(new ART65A()
            {
                MinSal = 20250,
                MaxSal = 20750,
                Coeficient = .1,
                DepandantVal = new double[] { 0, 0, 0, 0, 0 }
            });
            _Lookup.Add(new ART65A()
            {
                MinSal = 20750,
                MaxSal = 21000,
                Coeficient = .1,
                DepandantVal = new double[] { 50, 0, 0, 0, 0 }
            });
            _Lookup.Add(new ART65A()
            {
                MinSal = 21000,
                MaxSal = 21250,
                Coeficient = .1,
                DepandantVal = new double[] { 75, 25, 0, 0, 0 }
            });
            _Lookup.Add(new ART65A()
            {
                MinSal = 21250,
                MaxSal = 21750,
                Coeficient = .1,
                DepandantVal = new double[] { 100, 50, 25, 0, 0 }
            });
            _Lookup.Add(new ART65A()
            {
                MinSal = 21750,
                MaxSal = 22250,
                Coeficient = .1,
                DepandantVal = new double[] { 150, 100, 75, 50, 0 }
            });
            _Lookup.Add(new ART65A()
            {
                MinSal = 22250,
                MaxSal = 32750,
                Coeficient = .15,
                DepandantVal = new double[] { 200, 150, 125, 100, 50 }
            });
            _Lookup.Add(new ART65A()
            {
                MinSal = 32750,
                MaxSal = 60750,
                Coeficient = .2,
                DepandantVal = new double[] { 1775, 1725, 1700, 1675, 1625 }
            });
            _Lookup.Add(new ART65A()
            {
                MinSal = 60750,
                MaxSal = 144750,
                Coeficient = .25,
                DepandantVal = new double[] { 7375, 7325, 7300, 7275, 7225 }
            });
            _Lookup.Add(new ART65A()
            {
                MinSal = 144750,
                MaxSal = 99999999999,
                Coeficient = .32,
                DepandantVal = new double[] { 28375, 28325, 28300, 28275, 28225 }
            });
        }

        internal double GetLimitOnGross(double GROSS_SALARY)
        {
            // First throws InvalidOperationException when no band matches, as for a negative
            // salary, NaN, or 99999999999 and above. Example: 25000 falls in 22250–32750, so 22250
            // is returned.
            return _Lookup.First(a => GROSS_SALARY >= a.MinSal && GROSS_SALARY <  a.MaxSal).MinSal;
        }

        internal double GetDepandantVal(double GROSS_SALARY, int Dependants)
        {
            // Dependant counts above 4 share the last column, and a negative count indexes outside
            // the array and throws. Example: salary 25000 with 2 dependants reads index 2 of the
            // 22250 band, which is 125.
            return _Lookup.First(a => GROSS_SALARY >= a.MinSal && GROSS_SALARY < a.MaxSal).DepandantVal[Math.Min(Dependants, 4)];
        }

        internal double GetCoeficient(double GROSS_SALARY)
        {
            return _Lookup.First(a => GROSS_SALARY >= a.MinSal && GROSS_SALARY < a.MaxSal).Coeficient;
        }
    }

}
