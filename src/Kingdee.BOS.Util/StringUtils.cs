using System;
using System.Linq;
using System.Xml;
using Kingdee.BOS.JSON;

namespace Kingdee.BOS.Util
{
    public static class StringUtils
    {
        public static bool EqualsIgnoreCase(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Drops the characters XML cannot hold (control characters other than tab and line breaks), so the
        /// text can be stored in an XML column.
        /// </summary>
        public static string FixedOrcalXMLString(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            return new string(text.Where(c => XmlConvert.IsXmlChar(c) || char.IsSurrogate(c)).ToArray());
        }

        public static JSONObject ToJSONObject(string strVal)
        {
            return KDObjectConverter.DeserializeObject<JSONObject>(strVal);
        }
    }
}
