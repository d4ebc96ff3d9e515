namespace Kingdee.BOS.KDSReportCommon.BusinessEntity
{
    /// <summary>
    /// A sheet's dynamic range schemes, kept in the sheet's tag under "DynamicRangeSchemes" (so saved
    /// with the workbook).
    /// </summary>
    [System.Serializable]
    public class KDDynamicRangeSchemeGroup
    {
    }
}
