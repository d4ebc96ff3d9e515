using System.Collections.Generic;

namespace Kingdee.BOS.JSON
{
    /// <summary>
    /// A JSON array read by KDObjectConverter; nested arrays and objects come as Newtonsoft tokens whose
    /// ToString() is their JSON text.
    /// </summary>
    public class JSONArray : List<object>
    {
    }
}
