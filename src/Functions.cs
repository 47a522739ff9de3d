/*
 * Provides parsing delegates that trim the text, strip every Unicode separator character inside it
 * and then convert it with Convert, so "1 234" becomes 1234. fRound4 rounds a float to four
 * decimals.
 */
using System;
using System.Text.RegularExpressions;
using System.Linq.Expressions;

namespace MIDANIX
{
    public static class Functions
    {
        internal static Func<float, float> fRound4 = x => (float)Math.Round(x, 4);

        /// <summary>
        /// Null input throws at Trim, empty or non-numeric text throws FormatException, and
        /// out-of-range values throw OverflowException.
        /// </summary>
        public static Func<string, Int16> fStringToInt16 = s => Convert.ToInt16(Regex.Replace(s.Trim(), @"\p{Z}", ""));
        public static Func<string, Int32> fStringToInt32 = s => Convert.ToInt32(Regex.Replace(s.Trim(), @"\p{Z}", ""));
        public static Func<string, Int64> fStringToInt64 = s => Convert.ToInt64(Regex.Replace(s.Trim(), @"\p{Z}", ""));
        public static Func<string, float> fStringToSingle = s => Convert.ToSingle(Regex.Replace(s.Trim(), @"\p{Z}", ""));
        public static Func<string, double> fStringToDouble = s => Convert.ToDouble(Regex.Replace(s.Trim(), @"\p{Z}", ""));
    }
}
