/*
 * Defines a spreadsheet cell type that paints numeric values as Chinese number text, optionally
 * rounded to DecimalPlaces, with ToUpper passed to the converter; other values are left untouched.
 * The conversion happens only in PaintCell. Format is not overridden here, so formatted text comes
 * from the base. ToUpper and DecimalPlaces round-trip as XML attributes through Serialize and
 * Deserialize.
 */
using System;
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
    public class KDChnCellType : GeneralCellType
    {
        public KDChnCellType()
        {
        }

        protected KDChnCellType(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        ///	<summary>
        ///字母大小写
        ///	</summary>
        public bool ToUpper
        {
            get;
            set;
        }

        ///	<summary>
        ///大写中文数字小数点保留位数
        ///	</summary>
        public int DecimalPlaces
        {
            get;
            set;
        }

        public override void PaintCell(Graphics g, Rectangle r, FarPoint.Win.Spread.Appearance appearance, object value, bool isSelected, bool isLocked, float zoomFactor)
        {
            object result = value;
            // A null or empty value, or text that Tools.IsNumeric rejects, skips conversion and is
            // painted as given.
            if (!ObjectUtils.IsNullOrEmpty(value) && Tools.IsNumeric(value.ToString()))
            {
                decimal number = Convert.ToDecimal(value);
                int decimalPlace = this.DecimalPlaces;
                // A DecimalPlaces of 0 (the default) or less skips rounding, so the number reaches
                // the converter at full precision.
                if (decimalPlace > 0)
                {
                    number = MathUtil.Round(number, decimalPlace, 0);
                }
                NumberConvert numConvert = new NumberConvert();
                // The text returned by the converter replaces the value, and the base then paints
                // that text.
                result = numConvert.ConvertToChnText(number.ToString(), this.ToUpper);
            }
            base.PaintCell(g, r, appearance, result, isSelected, isLocked, zoomFactor);
        }

        public override bool Deserialize(System.Xml.XmlNodeReader r)
        {
            // Missing or empty attributes leave the current values; text that cannot be parsed
            // throws FormatException.
            string uppercase = r.GetAttribute("ToUpper");
            string decimalPlaces = r.GetAttribute("DecimalPlaces");
            if (!ObjectUtils.IsNullOrEmpty(uppercase))
            {
                this.ToUpper = System.Convert.ToBoolean(uppercase);
            }
            if (!ObjectUtils.IsNullOrEmpty(decimalPlaces))
            {
                this.DecimalPlaces = System.Convert.ToInt32(decimalPlaces);
            }
            return base.Deserialize(r);
        }

        public override bool Serialize(XmlTextWriter w)
        {
            w.WriteAttributeString("ToUpper", this.ToUpper.ToString());
            w.WriteAttributeString("DecimalPlaces", this.DecimalPlaces.ToString());
            return base.Serialize(w);
        }
    }
}
