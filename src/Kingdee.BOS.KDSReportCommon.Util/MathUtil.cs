using System;

namespace Kingdee.BOS.KDSReportCommon.Util
{
    public static class MathUtil
    {
        /// <summary>
        /// Rounds to the given decimal places: n = 0 rounds halves away from zero, any other n rounds them to
        /// the even digit.
        /// </summary>
        public static decimal Round(decimal pValue, int decimalPlace, int n)
        {
            return Math.Round(pValue, decimalPlace, n == 0 ? MidpointRounding.AwayFromZero : MidpointRounding.ToEven);
        }
    }
}
