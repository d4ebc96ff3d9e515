/*
 * Exposes the spreadsheet control's drag-fill-completed event data through read-only properties:
 * the filled block's row and column bounds, the copy count, the data-only flag and the fill
 * direction. The FarPoint arguments given to the constructor are kept, and each property reads
 * from them when it is called, so nothing is copied or cached. Only Direction converts anything,
 * translating the FarPoint FillDirection into the KDFillDirection enum.
 */
using System;

namespace Kingdee.BOS.WinForm.KDS20Lib.EventArgs
{
    /// <summary>
    /// Represents 参数传递
    /// </summary>
    public class KDDragFillBlockCompletedEventArgs
    {
        /// <summary>
        /// Stored exactly as passed; a null argument is accepted here and only fails with
        /// NullReferenceException when a property is first read.
        /// </summary>
        private FarPoint.Win.Spread.DragFillBlockCompletedEventArgs dragFillBlockCompletedEventArgs;

        public KDDragFillBlockCompletedEventArgs(FarPoint.Win.Spread.DragFillBlockCompletedEventArgs e)
        {
            this.dragFillBlockCompletedEventArgs = e;
        }

        /// <summary>
        /// 开始拖动列
        /// </summary>
        public int ColumnBegin
        {
            get { return this.dragFillBlockCompletedEventArgs.ColumnBegin; }
        }

        /// <summary>
        /// 结束列
        /// </summary>
        public int ColumnEnd
        {
            get { return this.dragFillBlockCompletedEventArgs.ColumnEnd; }
        }

        /// <summary>
        /// Gets a value indicating whether the drag fill operation was data only.
        /// </summary>
        public bool DataOnly
        {
            get { return this.dragFillBlockCompletedEventArgs.DataOnly; }
        }

        /// <summary>
        /// 拖动方向
        /// </summary>
        public Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.KDFillDirection Direction
        {
            get {
                // Down is preset so that a FarPoint direction matching none of the cases below
                // still yields Down instead of an unassigned result.
                Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.KDFillDirection fillDirection = Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.KDFillDirection.Down;
                // Each case maps to the KD value of the same name, for example FillDirection.Up
                // gives KDFillDirection.Up.
                switch (this.dragFillBlockCompletedEventArgs.Direction)
                {
                    case FarPoint.Win.Spread.FillDirection.Left:
                        fillDirection = Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.KDFillDirection.Left;
                        break;
                    case FarPoint.Win.Spread.FillDirection.Right:
                        fillDirection = Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.KDFillDirection.Right;
                        break;
                    case FarPoint.Win.Spread.FillDirection.Up:
                        fillDirection = Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.KDFillDirection.Up;
                        break;
                    case FarPoint.Win.Spread.FillDirection.Down:
                        fillDirection = Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.KDFillDirection.Down;
                        break;
                }
                return fillDirection;
            }
        }

        /// <summary>
        /// 拖动自动填充当数量以被复制
        /// </summary>
        public int NumberToCopy
        {
            get { return this.dragFillBlockCompletedEventArgs.NumberToCopy; }
        }

        /// <summary>
        /// 开始拖动行
        /// </summary>
        public int RowBegin
        {
            get { return this.dragFillBlockCompletedEventArgs.RowBegin; }
        }

        /// <summary>
        ///拖动结束行
        /// </summary>
        public int RowEnd
        {
            get { return this.dragFillBlockCompletedEventArgs.RowEnd; }
        }

    }
}
