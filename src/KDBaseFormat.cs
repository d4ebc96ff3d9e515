/*
 * Holds one FarPoint EditBaseCellType and exposes its display settings and its edit, format, parse
 * and validation calls as members of a format object. Most members pass straight through to that
 * cell type. Clone, Format, Parse, IsValid and WordWrap are virtual, so derived formats can
 * redirect them to a cell type of their own.
 */
using System;
using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    /// <summary>
    /// 基础格式
    /// </summary>
    [Serializable]
    public class KDBaseFormat
    {
        /// <summary>
        /// In KDGeneralFormat and its subclasses this field keeps the object made by the
        /// parameterless constructor, separate from their gerCellType. They redirect only WordWrap,
        /// Format, IsValid and Clone, so NullDisplay, ReadOnly, TextOrientation, TextRotationAngle,
        /// Parse and the editing calls still act on this object.
        /// </summary>
        private EditBaseCellType baseCellType;

        public KDBaseFormat()
        {
            this.baseCellType = new EditBaseCellType();
        }

        public KDBaseFormat(EditBaseCellType cellType)
        {
            // A null or EmptyCellType argument is replaced by a GeneralCellType, so this
            // constructor never stores null.
            if (cellType == null || cellType is EmptyCellType)
            {
                cellType = new GeneralCellType();
            }
            baseCellType = cellType;
        }

        /// <summary>
        /// Internal, so code in this assembly can swap the wrapped cell type; unlike the
        /// constructor, the setter stores null as given.
        /// </summary>
        internal EditBaseCellType KDSBaseCellType
        {
            get { return baseCellType; }
            set { this.baseCellType = value; }
        }

        /// <summary>
        /// 空值显示
        /// </summary>
        public string NullDisplay
        {
            get { return this.baseCellType.NullDisplay; }
            set { this.baseCellType.NullDisplay = value; }
        }
        /// <summary>
        /// 是否只读
        /// </summary>
        public bool ReadOnly
        {
            get { return this.baseCellType.ReadOnly; }
            set { this.baseCellType.ReadOnly = value; }
        }
        /// <summary>
        /// 文字横向或纵向
        /// </summary>
        public TextOrientation TextOrientation
        {
            get { return this.baseCellType.TextOrientation; }
            set { this.baseCellType.TextOrientation = value; }
        }
        /// <summary>
        /// 旋转角度
        /// </summary>
        public double TextRotationAngle
        {
            get { return this.baseCellType.TextRotationAngle; }
            set { this.baseCellType.TextRotationAngle = value; }
        }

        /// <summary>
        /// 是否折行
        /// </summary>
        public virtual bool WordWrap
        {
            get { return this.baseCellType.WordWrap; }
            set { this.baseCellType.WordWrap = value; }
        }

        /// <summary>
        /// 取消编辑，单元格回到原始数据显示
        /// </summary>
        public void CancelEditing()
        {
            baseCellType.CancelEditing();
        }

        /// <summary>
        /// 克隆
        /// </summary>
        public virtual object Clone()
        {
            // A new format over a clone of the wrapped cell type; each format class returns its own.
            return new KDBaseFormat((EditBaseCellType)this.baseCellType.Clone());
        }

        /// <summary>
        /// 格式化
        /// </summary>
        public virtual string Format(object obj)
        {
            return this.baseCellType.Format(obj);
        }
        /// <summary>
        /// 解析
        /// </summary>
        public virtual object Parse(string value)
        {
            return baseCellType.Parse(value);
        }
        /// <summary>
        /// 是否有效
        /// </summary>
        public virtual bool IsValid(object value)
        {
            return this.baseCellType.IsValid(value);
        }
        /// <summary>
        /// 停止编辑，校验数据
        /// </summary>
        public bool StopEditing()
        {
            return this.baseCellType.StopEditing();
        }
    }
}
