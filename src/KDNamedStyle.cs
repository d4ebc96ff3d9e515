/*
 * Wraps a Spread NamedStyle: every property reads and writes straight through to the wrapped
 * object, so changes show wherever that same object is used. KDNamedStyles reads the internal
 * NamedStyle property to add the wrapped style to the control's collection or remove it.
 */
using FarPoint.Win.Spread;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    /// <summary>
    /// 将命名样式添加到 SpreadWorkbook。 然后可以将命名样式应用于单元格、行和列。
    /// </summary>
    public class KDNamedStyle
    {
        /// <summary>
        /// Set once by a constructor and never replaced.
        /// </summary>
        private NamedStyle _namedStyle;
        internal NamedStyle NamedStyle
        {
            get { return _namedStyle; }
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        public KDNamedStyle()
        {
            // A new, unnamed style; set Name before it is added to a workbook.
            _namedStyle = new NamedStyle();
        }
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="style"></param>
        public KDNamedStyle(NamedStyle style)
        {
            // The given object is stored as it is, so property changes go to that same style.
            _namedStyle = style;
        }

        /// <summary>
        /// 获取或设置样式的名称
        /// </summary>
        public string Name
        {
            get { return _namedStyle.Name; }
            set { _namedStyle.Name = value; }
        }
        
        /// <summary>
        /// 获取或设置此单元格的文本的字体。
        /// </summary>
        public System.Drawing.Font Font
        {
            get { return _namedStyle.Font; }
            set { _namedStyle.Font = value; }
        }
        
        /// <summary>
        /// 获取或设置单元格的前景色。
        /// </summary>
        public System.Drawing.Color ForeColor
        {
            get { return _namedStyle.ForeColor; }
            set { _namedStyle.ForeColor = value; }
        }

        /// <summary> 
        /// 获取或设置单元格的背景颜色。
        /// </summary>
        public System.Drawing.Color BackColor
        {
            get { return _namedStyle.BackColor; }
            set { _namedStyle.BackColor = value; }
        }

        /// <summary>
        /// 获取或设置一个值来指示单元格是否应该被锁定。
        /// </summary>
        public bool Locked
        {
            get { return _namedStyle.Locked; }
            set { _namedStyle.Locked = value; }
        }
    }
}
