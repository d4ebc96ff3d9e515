// Stand-in for the grid's mask cell type: fills a value's characters into the placeholders of a mask.
using System;
using System.Linq;
using System.Text;

namespace FarPoint.Win.Spread.CellType
{
    /// <summary>
    /// Mask placeholders: '#' a digit, '?' a letter, 'A' a letter or digit, 'C' or any character listed in
    /// CustomMaskCharacters any character; other mask characters are shown as they are.
    /// </summary>
    [Serializable]
    public class MaskCellType : EditBaseCellType
    {
        public MaskCellType()
        {
            MaskChar = '_';
        }

        public string[] CustomMaskCharacters { get; set; }
        public string Mask { get; set; }
        /// <summary>
        /// Shown in placeholders the value does not fill.
        /// </summary>
        public char MaskChar { get; set; }

        /// <summary>
        /// Each character of the value fits its placeholder and there are no more than placeholders.
        /// </summary>
        public override bool IsValid(object value)
        {
            if (value == null || string.IsNullOrEmpty(Mask))
            {
                return true;
            }
            string text = Parse(value.ToString()) as string ?? "";
            string slots = new string(Mask.Where(IsPlaceholder).ToArray());
            return text.Length <= slots.Length && text.Select((c, i) => slots[i] == '#' ? char.IsDigit(c)
                : slots[i] == '?' ? char.IsLetter(c) : slots[i] != 'A' || char.IsLetterOrDigit(c)).All(fits => fits);
        }

        /// <summary>
        /// Text laid out by the mask gives back the characters in its placeholders; other text itself.
        /// </summary>
        public override object Parse(string value)
        {
            if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(Mask) || value.Length != Mask.Length
                || value.Where((c, i) => !IsPlaceholder(Mask[i]) && c != Mask[i]).Any())
            {
                return base.Parse(value);
            }
            return base.Parse(new string(value.Where((c, i) => IsPlaceholder(Mask[i]) && c != MaskChar).ToArray()));
        }

        protected override string FormatValue(object value)
        {
            string text = base.FormatValue(value);
            if (string.IsNullOrEmpty(Mask))
            {
                return text;
            }
            text = Parse(text) as string ?? "";
            StringBuilder masked = new StringBuilder();
            int next = 0;
            foreach (char m in Mask)
            {
                masked.Append(!IsPlaceholder(m) ? m : next < text.Length ? text[next++] : MaskChar);
            }
            return masked.ToString();
        }

        private bool IsPlaceholder(char c)
        {
            return "#?AC".IndexOf(c) >= 0 || (CustomMaskCharacters != null && CustomMaskCharacters.Any(s => s.IndexOf(c) >= 0));
        }
    }
}
