using System.Collections.Generic;

namespace Kingdee.BOS.KDSReportEntity.BusinessClass
{
    /// <summary>
    /// Kept in the sheet's and the grid's Tag, so saved with the workbook.
    /// </summary>
    [System.Serializable]
    public class FormulaDefaultParams
    {
        /// <summary>
        /// Sheet names in the order their formulas are recalculated, by position.
        /// </summary>
        public Dictionary<int, string> RecalSheetOrder { get; set; } = new Dictionary<int, string>();
    }
}
