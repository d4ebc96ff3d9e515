/*
 * Wraps a KDChnCellType as a KDGeneralFormat and exposes its ToUpper and DecimalPlaces. Each is
 * guarded by a type check, so another GeneralCellType given to the constructor gets fixed
 * fallbacks instead of a cast failure.
 */
using System;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread;
using Kingdee.BOS.KDSReportCommon.Util;
using Kingdee.BOS.KDSReportCommon;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    /// <summary>
    /// 格式
    /// </summary>
    [Serializable]
    public class KDChnFormat : KDGeneralFormat
    {
        public KDChnFormat()
        {
            this.gerCellType = new KDChnCellType();
        }

        public KDChnFormat(GeneralCellType cellType)
        {
            this.gerCellType = cellType;
        }
        internal KDChnCellType KDChnCellType
        {
            get
            {
                if (gerCellType is KDChnCellType)
                {
                    return (KDChnCellType)this.gerCellType;
                }
                else
                {
                    return new KDChnCellType();
                }
            }
            set
            {
                this.gerCellType = value;
            }
        }
        ///	<summary>
        ///大小写
        ///	</summary>
        ///	<value>是否大写，true为大写</value> 
        public bool ToUpper
        {
            get { return this.gerCellType is KDChnCellType && ((KDChnCellType)this.gerCellType).ToUpper; }
            set { if (this.gerCellType is KDChnCellType)((KDChnCellType)this.gerCellType).ToUpper = value; }
        }

        ///	<summary>
        /// 小数位数
        ///	</summary>
        public int DecimalPlaces
        {
            // Falls back to 2 for other cell types, whereas the fresh KDChnCellType returned by
            // the internal property reports 0.
            get { return this.gerCellType is KDChnCellType ? ((KDChnCellType)this.gerCellType).DecimalPlaces : 2; }
            // Values of 0 or below are ignored, so after setting 3, setting 0 leaves 3 and
            // rounding stays on.
            set { if (this.gerCellType is KDChnCellType && value > 0) ((KDChnCellType)this.gerCellType).DecimalPlaces = value; }
        }
    }
}
