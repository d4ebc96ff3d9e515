/*
 * Adapts a FarPoint TextCellType to the KDBaseFormat family of cell formats. Most properties read
 * and write the wrapped cell type directly, and Format and IsValid pass their work to it. The one
 * translated property maps Spread's CharacterSet values to and from the KDSEnums character-set
 * enum.
 */
using FarPoint.Win.Spread.CellType;
using Kingdee.BOS.KDSReportCommon.Enums;
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Text;
using FarPoint.Win;
using FarPoint.Win.Spread;
using KDSEnums = Kingdee.BOS.KDSReportCommon.Enums.KDSEnums;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    [Serializable]
    public class KDTextFormat : KDBaseFormat
    {
        private TextCellType txtCellType;
        public KDTextFormat()
        {
            txtCellType = new TextCellType();
        }

        /// <summary>
        /// Uses the given cell type by reference, so later property changes also affect whoever
        /// else holds that instance.
        /// </summary>
        public KDTextFormat(TextCellType tCellType)
        {
            txtCellType = tCellType;
        }

        /// <summary>
        /// After a new cell type is assigned here, every property, Format and IsValid act on the
        /// new one.
        /// </summary>
        internal TextCellType KDSTextCellType
        {
            get
            {
                return txtCellType;
            }
            set
            {
                txtCellType = value;
            }
        }
        public CharacterCasing CharacterCasing
        {
            get
            {
                return txtCellType.CharacterCasing;
            }
            set
            {
                txtCellType.CharacterCasing = value;
            }
        }
        /// <summary>
        /// Four pairs map both ways: Ascii and AscII, AlphaNumeric and DoubleByte, Unicode and
        /// Unicode, Alpha and Outlook.
        /// </summary>
        public KDSEnums.enumXlCharacterSet KDTextCharacterSet
        {
            get
            {
                switch (txtCellType.CharacterSet)
                {
                    case CharacterSet.Ascii:
                        return KDSEnums.enumXlCharacterSet.AscII;
                    case CharacterSet.AlphaNumeric:
                        return KDSEnums.enumXlCharacterSet.DoubleByte;
                    case CharacterSet.Unicode:
                        return KDSEnums.enumXlCharacterSet.Unicode;
                    case CharacterSet.Alpha:
                        return KDSEnums.enumXlCharacterSet.Outlook;
                }
                // Any CharacterSet outside the four mapped values reads as Unicode.
                return KDSEnums.enumXlCharacterSet.Unicode;
            }
            set
            {
                switch (value)
                {
                    case KDSEnums.enumXlCharacterSet.AscII:
                        txtCellType.CharacterSet = CharacterSet.Ascii;
                        break;
                    case KDSEnums.enumXlCharacterSet.DoubleByte:
                        txtCellType.CharacterSet = CharacterSet.AlphaNumeric;
                        break;
                    case KDSEnums.enumXlCharacterSet.Unicode:
                        txtCellType.CharacterSet = CharacterSet.Unicode;
                        break;
                    case KDSEnums.enumXlCharacterSet.Outlook:
                        txtCellType.CharacterSet = CharacterSet.Alpha;
                        break;
                    // Any other enum value leaves the current character set unchanged. For
                    // example, if the set was Ascii, the getter still returns AscII afterwards.
                    default:
                        break;
                }
            }
        }
        public HotkeyPrefix HotkeyPrefix
        {
            get
            {
                return txtCellType.HotkeyPrefix;
            }
            set
            {
                txtCellType.HotkeyPrefix = value;
            }
        }
        public int MaxLength
        {
            get
            {
                return txtCellType.MaxLength;
            }
            set
            {
                txtCellType.MaxLength = value;
            }
        }
        public bool Multiline
        {
            get
            {
                return txtCellType.Multiline;
            }
            set
            {
                txtCellType.Multiline = value;
            }
        }
        public char PasswordChar
        {
            get
            {
                return txtCellType.PasswordChar;
            }
            set
            {
                txtCellType.PasswordChar = value;
            }
        }
        /// <summary>
        /// Overrides the base WordWrap so that the value lives on the Spread cell type itself.
        /// </summary>
        public override bool WordWrap
        {
            get
            {
                return txtCellType.WordWrap;
            }
            set
            {
                txtCellType.WordWrap = value;
            }
        }

        /// <summary>
        /// The result is a new KDTextFormat over a copy of the Spread cell type.
        /// </summary>
        public override Object Clone()
        {
            return new KDTextFormat((TextCellType)txtCellType.Clone());
        }

        /// <summary>
        /// The text shown for a value is whatever the wrapped cell type produces. Its settings,
        /// such as CharacterCasing, apply here as Spread applies them.
        /// </summary>
        public override string Format(object obj)
        {
            return txtCellType.Format(obj);
        }

        /// <summary>
        /// Validity is judged entirely by the wrapped cell type's rules, such as its MaxLength and
        /// character set.
        /// </summary>
        public override bool IsValid(object value)
        {
            return txtCellType.IsValid(value);
        }
    }
}
