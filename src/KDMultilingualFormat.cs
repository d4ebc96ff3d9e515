/*
 * Wraps a KDMultilingualCellType as a KDGeneralFormat and exposes its LCID behind a type check.
 * With another GeneralCellType passed to the constructor, LCID reads as 0 and writes are ignored.
 */
using System;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread;
using Kingdee.BOS.KDSReportCommon.Util;
using Kingdee.BOS.KDSReportCommon;
using Kingdee.BOS.JSON;
using Kingdee.BOS.Util;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    /// <summary>
    /// 数据库字段多语言数据文本格式
    /// </summary>
    [Serializable]
    public class KDMultilingualFormat : KDGeneralFormat
    {
        public KDMultilingualFormat()
        {
            this.gerCellType = new KDMultilingualCellType();
        }

        public KDMultilingualFormat(GeneralCellType cellType)
        {
            this.gerCellType = cellType;
        }
        internal KDMultilingualCellType KDMultilingualCellType
        {
            get
            {
                if (gerCellType is KDMultilingualCellType)
                {
                    return (KDMultilingualCellType)this.gerCellType;
                }
                else
                {
                    return new KDMultilingualCellType();
                }
            }
            set
            {
                this.gerCellType = value;
            }
        }

        ///	<summary>
        ///期望语种
        ///	</summary>
        public int LCID
        {
            get { return this.gerCellType is KDMultilingualCellType ? ((KDMultilingualCellType)this.gerCellType).LCID : 0; }
            set { if (this.gerCellType is KDMultilingualCellType) ((KDMultilingualCellType)this.gerCellType).LCID = value; }
        }

        /// <summary>
        /// 是否有效
        /// </summary>
        public override bool IsValid(object value)
        {
            // Replaces the base check on gerCellType. When gerCellType is some other cell type,
            // the call goes to a new KDMultilingualCellType whose IsValid returns true, so that
            // other type's own validation is not used.
            return this.KDMultilingualCellType.IsValid(value);
        }
    }
}
