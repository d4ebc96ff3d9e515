using Kingdee.BOS.KDSReportEntity.BusinessClass;

namespace Kingdee.BOS.KDSReportEntity.Model
{
    /// <summary>
    /// Workbook-wide settings kept in the grid's Tag.
    /// </summary>
    public class WorkBookExtProperty
    {
        public FormulaDefaultParams FormulaDefaultParams { get; set; } = new FormulaDefaultParams();
    }
}
