namespace Kingdee.BOS.KDSReportEntity.OuterFunc.CustomFunc
{
    /// <summary>
    /// A custom formula function the report service knows, by its number (the name formulas
    /// call it by).
    /// </summary>
    public class CustomFuncData
    {
        public string Number { get; set; }
    }
}
