using System;
using System.Collections.Generic;

namespace Kingdee.BOS.JSON
{
    /// <summary>
    /// A JSON object read by KDObjectConverter.
    /// </summary>
    public class JSONObject : Dictionary<string, object>
    {
        /// <summary>
        /// Gives the key's value as text, or the default when the key is missing (then returns false).
        /// </summary>
        public bool TryGetValue(string key, string defaultValue, ref string value)
        {
            object item;
            bool found = TryGetValue(key, out item);
            value = found ? Convert.ToString(item) : defaultValue;
            return found;
        }
    }
}
