/*
 * Hands JSON text to Newtonsoft's JsonConvert and returns the result as T.
 */
using Newtonsoft.Json;

namespace Kingdee.BOS.JSON
{
    public static class KDObjectConverter
    {
        public static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
