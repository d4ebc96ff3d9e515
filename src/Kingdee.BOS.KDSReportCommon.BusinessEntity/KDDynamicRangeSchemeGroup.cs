namespace Kingdee.BOS.KDSReportCommon.BusinessEntity
{
    /// <summary>
    /// A sheet's dynamic range schemes, kept in the sheet's tag under "DynamicRangeSchemes".
    /// </summary>
    public class KDDynamicRangeSchemeGroup
    {
    }
}
