// Stand-in for the grid's XML persistence: one format of its own for workbooks, single sheets and data models.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;
using FarPoint.CalcEngine;
using FarPoint.Win.Spread.Model;

namespace FarPoint.Win.Spread
{
    /// <summary>
    /// A document is Root/Presentation (named styles, then per sheet its name, settings, rows, columns, spans and
    /// cell styles under StyleModels) and Root/Data (per sheet, at the same position, its data model: sizes and
    /// Cells with values, formulas, notes and tags). Values and tags other than text, numbers and dates are kept
    /// in binary form when they can be.
    /// </summary>
    internal static class SpreadXml
    {
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        private static readonly string[] SheetSettings =
        {
            "FrozenRowCount", "FrozenColumnCount", "Protect", "Visible", "DisplayZero", "ColumnHeaderVisible",
            "RowHeaderVisible", "ZoomFactor", "AllowNoteEdit", "OperationMode"
        };

        internal static bool Save(FpSpread spread, Stream stream, bool dataOnly)
        {
            Write(stream, "Spread", spread.NamedStyles, spread.Tag, spread.Sheets.Cast<SheetView>().ToList(), dataOnly);
            return true;
        }

        internal static bool Save(FpSpread spread, string fileName, bool dataOnly)
        {
            using (FileStream stream = File.Create(fileName))
            {
                return Save(spread, stream, dataOnly);
            }
        }

        /// <summary>
        /// A document of the one sheet, with the named styles it can use (its workbook's, else its own).
        /// </summary>
        internal static bool Save(SheetView sheet, Stream stream, string root, bool dataOnly)
        {
            Write(stream, root, sheet.FpSpread?.NamedStyles ?? sheet.NamedStyles, null, new[] { sheet }, dataOnly);
            return true;
        }

        internal static bool Save(SheetView sheet, string fileName, bool dataOnly)
        {
            using (FileStream stream = File.Create(fileName))
            {
                return Save(sheet, stream, "Spread", dataOnly);
            }
        }

