/*
 * Exposes the name of the changed property from FarPoint sheet-view property-change arguments,
 * read from the wrapped instance each time it is asked for.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib
{
    /// <summary>
    /// 表单属性修改
    /// </summary>
    public class KDSheetPropertyChangeEventArgs
    {
        private FarPoint.Win.Spread.SheetViewPropertyChangeEventArgs eventArgs;
        public KDSheetPropertyChangeEventArgs(FarPoint.Win.Spread.SheetViewPropertyChangeEventArgs e)
        {
            this.eventArgs = e;
        }

        /// <summary>
        /// 属性名
        /// </summary>
        public string PropertyName
        {
            get { return this.eventArgs.PropertyName; }
        }
    }
}
