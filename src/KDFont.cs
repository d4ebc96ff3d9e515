/*
 * Wraps a System.Drawing.Font and lets callers change one attribute at a time. Font is immutable,
 * so every setter except KDSFont builds a new Font from the current one with that attribute
 * changed and replaces the stored instance. Getters read straight from the stored Font. The
 * internal constructors fall back to a default font when none is given: an 11-point regular face
 * whose family name comes from ResManager.LoadKDString.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib
{
    public class KDFont
    {
        private System.Drawing.Font mFont;         //文件字体
        internal KDFont()
        {
            mFont = new System.Drawing.Font(Kingdee.BOS.Resource.ResManager.LoadKDString("宋体", "002414030003070", Kingdee.BOS.Resource.SubSystemType.BOS, new object[0]), 11f, System.Drawing.FontStyle.Regular);
        }
        internal KDFont(System.Drawing.Font font)
        {
            mFont = font;
            // A null font is replaced with the same default the parameterless constructor uses, so
            // mFont starts out non-null on this path too.
            if (mFont == null)
            {
                mFont = new System.Drawing.Font(Kingdee.BOS.Resource.ResManager.LoadKDString("宋体", "002414030003070", Kingdee.BOS.Resource.SubSystemType.BOS, new object[0]), 11f, System.Drawing.FontStyle.Regular);
            }
        }
        public KDFont(System.Drawing.FontFamily fontName, float fontSize, System.Drawing.FontStyle stlye)
        {
            // The public constructors pass their arguments straight to Font. No default is
            // substituted on these paths.
            mFont = new System.Drawing.Font(fontName, fontSize, stlye);

        }
        public KDFont(string familyName, float fontSize, System.Drawing.FontStyle stlye)
        {
            mFont = new System.Drawing.Font(familyName, fontSize, stlye);

        }

        /// <summary>
        /// 返回或设置文件的字体
        /// </summary>
        public System.Drawing.Font KDSFont
        {
            get
            {
                return mFont;
            }
            set
            {
                // Takes the value as given, with no default substitution, unlike the internal
                // constructor.
                mFont = value;
            }
        }
        /// <summary>
        /// 返回或设置文件的字体样式是否设置为粗体
        /// </summary>
        public bool Bold
        {
            get
            {
                return mFont.Bold;
            }
            set
            {
                if (value)
                {
                    // Font(prototype, style) keeps the family, size and unit of the current font
                    // and changes only the style. OR adds Bold and AND with the complement clears
                    // it. For example, Bold|Italic becomes Italic when Bold is set to false, and
                    // the other flags are never touched.
                    mFont = new System.Drawing.Font(mFont, mFont.Style | System.Drawing.FontStyle.Bold);
                }
                else
                {
                    mFont = new System.Drawing.Font(mFont, mFont.Style & ~System.Drawing.FontStyle.Bold);
                }
            }
        }
        /// <summary>
        /// 返回或设置文件的字体样式是否设置为斜体
        /// </summary>
        public bool Italic
        {
            get
            {
                return mFont.Italic;
            }
            set
            {
                if (value)
                {
                    mFont = new System.Drawing.Font(mFont, mFont.Style | System.Drawing.FontStyle.Italic);
                }
                else
                {
                    mFont = new System.Drawing.Font(mFont, mFont.Style & ~System.Drawing.FontStyle.Italic);
                }
            }
        }
        /// <summary>
        /// 返回或设置文件的字体样式是否设置为删除线
        /// </summary>
        public bool Strikeout
        {
            get
            {
                return mFont.Strikeout;
            }
            set
            {
                if (value)
                {
                    mFont = new System.Drawing.Font(mFont, mFont.Style | System.Drawing.FontStyle.Strikeout);
                }
                else
                {
                    mFont = new System.Drawing.Font(mFont, mFont.Style & ~System.Drawing.FontStyle.Strikeout);
                }
            }
        }
        /// <summary>
        /// 返回或设置文件的字体样式是否设置为下划线
        /// </summary>
        public bool Underline
        {
            get
            {
                return mFont.Underline;
            }
            set
            {
                if (value)
                {
                    mFont = new System.Drawing.Font(mFont, mFont.Style | System.Drawing.FontStyle.Underline);
                }
                else
                {
                    mFont = new System.Drawing.Font(mFont, mFont.Style & ~System.Drawing.FontStyle.Underline);
                }
            }
        }
        /// <summary>
        /// 返回或设置文件的字体语言集
        /// </summary>
        public byte Charset
        {
            get
            {
                return mFont.GdiCharSet;
            }
            set
            {
                // Rebuilds the font with the same family, size, style and unit and the new GDI
                // character set.
                mFont = new System.Drawing.Font(mFont.FontFamily, mFont.Size, mFont.Style, mFont.Unit, value);

            }
        }
        /// <summary>
        /// 返回或设置文件的字体名
        /// </summary>
        public string Name
        {
            get
            {
                return mFont.Name;
            }
            set
            {
                // This rebuild passes only the name, size and style, so the unit and character set
                // come from that Font constructor's defaults rather than from the current font.
                mFont = new System.Drawing.Font(value, mFont.Size, mFont.Style);
            }
        }
        /// <summary>
        /// 返回或设置文件的字体大小
        /// </summary>
        public float Size
        {
            get
            {
                return mFont.Size;
            }
            set
            {
                // Uses the same three-argument rebuild as Name, keeping the current name.
                mFont = new System.Drawing.Font(mFont.Name, value, mFont.Style);
            }
        }
    }
}
