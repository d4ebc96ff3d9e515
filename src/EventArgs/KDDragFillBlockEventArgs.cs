/*
 * Wraps the FarPoint arguments of a drag-fill about to take place. The block bounds, copy count
 * and fill direction are read-only, while Cancel and DataOnly can also be written. Every property
 * reads or writes the wrapped instance directly, so a handler's changes land in the object passed
 * to the constructor rather than in a copy.
 */
using System;

namespace Kingdee.BOS.WinForm.KDS20Lib.EventArgs
{
    /// <summary>
    /// Represents 参数传递
    /// </summary>
    public class KDDragFillBlockEventArgs
    {
        /// <summary>
        /// Held by reference and never replaced; a null passed in only fails on the first property
        /// access.
        /// </summary>
        private FarPoint.Win.Spread.DragFillBlockEventArgs dragFillBlockEventArgs;

        public KDDragFillBlockEventArgs(FarPoint.Win.Spread.DragFillBlockEventArgs e)
        {
            dragFillBlockEventArgs = e;
        }

        /// <summary>
        /// 是否取消复制粘贴
        /// </summary>
        public bool Cancel
        {
            get { return this.dragFillBlockEventArgs.Cancel; }
            // Writes through to the wrapped FarPoint arguments, so anything holding that same
            // instance sees the new Cancel value.
            set { this.dragFillBlockEventArgs.Cancel = value; }
        }

        /// <summary>
        /// /开始列
        /// </summary>
        public int ColumnBegin
        {
            get { return this.dragFillBlockEventArgs.ColumnBegin; }
        }

        /// <summary>
        /// 结束列
        /// </summary>
        public int ColumnEnd
        {
            get { return this.dragFillBlockEventArgs.ColumnEnd; }
        }

        /// <summary>
        /// 粘贴内容也设置字体、边框等
        /// </summary>
        public bool DataOnly
        {
            get { return this.dragFillBlockEventArgs.DataOnly; }
            set { this.dragFillBlockEventArgs.DataOnly = value; }
        }

        /// <summary>
        /// 粘贴方向
        /// </summary>
        public Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.KDFillDirection Direction
        {
            get {
                // Uses the same mapping as the completed-fill wrapper, written as direct returns;
                // the default branch sends any other FarPoint value to Down.
                switch (this.dragFillBlockEventArgs.Direction)
                {
                    case FarPoint.Win.Spread.FillDirection.Down:
                        return Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.KDFillDirection.Down;
                    case FarPoint.Win.Spread.FillDirection.Left:
                        return Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.KDFillDirection.Left;
                    case FarPoint.Win.Spread.FillDirection.Right:
                        return Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.KDFillDirection.Right;
                    case FarPoint.Win.Spread.FillDirection.Up:
                        return Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.KDFillDirection.Up;
                    default:
                        return Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.KDFillDirection.Down; 
                }
            }
        }

        /// <summary>
        /// 拖动自动填充当数量以被复制
        /// </summary>
        public int NumberToCopy
        {
            get { return this.dragFillBlockEventArgs.NumberToCopy; }
        }

        /// <summary>
        /// 开始行
        /// </summary>
        public int RowBegin
        {
            get { return this.dragFillBlockEventArgs.RowBegin; }
        }

        /// <summary>
        ///结束行
        /// </summary>
        public int RowEnd
        {
            get { return this.dragFillBlockEventArgs.RowEnd; }
        }
    }
}
