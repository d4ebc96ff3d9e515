using System.Collections.Generic;

namespace Kingdee.BOS.KDSReportEntity.Model
{
    /// <summary>
    /// Names keyed by name.
    /// </summary>
    public class KDNameList : Dictionary<string, KDName>
    {
    }
}
