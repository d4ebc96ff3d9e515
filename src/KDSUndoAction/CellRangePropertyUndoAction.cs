/*
 * Undoes and redoes a change to one kind of cell property, chosen by CellPropertyUndoType, across
 * the workbook's selection. The constructor takes the selection bounds and active cell at
 * construction time, so the action must be built while the affected range is still selected.
 * PerformUndoAction captures each cell's current value into dctOldProperty through SaveUndoState
 * and then applies dctNewProperty; Undo applies dctOldProperty. Both dictionaries are keyed by
 * absolute "row:column" strings, and both pass through UndoProperty and SetOldProperty, which turn
 * stored values back into sheet settings and restore the original selection.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction
{
    public class CellRangePropertyUndoAction : FarPoint.Win.Spread.UndoRedo.UndoAction
    {
        /// <summary>
        /// newProperty should hold values keyed by absolute "row:column", in the same form that
        /// GetOldProperty returns for the chosen type, because SetOldProperty casts them that way.
        /// </summary>
        public CellRangePropertyUndoAction(KDSWorkSheet sheet, CellPropertyUndoType type, System.Collections.Generic.Dictionary<string, object> newProperty, bool isSample)
        {
            this.activeSheet = sheet;
            this.propertyType = type;
            this.dctOldProperty = new System.Collections.Generic.Dictionary<string, object>();
            this.dctNewProperty = newProperty;
            this.isSample = isSample;
            this.InitFields();
        }

        private void InitFields()
        {
            // Everything read here stays fixed for the action's lifetime, so later selection
            // changes do not move the range that PerformUndoAction and Undo touch.
            this.activeSheetView = this.activeSheet.KDSSheet;
            KDRange kdrange = this.activeSheet.KDSWorkBook.Selection;
            this.activeRow = this.activeSheet.KDSWorkBook.ActiveCell.RowIndex;
            this.activeCol = this.activeSheet.KDSWorkBook.ActiveCell.ColumnIndex;
            this.startRow = kdrange.RowIndex;
            this.endRow = kdrange.RowIndex2;
            this.startColumn = kdrange.ColumnIndex;
            this.endColumn = kdrange.ColumnIndex2;
            // m_DefaultFont is the font that SetOldProperty treats as the default: a localized
            // font name at 11 points. A restored font equal to it is reset rather than set
            // explicitly.
            this.m_DefaultFont = new System.Drawing.Font(Kingdee.BOS.Resource.ResManager.LoadKDString("宋体", "002414030003070", Kingdee.BOS.Resource.SubSystemType.COMMON, new object[0]), 11f, System.Drawing.FontStyle.Regular);
        }

        public override bool PerformUndoAction(object sender)
        {
            bool result = false;
            // If SaveUndoState captures nothing, for example because the range lies outside the
            // sheet, the new values are not applied and the result is false.
            if (this.SaveUndoState() && this.activeSheet != null)
            {
                result = this.UndoProperty(this.dctNewProperty);
            }
            return result;
        }

        protected override bool SaveUndoState()
        {
            // dctOldProperty is created once and only overwritten key by key, so a repeated save
            // replaces the same cells' entries rather than adding new ones.
            if (this.IsValidRange())
            {
                this.SaveOldProperty();
            }
            // Success means at least one cell value was captured. An empty range, or an
            // ItemFormulaFromCut whose copied dictionary is unusable, yields false.
            return this.dctOldProperty != null && this.dctOldProperty.Count > 0;
        }

        public override bool Undo(object sender)
        {
            bool result = false;
            // Undo does not check that a save ran; with an empty dctOldProperty, every cell
            // receives null from UndoProperty.
            if (this.IsValidRange())
            {
                result = this.UndoProperty(this.dctOldProperty);
            }
            return result;
        }

        public override string ToString()
        {
            return string.Format("Cell Range {0} Undo Action", this.propertyType);
        }

        private void SaveOldProperty()
        {
            // For a cut item formula, the old values come from a copy of the workbook's
            // DctItemFormula rather than from the target cells. That copy's keys are relative to
            // the range's top-left corner.
            if (this.propertyType == CellPropertyUndoType.ItemFormulaFromCut)
            {
                System.Collections.Generic.Dictionary<string, object> copiedItemFormula = Kingdee.BOS.KDSReportCommon.Util.ObjectUtils.CreateCopy(this.activeSheet.KDSWorkBook.DctItemFormula) as System.Collections.Generic.Dictionary<string, object>;
                if (copiedItemFormula != null)
                {
                    for (int i = this.startRow; i <= this.endRow; i++)
                    {
                        for (int j = this.startColumn; j <= this.endColumn; j++)
                        {
                            string key = string.Format("{0}:{1}", i, j);
                            // For example, with startRow 4 and startColumn 2, cell (5,3) is stored
                            // under "5:3" with the entry found at "1:1". A missing entry is stored
                            // as an empty string.
                            string relativeKey = string.Format("{0}:{1}", i - this.startRow, j - this.startColumn);
                            object copiedTag;
                            this.dctOldProperty[key] = (copiedItemFormula.TryGetValue(relativeKey, out copiedTag) ? copiedItemFormula[relativeKey] : "");
                        }
                    }
                    // If the copy is not a Dictionary<string, object>, nothing is stored and
                    // SaveUndoState reports failure.
                    return;
                }
            }
            else
            {
                for (int i = this.startRow; i <= this.endRow; i++)
                {
                    for (int j = this.startColumn; j <= this.endColumn; j++)
                    {
                        string key = string.Format("{0}:{1}", i, j);
                        this.dctOldProperty[key] = this.GetOldProperty(i, j);
                    }
                }
            }
        }

        private bool UndoProperty(System.Collections.Generic.Dictionary<string, object> dctParam)
        {
            if (dctParam == null)
            {
                return false;
            }
            // The loops include endRow and endColumn. A key absent from dctParam passes null to
            // SetOldProperty, and each property type handles that in its own way.
            for (int i = this.startRow; i <= this.endRow; i++)
            {
                for (int j = this.startColumn; j <= this.endColumn; j++)
                {
                    object value = null;
                    string key = string.Format("{0}:{1}", i, j);
                    dctParam.TryGetValue(key, out value);
                    this.SetOldProperty(i, j, value);
                }
            }
            // The active cell and selection are restored from the values captured at construction.
            // Sizes come from the inclusive bounds; for example, rows 2 to 4 give a row count of
            // 3.
            this.activeSheet.SetActiveCell(this.activeRow, this.activeCol);
            this.activeSheet.AddSelection(this.startRow, this.startColumn, this.endRow - this.startRow + 1, this.endColumn - this.startColumn + 1);
            return true;
        }

        /// <summary>
        /// Returns the value in the shape SetOldProperty expects for propertyType.
        /// ItemFormulaFromCut has no case here because SaveOldProperty reads it separately, and any
        /// type without a case yields null.
        /// </summary>
        private object GetOldProperty(int row, int column)
        {
            switch (this.propertyType)
            {
                case CellPropertyUndoType.BackColor:
                    return this.activeSheetView.Cells[row, column].BackColor;
                case CellPropertyUndoType.Font:
                    return this.activeSheetView.Cells[row, column].Font;
                case CellPropertyUndoType.Note:
                    return this.activeSheet.GetNote(row, column);
                case CellPropertyUndoType.ItemFormula:
                    {
                        object tag = this.activeSheet.GetTag(row, column);
                        // A cell without a tag is saved as an empty string, which SetOldProperty
                        // later writes back as the tag.
                        return tag ?? string.Empty;
                    }
                case CellPropertyUndoType.HAlign:
                    return this.GetCellHAlign(row, column);
                case CellPropertyUndoType.VAlign:
                    return this.GetCellVAlign(row, column);
                case CellPropertyUndoType.Border:
                    return this.activeSheetView.Cells[row, column].Border;
                case CellPropertyUndoType.StyleInfo:
                    return this.activeSheet.GetStyleInfo(row, column);
                case CellPropertyUndoType.ForeColor:
                    return this.activeSheetView.Cells[row, column].ForeColor;
                case CellPropertyUndoType.FormulaAndValue:
                    // Formula and value are saved together in one Tuple so that both can be
                    // written back in a single step.
                    return new System.Tuple<string, object>(this.activeSheetView.Cells[row, column].Formula, this.activeSheetView.Cells[row, column].Value);
                case CellPropertyUndoType.Locked:
                    return this.activeSheetView.Cells[row, column].Locked;
            }
            return null;
        }

        private void SetOldProperty(int row, int column, object value)
        {
            switch (this.propertyType)
            {
                case CellPropertyUndoType.BackColor:
                    {
                        System.Drawing.Color backColor = (System.Drawing.Color)value;
                        // White is written back as a reset rather than as an explicit color, so
                        // the cell returns to its default back color instead of holding white.
                        if (backColor == System.Drawing.Color.White || backColor.Equals(System.Drawing.Color.FromArgb(255, 255, 255, 255)))
                        {
                            this.activeSheetView.Cells[row, column].ResetBackColor();
                            return;
                        }
                        this.activeSheetView.Cells[row, column].BackColor = backColor;
                        return;
                    }
                case CellPropertyUndoType.Font:
                    {
                        System.Drawing.Font font = value as System.Drawing.Font;
                        // A font equal to m_DefaultFont is reset instead of being stored on the
                        // cell.
                        if (font.Equals(this.m_DefaultFont))
                        {
                            this.activeSheetView.Cells[row, column].ResetFont();
                            return;
                        }
                        this.activeSheetView.Cells[row, column].Font = font;
                        return;
                    }
                case CellPropertyUndoType.Note:
                    this.SetNoteProperty(row, column, value);
                    return;
                case CellPropertyUndoType.ItemFormula:
                case CellPropertyUndoType.ItemFormulaFromCut:
                    {
                        // A KDCellTag is written as the object returned by ObjectUtils.CreateCopy.
                        // Its Item is cleared when the sheet is in DesignView and isSample is
                        // false; in AllView or any other display model, Item is kept.
                        KDCellTag kdcellTag = value as KDCellTag;
                        if (kdcellTag != null)
                        {
                            KDCellTag tagCopy = Kingdee.BOS.KDSReportCommon.Util.ObjectUtils.CreateCopy(value) as KDCellTag;
                            Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enumSheetDisplayModel displayModel = this.activeSheet.DisplayModel;
                            if (displayModel != Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enumSheetDisplayModel.AllView)
                            {
                                if (displayModel == Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enumSheetDisplayModel.DesignView)
                                {
                                    if (!this.isSample)
                                    {
                                        tagCopy.Item = "";
                                    }
                                }
                            }
                            this.activeSheet.SetTag(row, column, tagCopy);
                            return;
                        }
                        // Any other value, such as the empty string saved for a cell without a
                        // tag, is set as the tag directly.
                        this.activeSheet.SetTag(row, column, value);
                        return;
                    }
                case CellPropertyUndoType.HAlign:
                    {
                        Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuHAlign hAlign = (Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuHAlign)value;
                        this.SetCellHAlign(row, column, hAlign);
                        return;
                    }
                case CellPropertyUndoType.VAlign:
                    {
                        Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuVAlign vAlign = (Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuVAlign)value;
                        this.SetCellVAlign(row, column, vAlign);
                        return;
                    }
                case CellPropertyUndoType.Border:
                    {
                        FarPoint.Win.IBorder cellBorder = value as FarPoint.Win.IBorder;
                        this.activeSheetView.Cells[row, column].Border = cellBorder;
                        return;
                    }
                case CellPropertyUndoType.StyleInfo:
                    {
                        FarPoint.Win.Spread.StyleInfo styleInfo = value as FarPoint.Win.Spread.StyleInfo;
                        this.activeSheet.SetStyleInfo(row, column, styleInfo);
                        return;
                    }
                case CellPropertyUndoType.ForeColor:
                    {
                        System.Drawing.Color foreColor = (System.Drawing.Color)value;
                        // Black, the counterpart of white for back colors, is reset rather than
                        // stored explicitly.
                        if (foreColor == System.Drawing.Color.Black || foreColor.Equals(System.Drawing.Color.FromArgb(255, 0, 0, 0)))
                        {
                            this.activeSheetView.Cells[row, column].ResetForeColor();
                            return;
                        }
                        this.activeSheetView.Cells[row, column].ForeColor = foreColor;
                        return;
                    }
                case CellPropertyUndoType.FormulaAndValue:
                    {
                        System.Tuple<string, object> tuple = value as System.Tuple<string, object>;
                        // A missing or differently typed entry leaves the cell's formula and value
                        // untouched.
                        if (tuple == null)
                        {
                            return;
                        }
                        this.activeSheetView.Cells[row, column].Formula = tuple.Item1;
                        this.activeSheetView.Cells[row, column].Value = tuple.Item2;
                        return;
                    }
                case CellPropertyUndoType.Locked:
                    this.UndoLock(row, column, value);
                    return;
            }
        }

        private void UndoLock(int row, int column, object value)
        {
            // A true lock is set explicitly; false resets Locked to the sheet's default instead of
            // writing false.
            bool locked = (bool)value;
            if (locked)
            {
                this.activeSheetView.Cells[row, column].Locked = locked;
                return;
            }
            this.activeSheetView.Cells[row, column].ResetLocked();
        }

        private void SetNoteProperty(int row, int column, object value)
        {
            // null becomes an empty string; any other value is written as its ToString text.
            string noteText = (value == null) ? string.Empty : value.ToString();
            this.activeSheet.SetNote(row, column, noteText);
            this.activeSheetView.Cells[row, column].NoteStyle = FarPoint.Win.Spread.NoteStyle.NoteIndicator;
            // Uses the same id scheme and 120 by 80 sizing as the single-cell note action; for
            // example, row 0, column 7 gives "n0_7".
            string uniqueID = string.Format("n{0}_{1}", row, column);
            FarPoint.Win.Spread.DrawingSpace.PSObject note = (FarPoint.Win.Spread.DrawingSpace.PSObject)((FarPoint.Win.Spread.DrawingSpace.PSObject)this.activeSheetView.NotesContainer).ContainedObjects.Find(uniqueID);
            if (note != null)
            {
                note.Width = 120;
                note.Height = 80;
                note.StateNotifyList.Clear();
            }
        }

        /// <summary>
        /// Maps the Spread alignment to the report enum. Left, Right and Center map directly, while
        /// General and any other alignment both map to H_AVAGE.
        /// </summary>
        private Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuHAlign GetCellHAlign(int row, int column)
        {
            FarPoint.Win.Spread.CellHorizontalAlignment horizontalAlignment = this.activeSheetView.Cells[row, column].HorizontalAlignment;
            if (horizontalAlignment != FarPoint.Win.Spread.CellHorizontalAlignment.Left)
            {
                if (horizontalAlignment != FarPoint.Win.Spread.CellHorizontalAlignment.Right)
                {
                    if (horizontalAlignment != FarPoint.Win.Spread.CellHorizontalAlignment.General)
                    {
                        if (horizontalAlignment != FarPoint.Win.Spread.CellHorizontalAlignment.Center)
                        {
                            return Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuHAlign.H_AVAGE;
                        }
                        return Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuHAlign.H_CENTER;
                    }
                    else
                    {
                        return Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuHAlign.H_AVAGE;
                    }
                }
                else
                {
                    return Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuHAlign.H_RIGHT;
                }
            }
            else
            {
                return Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuHAlign.H_LEFT;
            }
        }

        /// <summary>
        /// Top, Center and Bottom map directly; any other vertical alignment is reported as
        /// V_CENTER.
        /// </summary>
        private Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuVAlign GetCellVAlign(int row, int column)
        {
            FarPoint.Win.Spread.CellVerticalAlignment verticalAlignment = this.activeSheetView.Cells[row, column].VerticalAlignment;
            if (verticalAlignment == FarPoint.Win.Spread.CellVerticalAlignment.Top)
            {
                return Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuVAlign.V_TOP;
            }
            if (verticalAlignment == FarPoint.Win.Spread.CellVerticalAlignment.Center)
            {
                return Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuVAlign.V_CENTER;
            }
            if (verticalAlignment != FarPoint.Win.Spread.CellVerticalAlignment.Bottom)
            {
                return Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuVAlign.V_CENTER;
            }
            return Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuVAlign.V_BOTTOM;
        }

        /// <summary>
        /// Branches on enum order against H_LEFT. In the lower branch, H_RIGHT and H_LEFT are set;
        /// in the upper branch, H_CENTER is set and H_AVAGE resets the alignment, which mirrors the
        /// General case of GetCellHAlign. Any other value leaves the cell unchanged.
        /// </summary>
        private void SetCellHAlign(int row, int column, Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuHAlign hAlign)
        {
            if (hAlign <= Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuHAlign.H_LEFT)
            {
                if (hAlign == Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuHAlign.H_RIGHT)
                {
                    this.activeSheetView.Cells[row, column].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Right;
                    return;
                }
                if (hAlign != Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuHAlign.H_LEFT)
                {
                    return;
                }
                this.activeSheetView.Cells[row, column].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Left;
                return;
            }
            else
            {
                if (hAlign == Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuHAlign.H_CENTER)
                {
                    this.activeSheetView.Cells[row, column].HorizontalAlignment = FarPoint.Win.Spread.CellHorizontalAlignment.Center;
                    return;
                }
                if (hAlign != Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuHAlign.H_AVAGE)
                {
                    return;
                }
                this.activeSheetView.Cells[row, column].ResetHorizontalAlignment();
                return;
            }
        }

        /// <summary>
        /// Sets Top, Center or Bottom; any other value leaves the cell's vertical alignment
        /// unchanged.
        /// </summary>
        private void SetCellVAlign(int row, int column, Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuVAlign vAlign)
        {
            if (vAlign != Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuVAlign.V_TOP)
            {
                if (vAlign != Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuVAlign.V_CENTER)
                {
                    if (vAlign != Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuVAlign.V_BOTTOM)
                    {
                        return;
                    }
                    this.activeSheetView.Cells[row, column].VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Bottom;
                    return;
                }
                else
                {
                    this.activeSheetView.Cells[row, column].VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Center;
                }
            }
            else
            {
                this.activeSheetView.Cells[row, column].VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.Top;
                return;
            }
        }

        private bool IsValidRange()
        {
            // CellRange takes a start position plus counts, so the inclusive bounds are converted;
            // for example, columns 1 to 1 give a count of 1.
            FarPoint.Win.Spread.Model.CellRange cellRange = new FarPoint.Win.Spread.Model.CellRange(this.startRow, this.startColumn, this.endRow - this.startRow + 1, this.endColumn - this.startColumn + 1);
            return cellRange.IsValidRange(this.activeSheetView);
        }

        /// <summary>
        /// Active cell and selection bounds are captured from the workbook in InitFields and are
        /// not reassigned afterwards.
        /// </summary>
        private int activeRow;

        private int activeCol;

        private int startRow;

        private int endRow;

        private int startColumn;

        private int endColumn;

        /// <summary>
        /// Passed to the constructor and read only for item formula tags in DesignView, where false
        /// clears the tag's Item.
        /// </summary>
        private bool isSample;

        private KDSWorkSheet activeSheet;

        private FarPoint.Win.Spread.SheetView activeSheetView;

        private CellPropertyUndoType propertyType;

        /// <summary>
        /// Values keyed by absolute "row:column", filled by SaveOldProperty and replayed by Undo.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, object> dctOldProperty;

        /// <summary>
        /// Values supplied by the caller and replayed by PerformUndoAction.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, object> dctNewProperty;

        private System.Drawing.Font m_DefaultFont;
    }
}
