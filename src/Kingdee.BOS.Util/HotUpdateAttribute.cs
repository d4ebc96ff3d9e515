using System;

namespace Kingdee.BOS.Util
{
    /// <summary>
    /// Marks a class the host may replace while running; it carries no data.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class HotUpdateAttribute : Attribute
    {
    }
}
