using Kingdee.BOS.KDSReportEntity.BusinessClass;

namespace Kingdee.BOS.KDSReportEntity.Model
{
    /// <summary>
    /// Workbook-wide settings kept in the grid's Tag, so saved with the workbook.
    /// </summary>
    [System.Serializable]
    public class WorkBookExtProperty
    {
        public FormulaDefaultParams FormulaDefaultParams { get; set; } = new FormulaDefaultParams();
    }
}
