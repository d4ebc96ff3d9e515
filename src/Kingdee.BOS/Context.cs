namespace Kingdee.BOS
{
    /// <summary>
    /// The host's session context; the library only passes it through.
    /// </summary>
    public class Context
    {
    }
}
