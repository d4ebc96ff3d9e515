// Stand-in for the grid's base cell type: turns a cell's value into text, paints it and saves its settings.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace FarPoint.Win.Spread.CellType
{
    [Serializable]
    public class BaseCellType : ICellType, IEditor
    {
        public virtual void CancelEditing()
        {
        }

        /// <summary>
        /// Reads back, from the reader's current element, the attributes Serialize wrote; a missing attribute
        /// keeps the setting as it is.
        /// </summary>
        public virtual bool Deserialize(XmlNodeReader r)
        {
            foreach (PropertyInfo setting in Settings())
            {
                string text = r.GetAttribute(setting.Name);
                if (text != null)
                {
                    setting.SetValue(this, setting.PropertyType == typeof(string[])
                        ? text.Split('\n') : TypeDescriptor.GetConverter(setting.PropertyType).ConvertFromInvariantString(text));
                }
            }
            return true;
        }

        /// <summary>
        /// The text the cell shows for a value; null gives "".
        /// </summary>
        public virtual string Format(object obj)
        {
            return obj == null || obj is DBNull ? "" : Convert.ToString(obj, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Null: the grid edits the cell in its own text box.
        /// </summary>
        public virtual Control GetEditorControl(Control parent, Appearance appearance, float zoomFactor)
        {
            return null;
        }

        protected virtual void InitializeEditorControl(Control control, Appearance appearance, float zoomFactor)
        {
            control.Font = ZoomedFont(appearance?.Font, zoomFactor);
        }

        public virtual bool IsValid(object value)
        {
            return true;
        }

        /// <summary>
        /// Draws Format(value) in the rectangle in the appearance's font and colour (a negative number in red when the
        /// cell type says so), on one line unless it wraps words; General alignment puts numbers right and other
        /// values left, and text at the bottom.
        /// </summary>
        public virtual void PaintCell(Graphics g, Rectangle r, Appearance appearance, object value, bool isSelected, bool isLocked, float zoomFactor)
        {
            double number;
            bool isNumber = TryNumber(value, out number);
            EditBaseCellType edit = this as EditBaseCellType;
            CellHorizontalAlignment align = appearance == null ? CellHorizontalAlignment.General : appearance.HorizontalAlignment;
            if (align == CellHorizontalAlignment.General)
            {
                align = isNumber ? CellHorizontalAlignment.Right : CellHorizontalAlignment.Left;
            }
            CellVerticalAlignment vertical = appearance == null ? CellVerticalAlignment.General : appearance.VerticalAlignment;
            Color color = edit != null && edit.NegativeRed && number < 0 ? Color.Red
                : appearance == null || appearance.ForeColor.IsEmpty ? Color.Black : appearance.ForeColor;
            using (Font font = ZoomedFont(appearance?.Font, zoomFactor))
            using (StringFormat format = new StringFormat(edit != null && edit.WordWrap ? StringFormatFlags.LineLimit : StringFormatFlags.NoWrap))
            using (Brush brush = new SolidBrush(color))
            {
                format.Alignment = align == CellHorizontalAlignment.Right ? StringAlignment.Far
                    : align == CellHorizontalAlignment.Center ? StringAlignment.Center : StringAlignment.Near;
                format.LineAlignment = vertical == CellVerticalAlignment.Top ? StringAlignment.Near
                    : vertical == CellVerticalAlignment.Center ? StringAlignment.Center : StringAlignment.Far;
                g.DrawString(Format(value), font, brush, r, format);
            }
        }

        /// <summary>
        /// Writes the settings of the grid's cell types (simple values, colours, fonts and string lists) as
        /// attributes of the element the caller opened; unset (null) settings are left out.
        /// </summary>
        public virtual bool Serialize(XmlTextWriter w)
        {
            foreach (PropertyInfo setting in Settings())
            {
                object value = setting.GetValue(this);
                if (value != null)
                {
                    w.WriteAttributeString(setting.Name, value is string[] ? string.Join("\n", (string[])value)
                        : TypeDescriptor.GetConverter(setting.PropertyType).ConvertToInvariantString(value));
                }
            }
            return true;
        }

        public virtual void StartEditing(EventArgs e, bool selectAll, bool autoClipboard)
        {
        }

        public virtual bool StopEditing()
        {
            return true;
        }

        /// <summary>
        /// The class name: the library tells cell types apart by it.
        /// </summary>
        public override string ToString()
        {
            return GetType().Name;
        }

        /// <summary>
        /// Copies the settings Serialize would write from another cell type of the same kind.
        /// </summary>
        protected void CopySettings(BaseCellType source)
        {
            foreach (PropertyInfo setting in Settings())
            {
                setting.SetValue(this, setting.GetValue(source));
            }
        }

        /// <summary>
        /// A number held as one of the numeric types (text is not read here).
        /// </summary>
        protected static bool TryNumber(object value, out double number)
        {
            bool numeric = IsNumber(value);
            number = numeric ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : 0;
            return numeric;
        }

        internal static bool IsNumber(object value)
        {
            TypeCode code = Convert.GetTypeCode(value);
            return code >= TypeCode.SByte && code <= TypeCode.Decimal;
        }

        private static Font ZoomedFont(Font font, float zoomFactor)
        {
            font = font ?? Control.DefaultFont;
            return new Font(font.FontFamily, font.Size * zoomFactor, font.Style);
        }

        /// <summary>
        /// The public read-write properties the grid's cell types declare that text can hold.
        /// </summary>
        private IEnumerable<PropertyInfo> Settings()
        {
            return GetType().GetProperties().Where(p => p.DeclaringType.Namespace == typeof(BaseCellType).Namespace
                && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0
                && (p.PropertyType == typeof(string[]) || TypeDescriptor.GetConverter(p.PropertyType).CanConvertFrom(typeof(string))));
        }
    }
}
