/*
 * Defines a spreadsheet cell type for values that are JSON texts keyed by language code, and
 * paints the entry whose key is LCID written as a decimal string. The raw value is painted when
 * LCID is 0 or below, when the value is empty, or when no entry is found. IsValid accepts every
 * value, and LCID round-trips as an XML attribute.
 */
using System;
using FarPoint.Win.Spread.CellType;
using System.Runtime.Serialization;
using FarPoint.Win.Spread;
using System.Drawing;
using System.Xml;
using Kingdee.BOS.KDSReportCommon.Util;
using Kingdee.BOS.KDSReportCommon;
using Kingdee.BOS.JSON;
using Kingdee.BOS.Util;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    /// <summary>
    /// 表格中的多语言数据库字段类型
    /// </summary>
    [Serializable]
    public class KDMultilingualCellType : GeneralCellType
    {
        public KDMultilingualCellType()
        {
        }

        protected KDMultilingualCellType(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        ///	<summary>
        ///期望语种
        ///	</summary>
        public int LCID
        {
            get;
            set;
        }

        public override void PaintCell(Graphics g, Rectangle r, FarPoint.Win.Spread.Appearance appearance, object value, bool isSelected, bool isLocked, float zoomFactor)
        {
            object result = value;
            if (!KDSReportCommon.Util.ObjectUtils.IsNullOrEmpty(value) && this.LCID > 0)
            {
                string text = value.ToString();
                // Any exception thrown by the parse or the lookup is swallowed, and the raw value
                // is painted instead.
                try
                {
                    JSONObject translations = StringUtils.ToJSONObject(text);
                    string translation = "";
                    // The key passed is LCID as text, for example the string 7 for an LCID of 7;
                    // the value is replaced only when TryGetValue returns true.
                    if (translations.TryGetValue(this.LCID.ToString(), "", ref translation))
                    {
                        result = translation;
                    }
                }
                catch (Exception)
                {
                }
            }
            base.PaintCell(g, r, appearance, result, isSelected, isLocked, zoomFactor);
        }

        /// <summary>
        /// 因为是数据库读取过来的，可能有很多个值，所以无法做官方那样的判断
        /// </summary>
        public override bool IsValid(object value)
        {
            // Every value passes, whatever its type or content.
            return true;
        }

        public override bool Deserialize(System.Xml.XmlNodeReader r)
        {
            string lcid = r.GetAttribute("LCID");
            if (!KDSReportCommon.Util.ObjectUtils.IsNullOrEmpty(lcid))
            {
                this.LCID = System.Convert.ToInt32(lcid);
            }
            return base.Deserialize(r);
        }

        public override bool Serialize(XmlTextWriter w)
        {
            w.WriteAttributeString("LCID", this.LCID.ToString());
            return base.Serialize(w);
        }
    }
}
