/*
 * Spells a decimal amount in Chinese numerals. The integer part is split into four-digit groups,
 * and each group is written digit by digit with place units and closed by its group unit, with
 * zeros inserted where digits or groups are skipped. The currency unit follows, then the tenths
 * and hundredths digits. toUpper chooses between an upper and a lower set of digit and unit
 * tables.
 */
using System;
using System.Globalization;
using System.Text;

namespace Kingdee.BOS.KDSReportCommon.Util
{
    /// <summary>
    /// Writes amounts in Chinese numerals, as on cheques and invoices.
    /// </summary>
    public class NumberConvert
    {
        private const string UpperDigits = "零壹贰叁肆伍陆柒捌玖";
        private const string LowerDigits = "零一二三四五六七八九";
        private static readonly string[] UpperUnits = { "", "拾", "佰", "仟" };
        private static readonly string[] LowerUnits = { "", "十", "百", "千" };
        private static readonly string[] GroupUnits = { "", "万", "亿", "万亿", "亿亿", "万亿亿" };

        /// <summary>
        /// The amount in capital (toUpper) or lower-case numerals, rounded to fen: 1234.5 gives
        /// "壹仟贰佰叁拾肆元伍角整", 1005.07 gives "壹仟零伍元零柒分", -3 gives "负叁元整". Text that is not a
        /// number comes back unchanged.
        /// </summary>
        public string ConvertToChnText(string firstValue, bool toUpper)
        {
            decimal amount;
            // Parsing uses the current culture, so the decimal separator follows it.
            if (!decimal.TryParse(firstValue, NumberStyles.Float, CultureInfo.CurrentCulture, out amount))
            {
                return firstValue;
            }
            string digits = toUpper ? UpperDigits : LowerDigits;
            string[] units = toUpper ? UpperUnits : LowerUnits;
            amount = Math.Round(amount, 2, MidpointRounding.AwayFromZero);
            decimal whole = Math.Truncate(Math.Abs(amount));
            // 1005.07 gives whole 1005 and cents 7; rounding first keeps cents within 0 to 99.
            int cents = (int)((Math.Abs(amount) - whole) * 100);
            StringBuilder text = new StringBuilder(amount < 0 ? "负" : "");
            string integer = whole.ToString(CultureInfo.InvariantCulture);
            // Groups round up: 9 digits give 3 groups, read from the leftmost (g = 2).
            int groupCount = (integer.Length + 3) / 4;
            bool written = false;
            bool gap = false;
            for (int g = groupCount - 1; g >= 0; g--)
            {
                int end = integer.Length - g * 4;
                // For "123456789" and g = 1, end is 5 and the group is 2345; only the leftmost
                // group may be shorter than four digits.
                int group = int.Parse(integer.Substring(Math.Max(0, end - 4), Math.Min(4, end)));
                if (group == 0)
                {
                    // An empty group only counts as a gap once something has been written.
                    gap = written;
                    continue;
                }
                // After higher digits, a group below a thousand or one after an empty group reads with a zero.
                if (written && (group < 1000 || gap))
                {
                    text.Append(digits[0]);
                }
                bool zero = false;
                for (int p = 3; p >= 0; p--)
                {
                    int d = group / (int)Math.Pow(10, p) % 10;
                    if (d == 0)
                    {
                        // A zero is owed only when higher digits exist in the group. For 1005, the
                        // hundreds and tens zeros set it, and a single zero is written before the
                        // 5. Trailing zeros, as in 1000, are never written.
                        zero = zero || group % (int)Math.Pow(10, p + 1) != group;
                        continue;
                    }
                    if (zero)
                    {
                        text.Append(digits[0]);
                        zero = false;
                    }
                    text.Append(digits[d]).Append(units[p]);
                }
                text.Append(GroupUnits[g]);
                written = true;
                gap = false;
            }
            if (written)
            {
                text.Append("元");
            }
            if (cents == 0)
            {
                // An amount of 0 gives the zero digit followed by the same ending as a whole
                // amount.
                return written ? text.Append("整").ToString() : digits[0] + "元整";
            }
            if (cents >= 10)
            {
                text.Append(digits[cents / 10]).Append("角");
            }
            else if (written)
            {
                text.Append(digits[0]);
            }
            if (cents % 10 == 0)
            {
                return text.Append("整").ToString();
            }
            return text.Append(digits[cents % 10]).Append("分").ToString();
        }
    }
}
