using System.Collections.Generic;

namespace Kingdee.BOS.KDSReportEntity.BusinessClass
{
    public class FormulaDefaultParams
    {
        /// <summary>
        /// Sheet names in the order their formulas are recalculated, by position.
        /// </summary>
        public Dictionary<int, string> RecalSheetOrder { get; set; } = new Dictionary<int, string>();
    }
}