        /// <summary>
        /// The sheet as a document text, and a new sheet of the type read from such a text (a deep copy).
        /// </summary>
        internal static string ToXml(SheetView sheet, string root)
        {
            MemoryStream stream = new MemoryStream();
            Save(sheet, stream, root, false);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        internal static SheetView FromXml(Type type, string xml)
        {
            SheetView sheet = (SheetView)Activator.CreateInstance(type);
            Open(sheet, new MemoryStream(Encoding.UTF8.GetBytes(xml)));
            return sheet;
        }

        private static void Write(Stream stream, string root, NamedStyleCollection namedStyles, object tag, IList<SheetView> sheets, bool dataOnly)
        {
            XmlTextWriter w = new XmlTextWriter(stream, new UTF8Encoding(false));
            w.WriteStartElement(root);
            w.WriteStartElement("Presentation");
            WriteObject(w, "Tag", tag);
            w.WriteStartElement("NamedStyles");
            foreach (NamedStyle style in dataOnly ? new NamedStyleCollection() : namedStyles)
            {
                WriteStyle(w, style);
            }
            w.WriteEndElement();
            w.WriteStartElement("Sheets");
            foreach (SheetView sheet in sheets)
            {
                WritePresentation(w, sheet, dataOnly);
            }
            w.WriteEndElement();
            w.WriteEndElement();
            w.WriteStartElement("Data");
            w.WriteStartElement("Sheets");
            foreach (SheetView sheet in sheets)
            {
                w.WriteStartElement("Sheet");
                WriteData(w, sheet.Data);
                w.WriteEndElement();
            }
            w.WriteEndElement();
            w.WriteEndElement();
            w.WriteEndElement();
            w.Flush();
        }

        private static void WritePresentation(XmlTextWriter w, SheetView sheet, bool dataOnly)
        {
            w.WriteStartElement("Sheet");
            foreach (string name in SheetSettings)
            {
                w.WriteAttributeString(name, Convert.ToString(typeof(SheetView).GetProperty(name).GetValue(sheet), Invariant));
            }
            WriteObject(w, "Tag", sheet.Tag);
            w.WriteElementString("SheetName", sheet.SheetName);
            WriteAxis(w, "Rows", "Row", sheet.rowAxis, dataOnly);
            WriteAxis(w, "Columns", "Column", sheet.columnAxis, dataOnly);
            w.WriteStartElement("Spans");
            foreach (CellRange span in sheet.spans)
            {
                w.WriteStartElement("Span");
                WriteRange(w, span.Row, span.Column, span.RowCount, span.ColumnCount);
                w.WriteEndElement();
            }
            w.WriteEndElement();
            if (!dataOnly)
            {
                w.WriteStartElement("DefaultStyle");
                WriteStyle(w, sheet.DefaultStyle);
                w.WriteEndElement();
                w.WriteStartElement("StyleModels");
                foreach (var pair in sheet.StyleModel.cells)
                {
                    w.WriteStartElement("Cell");
                    WriteRange(w, pair.Key.Item1, pair.Key.Item2, 1, 1);
                    WriteStyle(w, pair.Value);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        private static void WriteAxis(XmlTextWriter w, string name, string item, Axis axis, bool dataOnly)
        {
            w.WriteStartElement(name);
            foreach (var pair in axis.infos)
            {
                w.WriteStartElement(item);
                w.WriteAttributeString("Index", pair.Key.ToString(Invariant));
                WriteObject(w, "Size", pair.Value.Size);
                w.WriteAttributeString("Visible", pair.Value.Visible.ToString());
                w.WriteAttributeString("Resizable", pair.Value.Resizable.ToString());
                if (pair.Value.Label != null)
                {
                    w.WriteAttributeString("Label", pair.Value.Label);
                }
                WriteObject(w, "Tag", pair.Value.Tag);
                if (!dataOnly)
                {
                    WriteStyle(w, pair.Value.Style);
                }
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        /// <summary>
        /// A Style element as the named style writes it, with what it leaves out (border, note style) on a
        /// StyleExtra element beside it.
        /// </summary>
        private static void WriteStyle(XmlTextWriter w, StyleInfo style)
        {
            NamedStyle named = style as NamedStyle;
            if (named == null)
            {
                named = new NamedStyle();
                named.CopyFrom(style);
            }
            named.Serialize(w);
            w.WriteStartElement("StyleExtra");
            WriteObject(w, "Border", style.border);
            WriteObject(w, "NoteStyle", style.noteStyle);
            WriteObject(w, "NoteIndicatorSize", style.noteIndicatorSize);
            w.WriteEndElement();
        }

        private static void WriteRange(XmlTextWriter w, int row, int column, int rowCount, int columnCount)
        {
            w.WriteAttributeString("Row", row.ToString(Invariant));
            w.WriteAttributeString("Column", column.ToString(Invariant));
            if (rowCount * columnCount > 1)
            {
                w.WriteAttributeString("RowCount", rowCount.ToString(Invariant));
                w.WriteAttributeString("ColumnCount", columnCount.ToString(Invariant));
            }
        }

        /// <summary>
        /// The data model's sizes as attributes of the element the caller opened, its cells in a Cells element.
        /// </summary>
        internal static void WriteData(XmlTextWriter w, DefaultSheetDataModel data)
        {
            w.WriteAttributeString("RowCount", data.RowCount.ToString(Invariant));
            w.WriteAttributeString("ColumnCount", data.ColumnCount.ToString(Invariant));
            w.WriteStartElement("Cells");
            foreach (var pair in data.items.Where(p => !p.Value.IsEmpty))
            {
                w.WriteStartElement("Cell");
                WriteRange(w, pair.Key.Item1, pair.Key.Item2, 1, 1);
                WriteObject(w, "Value", pair.Value.Value);
                if (pair.Value.Formula != null)
                {
                    w.WriteAttributeString("Formula", pair.Value.Formula);
                }
                if (!string.IsNullOrEmpty(pair.Value.Note))
                {
                    w.WriteAttributeString("Note", pair.Value.Note);
                }
                WriteObject(w, "Tag", pair.Value.Tag);
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        /// <summary>
        /// Writes the value as attributes name (its text) and nameType: a System type's name, Error for a formula
        /// error, Binary for anything else serializable; nothing for null or what can't be serialized.
        /// </summary>
        private static void WriteObject(XmlTextWriter w, string name, object value)
        {
            string type = value?.GetType().Name, text;
            if (value == null)
            {
                return;
            }
            if (value is CalcError)
            {
                type = "Error";
                text = value.ToString();
            }
            else if (value.GetType().Namespace == "System" && value is IConvertible)
            {
                text = value is DateTime d ? d.ToString("o") : value is double x ? x.ToString("R", Invariant) : value is float f ? f.ToString("R", Invariant) : Convert.ToString(value, Invariant);
            }
            else
            {
                MemoryStream bytes = new MemoryStream();
                try
                {
                    new BinaryFormatter().Serialize(bytes, value);
                }
                catch (SerializationException)
                {
                    return;
                }
                type = "Binary";
                text = Convert.ToBase64String(bytes.ToArray());
            }
            w.WriteAttributeString(name + "Type", type);
            w.WriteAttributeString(name, text);
        }

        private static object ReadObject(XmlElement e, string name)
        {
            string type = e.GetAttribute(name + "Type"), text = e.GetAttribute(name);
            switch (type)
            {
                case "":
                    return null;
                case "Error":
                    return typeof(CalcError).GetFields().Select(f => f.GetValue(null)).First(v => v.ToString() == text);
                case "Binary":
                    return new BinaryFormatter().Deserialize(new MemoryStream(Convert.FromBase64String(text)));
                case "DateTime":
                    return DateTime.Parse(text, Invariant, DateTimeStyles.RoundtripKind);
            }
            Type t = Type.GetType("System." + type);
            return t.IsEnum ? Enum.Parse(t, text) : Convert.ChangeType(text, t, Invariant);
        }

        internal static void Open(FpSpread spread, string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
            {
                Open(spread, stream);
            }
        }

        /// <summary>
        /// Loads a document into the spread: its named styles and tag, and its sheets in place of the spread's.
        /// </summary>
        internal static void Open(FpSpread spread, Stream stream)
        {
            XmlElement root = Load(stream);
            spread.Tag = ReadObject(root["Presentation"], "Tag");
            spread.NamedStyles.Clear();
            foreach (NamedStyle style in ReadNamedStyles(root))
            {
                spread.NamedStyles.Add(style);
            }
            spread.Sheets.Clear();
            for (int i = 0; i < root["Presentation"]["Sheets"].SelectNodes("Sheet").Count; i++)
            {
                SheetView sheet = new SheetView();
                ReadSheet(sheet, root, i);
                spread.Sheets.Add(sheet);
            }
        }

        /// <summary>
        /// Loads the first sheet of a document into the sheet, the document's named styles into the sheet's own;
        /// false when the stream holds no such document.
        /// </summary>
        internal static bool Open(SheetView sheet, Stream stream)
        {
            XmlElement root;
            try
            {
                root = Load(stream);
            }
            catch (XmlException)
            {
                return false;
            }
            if (root["Presentation"]?["Sheets"]?["Sheet"] == null)
            {
                return false;
            }
            foreach (NamedStyle style in ReadNamedStyles(root))
            {
                sheet.NamedStyles.Add(style);
            }
            ReadSheet(sheet, root, 0);
            return true;
        }

        private static XmlElement Load(Stream stream)
        {
            XmlDocument document = new XmlDocument();
            document.Load(stream);
            return document.DocumentElement;
        }

        private static IEnumerable<NamedStyle> ReadNamedStyles(XmlElement root)
        {
            return root["Presentation"]["NamedStyles"].SelectNodes("Style").Cast<XmlElement>().Select(e => ReadStyle(e, new NamedStyle()));
        }

        private static void ReadSheet(SheetView sheet, XmlElement root, int index)
        {
            XmlElement e = (XmlElement)root["Presentation"]["Sheets"].SelectNodes("Sheet")[index];
            foreach (string name in SheetSettings)
            {
                var property = typeof(SheetView).GetProperty(name);
                string text = e.GetAttribute(name);
                property.SetValue(sheet, property.PropertyType.IsEnum ? Enum.Parse(property.PropertyType, text) : Convert.ChangeType(text, property.PropertyType, Invariant));
            }
            sheet.Tag = ReadObject(e, "Tag");
            sheet.SheetName = e["SheetName"].InnerText;
            ReadData(sheet.Data, (XmlElement)root["Data"]["Sheets"].SelectNodes("Sheet")[index]);
            ReadAxis(sheet.rowAxis, e["Rows"]);
            ReadAxis(sheet.columnAxis, e["Columns"]);
            sheet.spans.Clear();
            foreach (XmlElement span in e["Spans"].ChildNodes)
            {
                sheet.spans.Add(new CellRange(Int(span, "Row"), Int(span, "Column"), Int(span, "RowCount"), Int(span, "ColumnCount")));
            }
            if (e["DefaultStyle"] != null)
            {
                sheet.StyleModel.cells.Clear();
                ReadStyle(e["DefaultStyle"]["Style"], sheet.DefaultStyle);
                foreach (XmlElement cell in e["StyleModels"].ChildNodes)
                {
                    sheet.StyleModel.cells[(Int(cell, "Row"), Int(cell, "Column"))] = ReadStyle(cell["Style"], new StyleInfo());
                }
            }
        }

        private static void ReadAxis(Axis axis, XmlElement e)
        {
            axis.infos.Clear();
            foreach (XmlElement item in e.ChildNodes)
            {
                Axis.Info info = axis.Get(Int(item, "Index"), true);
                info.Size = (float?)ReadObject(item, "Size");
                info.Visible = bool.Parse(item.GetAttribute("Visible"));
                info.Resizable = bool.Parse(item.GetAttribute("Resizable"));
                info.Label = item.HasAttribute("Label") ? item.GetAttribute("Label") : null;
                info.Tag = ReadObject(item, "Tag");
                if (item["Style"] != null)
                {
                    ReadStyle(item["Style"], info.Style);
                }
            }
        }

        /// <summary>
        /// Reads a Style element (and the StyleExtra after it) into the style.
        /// </summary>
        private static T ReadStyle<T>(XmlElement e, T style) where T : StyleInfo
        {
            NamedStyle named = style as NamedStyle ?? new NamedStyle();
            XmlNodeReader reader = new XmlNodeReader(e);
            reader.Read();
            named.Deserialize(reader);
            if (named != style)
            {
                style.CopyFrom(named);
            }
            if (e.NextSibling is XmlElement extra && extra.Name == "StyleExtra")
            {
                style.border = (IBorder)ReadObject(extra, "Border");
                style.noteStyle = (NoteStyle?)ReadObject(extra, "NoteStyle");
                style.noteIndicatorSize = (Size?)ReadObject(extra, "NoteIndicatorSize");
            }
            return style;
        }

        /// <summary>
        /// Reads the element the reader stands on (as WriteData wrote it) into the model.
        /// </summary>
        internal static bool ReadData(DefaultSheetDataModel data, XmlReader reader)
        {
            ReadData(data, (XmlElement)new XmlDocument().ReadNode(reader));
            return true;
        }

        /// <summary>
        /// Replaces the model's sizes and cells with those of the element (as WriteData wrote them).
        /// </summary>
        internal static void ReadData(DefaultSheetDataModel data, XmlElement e)
        {
            data.items.Clear();
            data.RowCount = Int(e, "RowCount");
            data.ColumnCount = Int(e, "ColumnCount");
            foreach (XmlElement cell in e["Cells"].ChildNodes)
            {
                var item = data.Get(Int(cell, "Row"), Int(cell, "Column"), true);
                item.Value = ReadObject(cell, "Value");
                item.Formula = cell.HasAttribute("Formula") ? cell.GetAttribute("Formula") : null;
                item.Note = cell.GetAttribute("Note");
                item.Tag = ReadObject(cell, "Tag");
            }
        }

        private static int Int(XmlElement e, string name)
        {
            return e.HasAttribute(name) ? int.Parse(e.GetAttribute(name), Invariant) : 1;
        }
    }
}
