// Stand-in for the FarPoint grid's drawing objects: the shapes over a sheet, such as its shown notes.
using System.Collections;
using System.Text.RegularExpressions;

namespace FarPoint.Win.Spread.DrawingSpace
{
    public class PSObject
    {
        public string Name { get; internal set; }
        public int Width { get; set; } = 120;
        public int Height { get; set; } = 80;
        public bool Visible { get; set; }
        public ArrayList StateNotifyList { get; } = new ArrayList();
        public PSObjectCollection ContainedObjects { get; internal set; }

        /// <summary>
        /// Nothing to do: the grid focuses a note when it becomes its ActiveWindowlessObject.
        /// </summary>
        public void Focus(bool flag)
        {
        }
    }

    /// <summary>
    /// The note boxes of a sheet, named "n{row}_{column}"; a cell has a box while it has a note.
    /// </summary>
    public class PSObjectCollection
    {
        private readonly SheetView sheet;

        internal PSObjectCollection(SheetView sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>
        /// A box for the named note (its default size, hidden); null when the cell has no note.
        /// </summary>
        public object Find(string name)
        {
            Match m = Regex.Match(name ?? "", @"^n(\d+)_(\d+)$");
            return m.Success && sheet.GetNote(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value)) != "" ? new PSObject { Name = name } : null;
        }
    }
}
