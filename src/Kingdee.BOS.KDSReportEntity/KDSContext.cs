namespace Kingdee.BOS.KDSReportEntity
{
    /// <summary>
    /// The report service's context; the library only passes it through.
    /// </summary>
    public class KDSContext
    {
    }
}
