/*
 * Hyperlink cell type whose link points to another cell in the workbook, stored in Link as
 * "SheetName!CELL". GetEditorControl creates one KDFpHyperLink per cell type instance and reuses
 * it; StartEditing attaches the click handler to it, and StopEditing or CancelEditing detach it,
 * so clicks are handled only during editing. On a click the handler makes the target sheet and
 * cell active, removes the newest undo entry, scrolls the cell into view, selects it and marks the
 * link visited. The target sheet and address are parsed from the control's Link, so
 * GetEditorControl must have run before they are read.
 */
using System;
using System.Drawing;
using FarPoint.Win;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread;
using System.Windows.Forms;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    [Serializable]
    public class KDHyperLinkFormat : HyperLinkCellType, IReuseEditorControl2
    {
        /// <summary>
        /// Target cell, set by the four-argument constructor or resolved once from Link through
        /// Cell.
        /// </summary>
        private FarPoint.Win.Spread.Cell mcell = null;
        private KDFpHyperLink mctl = null;
        /// <summary>
        /// Together with mvpos, the spot where ShowCell places the target cell in the view: right
        /// and bottom.
        /// </summary>
        private HorizontalPosition mhpos = HorizontalPosition.Right;
        private VerticalPosition mvpos = VerticalPosition.Bottom;


        private FarPoint.Win.Spread.Cell Cell
        {
            get
            {
                if (mcell == null)
                {
                    // Cached after the first lookup, so a later change to Link does not move the
                    // target.
                    mcell = LinkSheetView.Cells[LinkCellAddress];
                }
                return mcell;
            }
        }
        private FarPoint.Win.Spread.FpSpread Spread
        {
            get
            {
                return mctl.Spread;
            }
        }
        private FarPoint.Win.Spread.SheetView LinkSheetView
        {
            get
            {
                // "Sheet2!B5" splits into "Sheet2" and "B5"; the sheet is then looked up by that
                // name.
                string[] parts = mctl.Link.Split('!');
                return mctl.Spread.Sheets[parts[0]];
            }
        }
        private string LinkCellAddress
        {
            get
            {
                string[] parts = mctl.Link.Split('!');
                return parts[1];
            }
        }
        private HorizontalPosition HPos
        {
            get
            {
                return mhpos;
            }
            set
            {
                mhpos = value;
            }
        }
        private VerticalPosition VPos
        {
            get
            {
                return mvpos;
            }
            set
            {
                mvpos = value;
            }
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        public KDHyperLinkFormat()
        {
        }
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="range"></param>
        /// <param name="strLinkText"></param>
        /// <param name="strSheetName"></param>
        /// <param name="strCellRange"></param>
        public KDHyperLinkFormat(KDRange range, string strLinkText,  string strSheetName,  string strCellRange)
        {
            // The target cell is taken from the sheet that owns range, while Link carries
            // strSheetName.
            FarPoint.Win.Spread.SheetView sheet = range.KDSRange.Parent.Parent as SheetView;
            mcell = sheet.Cells[strCellRange];
            this.Text = strLinkText;
            // The address is upper-cased, so "b5" becomes "B5".
            this.Link = string.Format("{0}!{1}", strSheetName, strCellRange.ToUpperInvariant());
        }

        /// <summary>
        /// 获取编辑器
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="appearance"></param>
        /// <param name="zoomFactor"></param>
        /// <returns></returns>
        public override Control GetEditorControl(Control parent, FarPoint.Win.Spread.Appearance appearance, float zoomFactor)
        {
            if (mctl == null)
            {
                // If parent is not an FpSpread the cast gives null, and the control's Spread is
                // null.
                mctl = new KDFpHyperLink(parent as FarPoint.Win.Spread.FpSpread);
            }
            InitializeEditorControl(mctl, appearance, zoomFactor);
            // The colors are set again after InitializeEditorControl on every call.
            mctl.LinkColor = Color.Blue;
            mctl.VisitedLinkColor = Color.Purple;
            return mctl;
        }

        /// <summary>
        /// 开始编辑
        /// </summary>
        /// <param name="e"></param>
        /// <param name="selectAll"></param>
        /// <param name="autoClipboard"></param>
        public override void StartEditing(System.EventArgs e, bool selectAll, bool autoClipboard)
        {
            // Each edit adds one subscription; the removals below build a new delegate for the
            // same method and target, which delegate equality matches.
            mctl.MyLinkClickedHandler += new KDHyperLinkClicked(mctl_MyLinkClickedHandler);
            base.StartEditing(e, selectAll, autoClipboard);
        }
        /// <summary>
        /// 结束编辑
        /// </summary>
        /// <returns></returns>
        public override bool StopEditing()
        {
            mctl.MyLinkClickedHandler -= new KDHyperLinkClicked(mctl_MyLinkClickedHandler);
            return base.StopEditing();
        }
        /// <summary>
        /// 取消编辑
        /// </summary>
        public override void CancelEditing()
        {
            mctl.MyLinkClickedHandler -= new KDHyperLinkClicked(mctl_MyLinkClickedHandler); 
            base.CancelEditing();
        }


        void mctl_MyLinkClickedHandler(object obj, System.EventArgs e)
        {           
            // The sheet is switched first so the active cell and selection below apply to the
            // target sheet.
            Spread.ActiveSheet = LinkSheetView; 
            LinkSheetView.SetActiveCell(Cell.Row.Index, Cell.Column.Index); 
            // Drops the newest undo entry, the edit of the link cell that the sheet change ended,
            // so it does not show in the undo list; an empty list would throw here.
            Spread.UndoManager.UndoList.RemoveAt(Spread.UndoManager.UndoList.Count - 1); 
            // mcell is filled by now, because Cell was read on the line above.
            Spread.ShowCell(Spread.GetActiveRowViewportIndex(), Spread.GetActiveColumnViewportIndex(), mcell.Row.Index, mcell.Column.Index, mvpos, mhpos);
            Spread.ActiveSheet.ClearSelection();
            // The span is Index2 - Index + 1: a single cell with Index 4 and Index2 4 gives 1 row
            // and 1 column.
            Spread.ActiveSheet.AddSelection(Cell.Row.Index, Cell.Column.Index, Cell.Row.Index2 - Cell.Row.Index + 1, Cell.Column.Index2 - Cell.Column.Index + 1); 
            // The control is marked visited, and the cell type's link colors are set to blue and
            // purple.
            mctl.Visited = true;
            this.LinkColor = Color.Blue;
            this.VisitedLinkColor = Color.Purple;
            return;
        }
        /// <summary>
        /// IsReusable
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public bool IsReusable(Control control)
        {
            // Returns false for every control.
            return false;
        }
    }
}
