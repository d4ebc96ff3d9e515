using System;
using FarPoint.Win.Spread.CellType;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    /// <summary>
    /// Stored in a cell's Tag. It is Serializable so it can travel with copied cell data.
    /// </summary>
    [Serializable]
    public class KDCellTag
    {
        /// <summary>
        /// 获取或设置全局 属性列计算的值
        /// </summary>
        public Object Value { get; set; }

        /// <summary>
        /// 保存单元格修改前的值（单选）
        /// </summary>        
        public object OldValue { get; set; }

        /// <summary>
        /// 获取或设置全局 属性列的Item属性
        /// </summary>
        public String Item { get; set; }

        /// <summary>
        /// 获取或设置全局 属性列的动态公式
        /// </summary>
        public String Formula { get; set; }

        /// <summary>
        /// 记录Undo或Redo之前模板上字段的值
        /// </summary>        
        public object OldTag { get; set; }

        /// <summary>
        /// 设计期保存单元格的原始控件类型，方便下次刷新的时候恢复
        /// </summary>
        public ICellType OriginalCellType { get; set; }

        public override String ToString()
        {
            // A null Value shows as an empty string rather than throwing.
            if (Value != null)
            {
                return Value.ToString();
            }
            return string.Empty;
        }
    }
}
