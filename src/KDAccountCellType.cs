/*
 * Defines an accounting-style spreadsheet cell type. It turns numbers into grouped text with a
 * fixed count of decimals, optionally with a currency symbol, and shows zero as a dash. PaintCell
 * and Format both go through FormatValue, so painted and formatted text are the same string.
 * Serialize writes the three settings as XML attributes, Deserialize reads them back, and
 * GetFormatString renders them as an Excel-style number format.
 */
using System;
using System.Linq;
using System.Text;
using FarPoint.Win.Spread.CellType;
using System.Runtime.Serialization;
using FarPoint.Win.Spread;
using System.Drawing;
using System.Xml;
using Kingdee.BOS.KDSReportCommon.Util;
using Kingdee.BOS.KDSReportCommon;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    [Serializable]
    public class KDAccountCellType : GeneralCellType
    {
        public KDAccountCellType()
        {
            this.DecimalPlaces = 2;
        }

        /// <summary>
        /// Only the base class state is restored here; unlike the parameterless constructor, this
        /// one does not set DecimalPlaces to 2.
        /// </summary>
        protected KDAccountCellType(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        public string CurrencySymbol
        {
            get;
            set;
        }


        public int DecimalPlaces
        {
            get;
            set;
        }


        public bool ShowCurrencySymbol
        {
            get;
            set;
        }



        public override void PaintCell(Graphics g, Rectangle r, FarPoint.Win.Spread.Appearance appearance, object value, bool isSelected, bool isLocked, float zoomFactor)
        {
            string formatted = this.FormatValue(value);
            // Overwrites the alignment on the appearance object passed in, before the base paints
            // with it.
            appearance.HorizontalAlignment = CellHorizontalAlignment.Right;
            base.PaintCell(g, r, appearance, formatted, isSelected, isLocked, zoomFactor);
        }
        public override string Format(object obj)
        {
            return this.FormatValue(obj);
        }

        public override bool Deserialize(XmlNodeReader r)
        {
            string showCurrency = r.GetAttribute("ShowCurrencySymbol");
            // CurrencySymbol is assigned unconditionally, so it becomes null when the attribute is
            // absent. ShowCurrencySymbol and DecimalPlaces keep their current values when their
            // attribute is missing or empty, and text that Convert.ToBoolean or Convert.ToInt32
            // cannot parse throws FormatException.
            this.CurrencySymbol = r.GetAttribute("CurrencySymbol");
            if (!ObjectUtils.IsNullOrEmpty(showCurrency))
            {
                this.ShowCurrencySymbol = Convert.ToBoolean(showCurrency);
            }
            string decimalPlace = r.GetAttribute("DecimalPlaces");
            if (!ObjectUtils.IsNullOrEmpty(decimalPlace))
            {
                this.DecimalPlaces = Convert.ToInt32(decimalPlace);
            }
            return base.Deserialize(r);
        }

        public override bool Serialize(XmlTextWriter w)
        {
            w.WriteAttributeString("ShowCurrencySymbol", Convert.ToString(this.ShowCurrencySymbol));
            w.WriteAttributeString("CurrencySymbol", Convert.ToString(this.CurrencySymbol));
            w.WriteAttributeString("DecimalPlaces", Convert.ToString(this.DecimalPlaces));
            return base.Serialize(w);
        }


        private string FormatValue(object value)
        {
            string result;
            if (!ObjectUtils.IsNullOrEmpty(value))
            {
                object shown = value;
                // Only a value whose text is exactly 0 takes the dash branch. A double 0.0 prints
                // as 0 and matches, while a decimal 0.00m prints as 0.00 and is formatted as a
                // number instead.
                if (value.ToString() == "0")
                {
                    shown = this.ShowCurrencySymbol ? (this.CurrencySymbol + "-   ") : "-   ";
                }
                else
                {
                    System.Globalization.CultureInfo cultureInfo = KDSReportCommon.CommonHelper.GetCultureInfo(this.CurrencySymbol);
                    // Pattern 2 puts the minus sign between the currency symbol and the digits of
                    // a negative amount.
                    cultureInfo.NumberFormat.CurrencyNegativePattern = 2;
                    double number;
                    // Text that does not parse as a double is returned unchanged, since shown
                    // still holds the original value.
                    bool isNum = double.TryParse(value.ToString(), out number);
                    if (isNum)
                    {
                        if (this.ShowCurrencySymbol)
                        {
                            shown = number.ToString("C" + this.DecimalPlaces, cultureInfo);
                        }
                        else
                        {
                            // Without the symbol, N uses the current culture, so 1234.5 with
                            // DecimalPlaces 2 gives 1,234.50 where that culture groups with
                            // commas.
                            shown = number.ToString("N" + this.DecimalPlaces);
                        }
                    }
                }
                result = shown.ToString();
            }
            else
            {
                result = string.Empty;
            }
            return result;
        }

        public string GetFormatString()
        {
            // Builds four semicolon-separated sections: positive, negative, zero and text. In this
            // format _x leaves the width of x as space, and * repeats the next character to fill
            // the cell.
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append("_");
            stringBuilder.Append(this.ShowCurrencySymbol ? ("-" + this.CurrencySymbol) : " ");
            stringBuilder.Append("* #,##0");
            if (this.DecimalPlaces > 0)
            {
                stringBuilder.Append("." + "0".PadRight(this.DecimalPlaces, '0'));
            }
            stringBuilder.Append("_ ;_");
            stringBuilder.Append(this.ShowCurrencySymbol ? ("-" + this.CurrencySymbol) : " ");
            stringBuilder.Append("* -#,##0");
            if (this.DecimalPlaces > 0)
            {
                stringBuilder.Append("." + "0".PadRight(this.DecimalPlaces, '0'));
            }
            stringBuilder.Append(this.ShowCurrencySymbol ? "" : "_");
            stringBuilder.Append(" ;_");
            stringBuilder.Append(this.ShowCurrencySymbol ? ("-" + this.CurrencySymbol) : " ");
            stringBuilder.Append("* \" - \"");
            if (this.DecimalPlaces > 0)
            {
                stringBuilder.Append("?".PadRight(this.DecimalPlaces, '?'));
            }
            stringBuilder.Append(this.ShowCurrencySymbol ? "_ ;_-@_ " : "_ ;_ @_ ");
            // With ShowCurrencySymbol false and DecimalPlaces 2 the result is _ * #,##0.00_ ;_ *
            // -#,##0.00_ ;_ * " - "??_ ;_ @_ followed by a space. With the symbol on, each section
            // starts with a minus sign and CurrencySymbol instead of a blank, and the negative
            // section drops its underscore after the digits.
            return stringBuilder.ToString();
        }
    }
}
