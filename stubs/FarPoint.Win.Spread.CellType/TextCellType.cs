// Stand-in for the grid's text cell type: values shown as plain text, with casing, character set, length and password char.
using System;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;

namespace FarPoint.Win.Spread.CellType
{
    [Serializable]
    public class TextCellType : EditBaseCellType
    {
        public TextCellType()
        {
            MaxLength = 32767;
        }

        public CharacterCasing CharacterCasing { get; set; }
        public CharacterSet CharacterSet { get; set; }
        public HotkeyPrefix HotkeyPrefix { get; set; }
        /// <summary>
        /// The longest text accepted; 0 or less for no limit.
        /// </summary>
        public int MaxLength { get; set; }
        public bool Multiline { get; set; }
        /// <summary>
        /// When set, each character shows as this one.
        /// </summary>
        public char PasswordChar { get; set; }

        /// <summary>
        /// Text no longer than MaxLength, of characters in the set, is valid; other values are.
        /// </summary>
        public override bool IsValid(object value)
        {
            string text = value as string;
            return text == null || (text.Length <= Limit && text.All(Accepts));
        }

        /// <summary>
        /// The text cased, without characters outside the set, cut to MaxLength.
        /// </summary>
        public override object Parse(string value)
        {
            string text = Cased(new string((value ?? "").Where(Accepts).Take(Limit).ToArray()));
            return base.Parse(text);
        }

        protected override string FormatValue(object value)
        {
            string text = Cased(base.FormatValue(value));
            return PasswordChar == '\0' ? text : new string(PasswordChar, text.Length);
        }

        private int Limit
        {
            get { return MaxLength > 0 ? MaxLength : int.MaxValue; }
        }

        private bool Accepts(char c)
        {
            switch (CharacterSet)
            {
                case CharacterSet.Ascii:
                    return c < 128;
                case CharacterSet.Alpha:
                    return char.IsLetter(c);
                case CharacterSet.AlphaNumeric:
                    return char.IsLetterOrDigit(c);
                default:
                    return true;
            }
        }

        private string Cased(string text)
        {
            return CharacterCasing == CharacterCasing.Upper ? text.ToUpper() : CharacterCasing == CharacterCasing.Lower ? text.ToLower() : text;
        }
    }
}
