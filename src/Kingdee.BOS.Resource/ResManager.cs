namespace Kingdee.BOS.Resource
{
    /// <summary>
    /// There is no resource table: the given text is the string shown (callers pass no format
    /// arguments).
    /// </summary>
    public static class ResManager
    {
        public static string LoadKDString(string text, string resourceId, SubSystemType subSystem, params object[] args)
        {
            return text;
        }
    }
}
