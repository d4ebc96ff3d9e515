// Stand-in for the FarPoint grid's named style: a style kept by name in the workbook, read and written as a Style XML element.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml;
using FarPoint.Win.Spread.CellType;

namespace FarPoint.Win.Spread
{
    public class NamedStyle : StyleInfo
    {
        public string Name { get; set; }

        /// <summary>
        /// Writes a Style element with the settings as attributes and the cell type as a CellType child element.
        /// </summary>
        public bool Serialize(XmlTextWriter writer)
        {
            writer.WriteStartElement("Style");
            Write(writer, "Name", Name);
            Write(writer, "Parent", Parent);
            Write(writer, "BackColor", ColorText(backColor));
            Write(writer, "ForeColor", ColorText(foreColor));
            Write(writer, "Font", font == null ? null : new FontConverter().ConvertToInvariantString(font));
            Write(writer, "HorizontalAlignment", horizontalAlignment?.ToString());
            Write(writer, "VerticalAlignment", verticalAlignment?.ToString());
            Write(writer, "Locked", locked?.ToString());
            if (cellType is BaseCellType type)
            {
                writer.WriteStartElement("CellType");
                writer.WriteAttributeString("Type", type.GetType().FullName + ", " + type.GetType().Assembly.GetName().Name);
                type.Serialize(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            return true;
        }

        /// <summary>
        /// Reads the Style element the reader stands on; false when it stands on none.
        /// </summary>
        public bool Deserialize(XmlNodeReader reader)
        {
            if (reader.NodeType != XmlNodeType.Element || reader.Name != "Style")
            {
                return false;
            }
            Name = reader.GetAttribute("Name");
            Parent = reader.GetAttribute("Parent");
            backColor = ReadColor(reader.GetAttribute("BackColor"));
            foreColor = ReadColor(reader.GetAttribute("ForeColor"));
            string text = reader.GetAttribute("Font");
            font = text == null ? null : (Font)new FontConverter().ConvertFromInvariantString(text);
            text = reader.GetAttribute("HorizontalAlignment");
            horizontalAlignment = text == null ? null : (CellHorizontalAlignment?)Enum.Parse(typeof(CellHorizontalAlignment), text);
            text = reader.GetAttribute("VerticalAlignment");
            verticalAlignment = text == null ? null : (CellVerticalAlignment?)Enum.Parse(typeof(CellVerticalAlignment), text);
            text = reader.GetAttribute("Locked");
            locked = text == null ? null : (bool?)bool.Parse(text);
            if (reader.IsEmptyElement)
            {
                return true;
            }
            int depth = reader.Depth;
            while (reader.Read() && reader.Depth > depth)
            {
                if (reader.NodeType == XmlNodeType.Element && reader.Name == "CellType")
                {
                    var type = (BaseCellType)Activator.CreateInstance(FindType(reader.GetAttribute("Type")));
                    type.Deserialize(reader);
                    cellType = type;
                }
            }
            return true;
        }

        private static Type FindType(string name)
        {
            return Type.GetType(name) ?? AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(name.Split(',')[0].Trim())).First(t => t != null);
        }

        private static void Write(XmlTextWriter writer, string name, string value)
        {
            if (value != null)
            {
                writer.WriteAttributeString(name, value);
            }
        }

        private static string ColorText(Color? color)
        {
            return color == null ? null : color.Value.IsNamedColor ? color.Value.Name : color.Value.ToArgb().ToString("X8");
        }

        private static Color? ReadColor(string text)
        {
            if (text == null)
            {
                return null;
            }
            return int.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int argb) && text.Length == 8
                ? Color.FromArgb(argb) : Color.FromName(text);
        }
    }

    /// <summary>
    /// The named styles of a workbook; names are unique, case ignored.
    /// </summary>
    public class NamedStyleCollection : IEnumerable
    {
        private readonly List<NamedStyle> styles = new List<NamedStyle>();

        public NamedStyle this[string name] => styles.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// A style with the name of one already kept replaces it.
        /// </summary>
        public void Add(NamedStyle style)
        {
            styles.Remove(this[style.Name]);
            styles.Add(style);
        }

        public void Remove(NamedStyle style)
        {
            styles.Remove(style);
        }

        public void Clear()
        {
            styles.Clear();
        }

        public bool Contains(NamedStyle style)
        {
            return styles.Contains(style) || this[style.Name] != null;
        }

        public IEnumerator GetEnumerator()
        {
            return styles.GetEnumerator();
        }
    }
}
