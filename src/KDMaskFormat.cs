/*
 * Adapts a Spread MaskCellType to the KDBaseFormat contract. Properties read and write the wrapped
 * cell type directly, and Format, IsValid and Clone pass their work to it. The mask string, the
 * placeholder character and the custom mask characters live only in that object.
 */
using System;
using FarPoint.Win.Spread.CellType;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    [Serializable]
    public class KDMaskFormat : KDBaseFormat
    {
        private MaskCellType maskCellType;

        public KDMaskFormat()
        {
            maskCellType = new MaskCellType();
        }
        public KDMaskFormat(MaskCellType mCellType)
        {
            // Keeps the given cell type by reference, so the caller and this wrapper see each
            // other's changes.
            maskCellType = mCellType;
        }
        internal MaskCellType KDSMaskCellType
        {
            get
            {
                return maskCellType;
            }
            set
            {
                // Replacing the object here changes what every public member reads and writes from
                // then on.
                maskCellType = value;
            }
        }
        /// <summary>
        /// 获取或设置自定义掩码
        /// </summary>
        public virtual string[] CustomMaskCharacters
        {
            get
            {
                return maskCellType.CustomMaskCharacters;
            }
            set
            {
                maskCellType.CustomMaskCharacters = value;
            }
        }
        /// <summary>
        /// 获取或设置掩模字符串
        /// </summary>
        public string Mask
        {
            get
            {
                return maskCellType.Mask;
            }
            set
            {
                maskCellType.Mask = value;
            }
        }
        /// <summary>
        /// 获取或设置掩模占位符
        /// </summary>
        public char MaskChar
        {
            get
            {
                return maskCellType.MaskChar;
            }
            set
            {
                maskCellType.MaskChar = value;
            }
        }
        /// <summary>
        /// 当文本超出单元格宽度时，是否自动换行， true自动换行
        /// </summary>
        public override bool WordWrap
        {
            get
            {
                return maskCellType.WordWrap;
            }
            set
            {
                maskCellType.WordWrap = value;
            }
        }
        /// <summary>
        /// 创建并返回该类型作为新单元格类型的实例的拷贝。
        /// </summary>
        /// <returns>拷贝单元格类型</returns>
        public override object Clone()
        {
            // Uses the cell type's own Clone, so the new wrapper gets its own MaskCellType instead
            // of sharing this one.
            return new KDMaskFormat((MaskCellType)maskCellType.Clone());
        }
        /// <summary>
        /// 将数据格式显示在Spread（控件格式）
        /// </summary>
        /// <param name="obj">需要设置的单元格值</param>
        /// <returns>返回：用户屏幕上显示的文本</returns>
        public override string Format(object obj)
        {
            return maskCellType.Format(obj);
        }
        /// <summary>
        /// 判断指定的值是否有效
        /// </summary>
        /// <param name="value">存储在单元格中值</param>
        /// <returns>无效返回false</returns>
        public override bool IsValid(object value)
        {
            // Validity follows the mask rules held by the cell type. No extra values are accepted
            // here.
            return maskCellType.IsValid(value);
        }
    }
}
