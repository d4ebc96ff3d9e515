using System.Drawing;

namespace Kingdee.BOS.KDSReportCommon.Const
{
    public static class KDSCommConst
    {
        /// <summary>
        /// Background given to locked cells (a light grey).
        /// </summary>
        public static Color LockedCellBackColor { get; } = Color.FromArgb(230, 230, 230);
    }
}
