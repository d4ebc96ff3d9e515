/*
 * Wraps one FarPoint Spread cell (or cell block) with its owning workbook and worksheet, and
 * exposes its value, formula, number format, font, alignment, border, lock state and note through
 * KD types and enums. Many operations ignore the wrapped cell's bounds and instead read the
 * workbook's current Selection and ActiveCell, walking every row and column between the first and
 * last index inclusive. Style changes (fonts, colours, alignment, borders, locks, format brush)
 * are not written directly. They build a dictionary keyed "row:col" that holds each cell's new
 * value, and hand it with an isSample flag to one of the workbook's PerformCellRange...UndoAction
 * methods. Format handling maps FarPoint cell types to KD format wrappers by type name in both
 * directions, and the decimal-place commands rebuild the cell type of each numeric cell. The
 * IsSame... and IsAll... queries compare every selected cell with the active cell, so the caller
 * learns whether a property is uniform across the selection.
 */
using DevExpress.XtraEditors;
using FarPoint.CalcEngine;
using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.DrawingSpace;
using Kingdee.BOS.KDSReportCommon.Const;
using Kingdee.BOS.KDSReportCommon.Enums;
using Kingdee.BOS.KDSReportCommon.Util;
using Kingdee.BOS.Resource;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    /// <summary>
    /// Adapter over a FarPoint cell. Its only state is the three references fixed by the
    /// constructor, so every property reads or writes the spreadsheet model directly and nothing is
    /// cached between calls.
    /// </summary>
    public class KDRange
    {
        /// <summary>
        /// The workbook supplies Selection, ActiveCell, the spreadsheet control and the undo-action
        /// methods. The worksheet supplies the FarPoint sheet whose Cells indexer the loops below
        /// use for per-cell access.
        /// </summary>
        private KDSWorkBook mWorkBook;
        private KDSWorkSheet mWorkSheet;
        /// <summary>
        /// The wrapped FarPoint cell. Its Row and Column objects carry Index and Index2, the first
        /// and last row and column of the block it refers to.
        /// </summary>
        private FarPoint.Win.Spread.Cell mKDSRange;

        /// <summary>
        /// Internal, so only code in the same assembly creates instances. The border comparison
        /// methods below build temporary instances around single cells so they can reuse the Border
        /// getter.
        /// </summary>
        internal KDRange(KDSWorkBook kds, KDSWorkSheet sheet, FarPoint.Win.Spread.Cell range)
        {
            mWorkBook = kds;
            mWorkSheet = sheet;
            mKDSRange = range;
        }
        internal FarPoint.Win.Spread.Cell KDSRange => mKDSRange;
        /// <summary>
        /// Index and Index2 are the inclusive bounds that every loop over "this range" uses, as
        /// opposed to the loops that read the workbook selection.
        /// </summary>
        public int RowIndex => mKDSRange.Row.Index;
        public int ColumnIndex => mKDSRange.Column.Index;
        public int RowIndex2 => mKDSRange.Row.Index2;
        public int ColumnIndex2 => mKDSRange.Column.Index2;
        /// <summary>
        /// Inclusive count. A block from row 3 to row 5 gives 5 - 3 + 1 = 3, and a single cell
        /// gives 1. ColumnCount below works the same way.
        /// </summary>
        public int RowCount => mKDSRange.Row.Index2 - mKDSRange.Row.Index + 1;
        public int ColumnCount => mKDSRange.Column.Index2 - mKDSRange.Column.Index + 1;
        /// <summary>
        /// RowSpan and ColumnSpan are the merge spans FarPoint stores on a cell. They differ from
        /// RowCount and ColumnCount, which measure the referenced block. Merge creates spans
        /// through AddSpanCell, and UnMerge resets them to 1.
        /// </summary>
        public int RowSpan
        {
            get => mKDSRange.RowSpan;
            set { mKDSRange.RowSpan = value; }
        }
        public int ColumnSpan
        {
            get => mKDSRange.ColumnSpan;
            set { mKDSRange.ColumnSpan = value; }
        }
        /// <summary>
        /// Reads the workbook's current selection, not this instance's cell. A selection covering
        /// more than one row or column returns false before any span is checked. A single-cell
        /// selection returns true only when that cell spans more than one row or column.
        /// </summary>
        public bool Merged
        {
            get
            {
                if (mWorkBook.Selection.RowCount > 1 | mWorkBook.Selection.ColumnCount > 1)
                {
                    return false;
                }
                if (mWorkBook.Selection.RowSpan > 1 | mWorkBook.Selection.ColumnSpan > 1)
                    return true;
                return false;
            }
        }
        /// <summary>
        /// Value is the stored object, and Text below is the formatted display string. The
        /// decimal-place commands read Value to decide whether a cell is numeric and Text to count
        /// its shown decimals.
        /// </summary>
        public object Value
        {
            get => mKDSRange.Value;
            set { mKDSRange.Value = value; }
        }
        /// <summary>
        /// Scrolls the workbook control so that its active cell is centred both ways, whichever
        /// cell this instance wraps.
        /// </summary>
        public void ShowActiveCell()
        {
            mWorkBook.KDSCtrl.ShowActiveCell(VerticalPosition.Center, HorizontalPosition.Center);
        }
        public string Formula
        {
            // Formula reads and writes only the block's top-left cell, addressed through RowIndex
            // and ColumnIndex on the worksheet, not through the wrapped cell object.
            get => mWorkSheet.KDSSheet.Cells[RowIndex, ColumnIndex].Formula;
            set
            {
                // A ParseException from FarPoint is caught and ignored, so the setter returns
                // normally for a formula the engine rejects and the caller gets no signal.
                try
                {
                    mWorkSheet.KDSSheet.Cells[RowIndex, ColumnIndex].Formula = value;
                }
                catch (FarPoint.Win.Spread.Model.ParseException) { }
            }
        }
        public string ItemFormula
        {
            get
            {
                // Reads the top-left cell's tag. In any display model other than DisplayOut, a
                // KDCellTag yields its Item, with null mapped to empty. In DisplayOut, or for any
                // other tag type such as the string the setter writes, the tag's ToString() is
                // returned.
                if (mWorkSheet.KDSSheet.Cells[RowIndex, ColumnIndex].Tag != null)
                {
                    if (mWorkSheet.DisplayModel != KDSEnums.enumSheetDisplayModel.DisplayOut)
                    {
                        KDCellTag cellTag = mWorkSheet.KDSSheet.Cells[RowIndex, ColumnIndex].Tag as KDCellTag;
                        if (cellTag != null)
                        {
                            return cellTag.Item ?? string.Empty;
                        }
                    }
                    return mWorkSheet.KDSSheet.Cells[RowIndex, ColumnIndex].Tag.ToString();
                }
                // No tag at all gives an empty string, so the getter never returns null.
                return "";
            }
            // The setter stores the string itself as the tag and replaces any KDCellTag. A later
            // get then falls through to ToString() and returns the same string.
            set { mWorkSheet.KDSSheet.Cells[RowIndex, ColumnIndex].Tag = value; }
        }
        /// <summary>
        /// The same tag storage is used by ItemFormula and by the hyperlink marker that
        /// SetHyperLinkRange writes. Reading Tag here returns the raw object without conversion.
        /// </summary>
        public object Tag
        {
            get => mKDSRange.Tag;
            set { mKDSRange.Tag = value; }
        }
        public KDSEnums.enuHAlign HorizontalAlignment
        {
            get
            {
                // FarPoint alignments outside the four listed map to General, so the getter always
                // returns a defined KD value.
                switch (mKDSRange.HorizontalAlignment)
                {
                    case CellHorizontalAlignment.Center: return KDSEnums.enuHAlign.Center;
                    case CellHorizontalAlignment.Right: return KDSEnums.enuHAlign.Right;
                    case CellHorizontalAlignment.General: return KDSEnums.enuHAlign.General;
                    case CellHorizontalAlignment.Left: return KDSEnums.enuHAlign.Left;
                    default: return KDSEnums.enuHAlign.General;
                }
            }
            set
            {
                // The setter changes nothing for KD values other than the four listed, and the
                // previous alignment stays in place.
                switch (value)
                {
                    case KDSEnums.enuHAlign.Center: mKDSRange.HorizontalAlignment = CellHorizontalAlignment.Center; break;
                    case KDSEnums.enuHAlign.Right: mKDSRange.HorizontalAlignment = CellHorizontalAlignment.Right; break;
                    case KDSEnums.enuHAlign.Left: mKDSRange.HorizontalAlignment = CellHorizontalAlignment.Left; break;
                    case KDSEnums.enuHAlign.General: mKDSRange.HorizontalAlignment = CellHorizontalAlignment.General; break;
                }
            }
        }
        public KDSEnums.enuVAlign VerticalAlignment
        {
            get
            {
                // FarPoint values other than Center, Bottom and Top, including
                // CellVerticalAlignment.General, read back as Bottom. KD values outside the three
                // handled by the setter leave the alignment unchanged.
                switch (mKDSRange.VerticalAlignment)
                {
                    case CellVerticalAlignment.Center: return KDSEnums.enuVAlign.Center;
                    case CellVerticalAlignment.Bottom: return KDSEnums.enuVAlign.Bottom;
                    case CellVerticalAlignment.Top: return KDSEnums.enuVAlign.Top;
                    default: return KDSEnums.enuVAlign.Bottom;
                }
            }
            set
            {
                switch (value)
                {
                    case KDSEnums.enuVAlign.Center: mKDSRange.VerticalAlignment = CellVerticalAlignment.Center; break;
                    case KDSEnums.enuVAlign.Bottom: mKDSRange.VerticalAlignment = CellVerticalAlignment.Bottom; break;
                    case KDSEnums.enuVAlign.Top: mKDSRange.VerticalAlignment = CellVerticalAlignment.Top; break;
                }
            }
        }
        public KDFont Font
        {
            get
            {
                // A cell with no font of its own reports the spreadsheet control's font, so
                // callers always get a KDFont. In the fallback case the wrapper describes the
                // control's font, not a setting stored on the cell.
                if (mKDSRange.Font != null)
                    return new KDFont(mKDSRange.Font);
                else
                    return new KDFont(mWorkBook.KDSCtrl.Font);
            }
            set
            {
                // Dereferences value, so assigning null throws NullReferenceException before the
                // cell is touched.
                mKDSRange.Font = value.KDSFont;
            }
        }
        public bool Locked
        {
            get => mKDSRange.Locked;
            // Assigning false calls ResetLocked instead of storing false. The cell loses its own
            // lock setting and takes the default again, while true is stored explicitly.
            set { if (value == false) { mKDSRange.ResetLocked(); } else { mKDSRange.Locked = value; } }
        }
        public string Text
        {
            get => mKDSRange.Text;
            set { mKDSRange.Text = value; }
        }
        public string RowLabel
        {
            get => mKDSRange.Row.Label;
            set { mKDSRange.Row.Label = value; }
        }
        public string ColumnLabel
        {
            get => mKDSRange.Column.Label;
            set { mKDSRange.Column.Label = value; }
        }
        public float RowHeight
        {
            // A stored height of 0 reads as 14, so callers never see 0. The setter writes the
            // value unchanged, so after setting 0 the getter returns 14. ColumnWidth below applies
            // the same rule with 14f.
            get => mKDSRange.Row.Height == 0 ? 14 : mKDSRange.Row.Height;
            set { mKDSRange.Row.Height = value; }
        }
        public float ColumnWidth
        {
            get => mKDSRange.Column.Width == 0 ? 14f : mKDSRange.Column.Width;
            set { mKDSRange.Column.Width = value; }
        }
        public Color ForeColor
        {
            get => mKDSRange.ForeColor;
            set { mKDSRange.ForeColor = value; }
        }
        public Color BackColor
        {
            get => mKDSRange.BackColor;
            set { mKDSRange.BackColor = value; }
        }
        /// <summary>
        /// EditCellNote reads this to decide whether to seed a new note with the user name.
        /// </summary>
        public string Note
        {
            get => mKDSRange.Note;
            set { mKDSRange.Note = value; }
        }
        public CellNoteStyle NoteStyle
        {
            // Both casts convert by underlying integer value, so each member of one enum becomes
            // the member with the same number in the other.
            get => (CellNoteStyle)mKDSRange.NoteStyle;
            set { mKDSRange.NoteStyle = (NoteStyle)value; }
        }
        public Size NoteIndicatorSize
        {
            get => mKDSRange.NoteIndicatorSize;
            set { mKDSRange.NoteIndicatorSize = value; }
        }
        public KDBaseFormat Format
        {
            get
            {
                // FormatType picks the wrapper, and the cell's CellType is then cast to the
                // FarPoint or KD class whose name that case was chosen from. Each wrapper is built
                // around the cell's existing type, so its current settings are what the caller
                // sees.
                switch (FormatType)
                {
                    case KDSEnums.enumXlKDBaseFormatType.Currency:
                        return new KDCurrencyFormat((CurrencyCellType)mKDSRange.CellType);
                    case KDSEnums.enumXlKDBaseFormatType.Account:
                        return new KDAccountFormat((KDAccountCellType)mKDSRange.CellType);
                    case KDSEnums.enumXlKDBaseFormatType.Number:
                        return new KDNumberFormat((NumberCellType)mKDSRange.CellType);
                    case KDSEnums.enumXlKDBaseFormatType.Percent:
                        return new KDPercentFormat((PercentCellType)mKDSRange.CellType);
                    case KDSEnums.enumXlKDBaseFormatType.General:
                        // FormatType also returns General for a cell with no type, so null is
                        // handled here. A hyperlink cell type, set by SetHyperLinkRange, gets a
                        // default KDGeneralFormat instead of a cast.
                        if (mKDSRange.CellType == null || mKDSRange.CellType is KDHyperLinkFormat)
                        {
                            return new KDGeneralFormat();
                        }
                        else
                        {
                            return new KDGeneralFormat((GeneralCellType)mKDSRange.CellType);
                        }
                    case KDSEnums.enumXlKDBaseFormatType.ScientCount:
                        // Same guard as for General. Without a scientific-notation cell type to
                        // wrap, the caller receives a default general wrapper, not a
                        // KDScientCountFormat.
                        if (mKDSRange.CellType == null || mKDSRange.CellType is KDHyperLinkFormat)
                        {
                            return new KDGeneralFormat();
                        }
                        else
                        {
                            return new KDScientCountFormat((KDScientCountCellType)mKDSRange.CellType);
                        }
                    case KDSEnums.enumXlKDBaseFormatType.Date:
                        return new KDDateTimeFormat((DateTimeCellType)mKDSRange.CellType);
                    case KDSEnums.enumXlKDBaseFormatType.Mask:
                        return new KDMaskFormat((MaskCellType)mKDSRange.CellType);
                    case KDSEnums.enumXlKDBaseFormatType.Txt:
                        return new KDTextFormat((TextCellType)mKDSRange.CellType);
                    case KDSEnums.enumXlKDBaseFormatType.Chn:
                        return new KDChnFormat((KDChnCellType)mKDSRange.CellType);
                    case KDSEnums.enumXlKDBaseFormatType.Multilingual:
                        return new KDMultilingualFormat((KDMultilingualCellType)mKDSRange.CellType);
                    default:
                        return new KDBaseFormat();
                }
            }
            set
            {
                // Delegates to SetCellRangeType. That applies the format to every cell of this
                // instance's block, not only the top-left one, and skips cells whose values the
                // format rejects.
                SetCellRangeType(value);
            }
        }
        /// <summary>
        /// 重置单元格格式到常规
        /// </summary>
        public void ResetCellType()
        {
            mKDSRange.ResetCellType();
        }
        /// <summary>
        /// 数值格式化时，写入数据
        /// </summary>
        public KDSEnums.enumXlKDBaseFormatType FormatType
        {
            get
            {
                if (mKDSRange.CellType != null)
                {
                    // Matches on the text of the cell type's ToString(), compared with short class
                    // names. A type whose text matches no case falls back to General, as does a
                    // cell with no type at all.
                    switch (mKDSRange.CellType.ToString())
                    {
                        case "CurrencyCellType":
                            return KDSEnums.enumXlKDBaseFormatType.Currency;
                        case "KDAccountCellType":
                            return KDSEnums.enumXlKDBaseFormatType.Account;
                        case "DateTimeCellType":
                            return KDSEnums.enumXlKDBaseFormatType.Date;
                        case "GeneralCellType":
                        case "EmptyCellType":
                            return KDSEnums.enumXlKDBaseFormatType.General;
                        case "MaskCellType":
                            return KDSEnums.enumXlKDBaseFormatType.Mask;
                        case "NumberCellType":
                            return KDSEnums.enumXlKDBaseFormatType.Number;
                        case "PercentCellType":
                        case "KDPercentCellType":
                            return KDSEnums.enumXlKDBaseFormatType.Percent;
                        case "TextCellType":
                            return KDSEnums.enumXlKDBaseFormatType.Txt;
                        case "KDScientCountCellType":
                            return KDSEnums.enumXlKDBaseFormatType.ScientCount;
                        case "KDChnCellType":
                            return KDSEnums.enumXlKDBaseFormatType.Chn;
                        case "KDMultilingualCellType":
                            return KDSEnums.enumXlKDBaseFormatType.Multilingual;
                        default:
                            return KDSEnums.enumXlKDBaseFormatType.General;
                    }
                }
                else
                {
                    return KDSEnums.enumXlKDBaseFormatType.General;
                }

            }
            set
            {
                // Installs a new default-configured cell type taken from a freshly built format
                // wrapper, so any decimals, symbols or masks of the old type are lost. Only the
                // wrapped cell changes, and no undo action is recorded. Chn, Multilingual and any
                // other value fall to default and leave the cell type as it was.
                switch (value)
                {
                    case KDSEnums.enumXlKDBaseFormatType.Currency:
                        KDCurrencyFormat kDCurrencyFormat = new KDCurrencyFormat();
                        mKDSRange.CellType = kDCurrencyFormat.KDSCurrencyCellType;
                        break;
                    case KDSEnums.enumXlKDBaseFormatType.Account:
                        KDAccountFormat kDAccountFormat = new KDAccountFormat();
                        mKDSRange.CellType = kDAccountFormat.KDSAccountCellType;
                        break;
                    case KDSEnums.enumXlKDBaseFormatType.Date:
                        KDDateTimeFormat kDDateTimeFormat = new KDDateTimeFormat();
                        mKDSRange.CellType = kDDateTimeFormat.KDSDateTimeCellType;
                        break;
                    case KDSEnums.enumXlKDBaseFormatType.General:
                        KDGeneralFormat kdGeneralFormat = new KDGeneralFormat();
                        mKDSRange.CellType = kdGeneralFormat.KDGeneralCellType;
                        break;
                    case KDSEnums.enumXlKDBaseFormatType.ScientCount:
                        KDScientCountFormat kdScientCountFormat = new KDScientCountFormat();
                        mKDSRange.CellType = kdScientCountFormat.KDScientCountCellType;
                        break;
                    case KDSEnums.enumXlKDBaseFormatType.Mask:
                        KDMaskFormat kdMaskFormat = new KDMaskFormat();
                        mKDSRange.CellType = kdMaskFormat.KDSMaskCellType;
                        break;
                    case KDSEnums.enumXlKDBaseFormatType.Number:
                        KDNumberFormat kdNumberFormat = new KDNumberFormat();
                        mKDSRange.CellType = kdNumberFormat.KDSNumberCellType;
                        break;
                    case KDSEnums.enumXlKDBaseFormatType.Percent:
                        KDPercentFormat kdPercentFormat = new KDPercentFormat();
                        mKDSRange.CellType = kdPercentFormat.KDSPercentCellType;
                        break;
                    case KDSEnums.enumXlKDBaseFormatType.Txt:
                        KDTextFormat kdTextFormat = new KDTextFormat();
                        mKDSRange.CellType = kdTextFormat.KDSTextCellType;
                        break;
                    default:
                        break;
                }
            }
        }
        public KDBorder Border
        {
            get
            {
                ComplexBorderSide top, bottom, left, right;
                // With a stored border, the four sides are read from it as a ComplexBorder. With
                // none, each side is a ComplexBorderSide of style None. In both cases the returned
                // KDBorder has four sides, which the border comparison methods below rely on when
                // they read a side's width, colour and dash style.
                if (mKDSRange.Border != null)
                {
                    ComplexBorder border = mKDSRange.Border as ComplexBorder;
                    top = border.Top;
                    bottom = border.Bottom;
                    left = border.Left;
                    right = border.Right;
                }
                else
                {
                    top = new ComplexBorderSide(ComplexBorderSideStyle.None);
                    bottom = new ComplexBorderSide(ComplexBorderSideStyle.None);
                    left = new ComplexBorderSide(ComplexBorderSideStyle.None);
                    right = new ComplexBorderSide(ComplexBorderSideStyle.None);
                }
                KDBorderSide kDBorderSideTop = new KDBorderSide(top.Color, top.Width, top.DashStyle);
                KDBorderSide kDBorderSideBottom = new KDBorderSide(bottom.Color, bottom.Width, bottom.DashStyle);
                KDBorderSide kDBorderSideLeft = new KDBorderSide(left.Color, left.Width, left.DashStyle);
                KDBorderSide kDBorderSideRight = new KDBorderSide(right.Color, right.Width, right.DashStyle);
                return new KDBorder(kDBorderSideLeft, kDBorderSideTop, kDBorderSideRight, kDBorderSideBottom);
            }
            set
            {
                // Writes the wrapper's FarPoint border to this cell directly, without an undo
                // action, unlike SetBorder, which goes through the workbook.
                mKDSRange.Border = value.KDSBorder;
            }
        }
        public bool PasteSpecail(KDSEnums.enuPasteType pasetOption, bool issample)
        {
            // This range's cells are not passed on. The worksheet's Paste decides the target, and
            // its result comes back unchanged.
            return mWorkSheet.Paste(pasetOption, issample);
        }
        /// <summary>
        /// Locks this cell explicitly and paints it with the shared locked-cell colour, bypassing
        /// the undo stack that SetRangeLock uses.
        /// </summary>
        public void Lock()
        {
            KDSRange.Locked = true;
            KDSRange.BackColor = KDSCommConst.LockedCellBackColor;
        }
        /// <summary>
        /// Builds a "row:col" to lock-flag map over the workbook selection, not this instance's
        /// block, and applies it as one undoable action.
        /// </summary>
        public void SetRangeLock(bool locked, bool isSample)
        {
            Dictionary<string, object> RangeNewLocked = new Dictionary<string, object>();
            int ActiveRow = mWorkBook.ActiveCell.RowIndex;
            int ActiveCol = mWorkBook.ActiveCell.ColumnIndex;
            int nRowIndex = mWorkBook.Selection.RowIndex;
            int nRowIndex2 = mWorkBook.Selection.RowIndex2;
            int nColIndex = mWorkBook.Selection.ColumnIndex;
            int nColIndex2 = mWorkBook.Selection.ColumnIndex2;
            string key = "";
            // Both loops are inclusive. Rows 2 to 3 and columns 1 to 2 give the keys "2:1", "2:2",
            // "3:1" and "3:2", all mapped to the same flag.
            for (int row = nRowIndex; row < nRowIndex2 + 1; row++)
            {
                for (int col = nColIndex; col < nColIndex2 + 1; col++)
                {
                    key = string.Format("{0}:{1}", row, col);
                    RangeNewLocked[key] = locked;
                }
            }
            mWorkBook.PerformCellRangeLockedUndoAction(RangeNewLocked, isSample);
        }
        /// <summary>
        /// Resets both the lock and the back colour to their defaults, so a back colour the cell
        /// had before Lock was called is not restored.
        /// </summary>
        public void UnLock()
        {
            KDSRange.ResetLocked();
            KDSRange.ResetBackColor();
        }
        public bool Contians(int row, int col)
        {
            // Tests the first selection block of the active sheet's FarPoint sheet, not this
            // instance's bounds.
            return mWorkBook.ActiveSheet.KDSSheet.GetSelection(0).Contains(row, col);
        }
        public bool Merge(KDSEnums.enuHAlign hAlign, KDSEnums.enuVAlign vAlign)
        {
            // A single selected cell that is already merged counts as success at once, with no
            // change and no prompt.
            if (Merged)
            {
                return true;
            }
            string firstValue = string.Empty;
            string cellText = string.Empty;

            // The span is sized from the workbook selection, while the scan below walks this
            // instance's own bounds.
            var nRowCount = mWorkBook.Selection.RowCount;
            var nColCount = mWorkBook.Selection.ColumnCount;
            for (int row = RowIndex; row < RowIndex2 + 1; row++)
            {
                for (int col = ColumnIndex; col < ColumnIndex2 + 1; col++)
                {
                    // Scans in row-major order, left to right and then down. The first cell with a
                    // non-null value sets firstValue. With B1 = "x" and A2 = "y" in an A1:B2
                    // block, firstValue becomes "x", and reaching A2 finds a different non-empty
                    // value, which triggers the prompt.
                    if (mWorkSheet.KDSSheet.Cells[row, col].Value != null && firstValue == "")
                    {
                        firstValue = mWorkSheet.KDSSheet.Cells[row, col].Value.ToString();
                    }
                    else
                    {
                        // Every other cell lands here, including empty ones and every cell after
                        // firstValue is set. An empty text never triggers a prompt or an early
                        // return.
                        cellText = mWorkSheet.KDSSheet.Cells[row, col].Value == null ? "" : mWorkSheet.KDSSheet.Cells[row, col].Value.ToString();
                        if (cellText != "")
                        {
                            if (cellText != firstValue)
                            {
                                // Asks once, with OK and Cancel, whether to keep only the top-left
                                // data and delete the rest. The first differing value decides the
                                // whole merge.
                                if (ShowMessage(ResManager.LoadKDString("选定区域中含有多重数据，合并后只保留最左上角的数据,并删除其他所有数据，是否继续！", "002414030003076", SubSystemType.KD), MessageBoxButtons.OKCancel) == DialogResult.OK)
                                {
                                    mWorkSheet.KDSSheet.AddSpanCell(mWorkBook.Selection.RowIndex, mWorkBook.Selection.ColumnIndex, nRowCount, nColCount);
                                    mWorkSheet.ActiveCell.Value = firstValue;
                                    mWorkSheet.ActiveCell.HorizontalAlignment = hAlign;
                                    mWorkSheet.ActiveCell.VerticalAlignment = vAlign;

                                    // Clears every cell of the block, including the active cell's
                                    // value set just above when it lies inside. The next step
                                    // writes the kept value into the top-left cell, the cell a
                                    // FarPoint span displays.
                                    for (int i = RowIndex; i < RowIndex2 + 1; i++)
                                    {
                                        for (int j = ColumnIndex; j < ColumnIndex2 + 1; j++)
                                        {
                                            mWorkSheet.KDSSheet.Cells[i, j].Value = "";
                                        }
                                    }
                                    mWorkSheet.KDSSheet.Cells[RowIndex, ColumnIndex].Value = firstValue;
                                    return true;
                                }
                                else
                                {
                                    // Cancel returns false before any span or value is changed.
                                    return false;
                                }
                            }
                            else
                            {
                                // A later non-empty cell equal to firstValue merges at once. The
                                // remaining cells are not examined, and other cells in the block
                                // keep their stored values.
                                mWorkSheet.KDSSheet.AddSpanCell(mWorkBook.Selection.RowIndex, mWorkBook.Selection.ColumnIndex, nRowCount, nColCount);
                                mWorkSheet.ActiveCell.Text = firstValue;
                                mWorkSheet.ActiveCell.HorizontalAlignment = hAlign;
                                mWorkSheet.ActiveCell.VerticalAlignment = vAlign;
                                return true;
                            }
                        }
                    }
                }
            }
            // Reached only when no cell after the first value had non-empty text, so at most one
            // cell held data. firstValue is then that value, or empty for an all-empty block.
            mWorkSheet.KDSSheet.AddSpanCell(mWorkBook.Selection.RowIndex, mWorkBook.Selection.ColumnIndex, nRowCount, nColCount);
            // This path alone narrows the selection to the block's 1×1 top-left cell before the
            // text and alignment are applied to the active cell.
            mWorkSheet.AddSelection(mWorkBook.Selection.RowIndex, mWorkBook.Selection.ColumnIndex, 1, 1);
            mWorkSheet.ActiveCell.Text = firstValue;
            mWorkSheet.ActiveCell.HorizontalAlignment = hAlign;
            mWorkSheet.ActiveCell.VerticalAlignment = vAlign;
            return true;
        }
        public void UnMerge()
        {
            // The spans are read before the loop, because the loop sets every span in the
            // selection back to 1 and the original values would be lost.
            KDRange range = mWorkBook.Selection;

            int rowSpan = range.RowSpan;
            int columnSpan = range.ColumnSpan;
            for (int row = mWorkBook.Selection.RowIndex; row <= mWorkBook.Selection.RowIndex2; row++)
            {
                for (int col = mWorkBook.Selection.ColumnIndex; col <= mWorkBook.Selection.ColumnIndex2; col++)
                {
                    mWorkSheet.KDSSheet.Cells[row, col].RowSpan = 1;
                    mWorkSheet.KDSSheet.Cells[row, col].ColumnSpan = 1;
                }
            }
            // A merged cell selected on its own reports RowCount and ColumnCount of 1. The old
            // spans then size the new selection, so a 2×3 merge becomes a 2×3 selection from its
            // corner. A wider selection is reselected at its own size.
            if (range.RowCount == 1 && range.ColumnCount == 1)
            {
                mWorkSheet.AddSelection(range.RowIndex, range.ColumnIndex, rowSpan, columnSpan);
            }
            else
            {
                mWorkSheet.AddSelection(range.RowIndex, range.ColumnIndex, range.RowCount, range.ColumnCount);
            }
        }
        /// <summary>
        /// Copies style from a source block to a target block and tiles it when the target is
        /// larger. The result goes to the workbook as one undoable format-brush action. activeRow
        /// and activeCol take no part in the mapping.
        /// </summary>
        public void DoFormatBrush(int activeRow, int activeCol, int fromRow, int fromCol, int fromRowCount, int fromColumnCount, int toRow, int toCol,
            int toRowCount, int toColumnCount, bool issample)
        {
            Dictionary<string, object> RangeNewStyle = new Dictionary<string, object>();

            for (int rowIndex = toRow; rowIndex < toRow + toRowCount; rowIndex++)
            {
                for (int columnIndex = toCol; columnIndex < toCol + toColumnCount; columnIndex++)
                {
                    string key = string.Format("{0}:{1}", rowIndex, columnIndex);
                    // The source offset wraps with the modulo. A 2-row source at row 10 painted
                    // over 5 target rows from row 20 maps rows 20 to 24 onto 10, 11, 10, 11, 10. A
                    // fromRowCount or fromColumnCount of 0 throws DivideByZeroException.
                    StyleInfo cellStyle = mWorkBook.ActiveSheet.GetStyleInfo(fromRow + (rowIndex - toRow) % fromRowCount, fromCol + (columnIndex - toCol) % fromColumnCount);
                    RangeNewStyle[key] = cellStyle;
                }
            }
            // Style objects are collected first and applied together, so a single undo step
            // reverts the whole brush.
            mWorkBook.PerformCellRangeFormateBrushUndoAction(RangeNewStyle, issample);
        }
        public bool RangeHasValue()
        {
            // Scans this instance's bounds and stops at the first cell whose value's text is
            // non-empty. A value whose ToString() is empty counts as no value.
            bool bHasValue = false;
            string cellText = "";

            var nRowCount = mWorkBook.Selection.RowCount;
            var nColCount = mWorkBook.Selection.ColumnCount;
            for (int r = RowIndex; r < RowIndex2 + 1; r++)
            {
                for (int c = ColumnIndex; c < ColumnIndex2 + 1; c++)
                {
                    cellText = mWorkSheet.KDSSheet.Cells[r, c].Value == null ? "" : mWorkSheet.KDSSheet.Cells[r, c].Value.ToString();
                    if (cellText != "")
                    {
                        bHasValue = true;
                        // Breaks only the inner loop. The flag check after it then ends the outer
                        // loop.
                        break;
                    }
                }
                if (bHasValue)
                {
                    break;
                }
            }
            return bHasValue;
        }
        public string GetRangeType()
        {
            // Returns the same ToString() text that FormatType matches against, or an empty string
            // when the cell has no type.
            if (KDSRange.CellType == null)
            {
                return "";
            }
            return KDSRange.CellType.ToString();
        }
        public FarPoint.Win.Spread.CellType.ICellType GetCellRangeType()
        {
            return KDSRange.CellType;
        }
        private void ShowMessage(string strMsg)
        {
            XtraMessageBox.Show(strMsg, ResManager.LoadKDString("青石提示", "002416030020844", SubSystemType.KD), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        private DialogResult ShowMessage(string strMsg, MessageBoxButtons buttons)
        {
            DialogResult result = DialogResult.None;
            switch (buttons)
            {
                case MessageBoxButtons.OK:
                case MessageBoxButtons.OKCancel:
                case MessageBoxButtons.AbortRetryIgnore:
                    result = XtraMessageBox.Show(strMsg, ResManager.LoadKDString("青石提示", "002416030020844", SubSystemType.KD), buttons, MessageBoxIcon.Asterisk);
                    break;
                case MessageBoxButtons.YesNoCancel:
                case MessageBoxButtons.YesNo:
                case MessageBoxButtons.RetryCancel:
                    result = XtraMessageBox.Show(strMsg, ResManager.LoadKDString("青石提示", "002416030020844", SubSystemType.KD), buttons, MessageBoxIcon.Question);
                    break;
                default:
                    break;
            }

            return result;
        }

        public void ResetValue()
        {
            mKDSRange.ResetValue();
        }
        public void ResetFormula()
        {
            mKDSRange.ResetFormula();
        }
        public void ResetNote()
        {
            mKDSRange.ResetNote();
        }
        public void ResetTag()
        {
            mKDSRange.ResetTag();
        }
        /// <summary>
        /// Builds status-bar style statistics over this instance's block. "Count" counts every
        /// non-empty cell, numeric or not. "Sum", "Average", "Max" and "Min" use only cells whose
        /// text Tools.IsNumeric accepts. A key is left out entirely when its group is empty, so
        /// callers must check ContainsKey.
        /// </summary>
        public Dictionary<string, object> GetRangeCalcResult()
        {
            string cellText = "";
            int valueCount = 0;
            List<object> calcItems = new List<object>();
            Dictionary<string, object> calcResult = new Dictionary<string, object>();
            FarPoint.CalcEngine.SumFunctionInfo sumFun = new FarPoint.CalcEngine.SumFunctionInfo();
            FarPoint.CalcEngine.AverageFunctionInfo avgFun = new FarPoint.CalcEngine.AverageFunctionInfo();
            FarPoint.CalcEngine.MaxFunctionInfo maxFun = new FarPoint.CalcEngine.MaxFunctionInfo();
            FarPoint.CalcEngine.MinFunctionInfo minFun = new FarPoint.CalcEngine.MinFunctionInfo();
            for (int row = RowIndex; row < RowIndex2 + 1; row++)
            {
                for (int col = ColumnIndex; col < ColumnIndex2 + 1; col++)
                {
                    // Example: cells 1, 2, "a" and one empty cell give two numeric items and a
                    // Count of 3. The empty cell is skipped completely.
                    if (mWorkSheet.KDSSheet.Cells[row, col].Value != null && mWorkSheet.KDSSheet.Cells[row, col].Value.ToString() != "")
                    {
                        cellText = mWorkSheet.KDSSheet.Cells[row, col].Value.ToString();
                        if (Tools.IsNumeric(cellText))
                        {
                            // Numeric cells are added as their text, not as parsed numbers, and
                            // the whole list is handed to each FarPoint function object's
                            // Evaluate.
                            calcItems.Add(cellText);
                        }
                        valueCount++;
                    }
                }
            }
            if (calcItems.Count > 0)
            {
                calcResult.Add("Sum", sumFun.Evaluate(calcItems.ToArray()));
                calcResult.Add("Average", avgFun.Evaluate(calcItems.ToArray()));
                calcResult.Add("Max", maxFun.Evaluate(calcItems.ToArray()));
                calcResult.Add("Min", minFun.Evaluate(calcItems.ToArray()));
            }
            if (valueCount > 0)
            {
                calcResult.Add("Count", valueCount);
            }
            return calcResult;
        }
        /// <summary>
        /// Assigns the given type to every cell of this instance's block without consulting the
        /// cells' values, unlike SetCellRangeType, which filters through IsValid.
        /// </summary>
        public void setRealRangeType(ICellType type)
        {
            for (int row = RowIndex; row < RowIndex2 + 1; row++)
            {
                for (int col = ColumnIndex; col < ColumnIndex2 + 1; col++)
                {
                    mWorkSheet.KDSSheet.Cells[row, col].CellType = type;
                }
            }
        }
        /// <summary>
        /// Dispatches on the runtime class name of the format, so a class whose name is not listed,
        /// including a subclass, changes nothing. Every case follows the same pattern: loop over
        /// this instance's block, ask the format's IsValid about each cell's current value, and
        /// assign a type only to cells that pass. Rejected cells keep their previous type.
        /// </summary>
        public void SetCellRangeType(KDBaseFormat format)
        {
            switch (format.GetType().Name)
            {
                case "KDCurrencyFormat":
                    for (int rowcur = RowIndex; rowcur < RowIndex2 + 1; rowcur++)
                    {
                        for (int colcur = ColumnIndex; colcur < ColumnIndex2 + 1; colcur++)
                        {
                            KDCurrencyFormat kdFormatCur = format as KDCurrencyFormat;
                            if (kdFormatCur.IsValid(mWorkSheet.KDSSheet.Cells[rowcur, colcur].Value))
                            {
                                // When the wrapper's specific cell type is null, its
                                // KDSBaseCellType is assigned instead, so an accepted cell always
                                // receives some type from the format.
                                if (kdFormatCur.KDSCurrencyCellType == null)
                                    mWorkSheet.KDSSheet.Cells[rowcur, colcur].CellType = kdFormatCur.KDSBaseCellType;
                                else
                                    mWorkSheet.KDSSheet.Cells[rowcur, colcur].CellType = kdFormatCur.KDSCurrencyCellType;
                            }
                            else
                                continue;
                        }
                    }
                    break;
                case "KDAccountFormat":
                    for (int rowacc = RowIndex; rowacc < RowIndex2 + 1; rowacc++)
                    {
                        for (int colacc = ColumnIndex; colacc < ColumnIndex2 + 1; colacc++)
                        {
                            KDAccountFormat kdFormatAcc = format as KDAccountFormat;
                            if (kdFormatAcc.IsValid(mWorkSheet.KDSSheet.Cells[rowacc, colacc].Value))
                            {
                                if (kdFormatAcc.KDSAccountCellType == null)
                                    mWorkSheet.KDSSheet.Cells[rowacc, colacc].CellType = kdFormatAcc.KDSBaseCellType;
                                else
                                    mWorkSheet.KDSSheet.Cells[rowacc, colacc].CellType = kdFormatAcc.KDSAccountCellType;
                            }
                            else
                                continue;
                        }
                    }
                    break;
                case "KDNumberFormat":
                    for (int rownum = RowIndex; rownum < RowIndex2 + 1; rownum++)
                    {
                        for (int colnum = ColumnIndex; colnum < ColumnIndex2 + 1; colnum++)
                        {
                            KDNumberFormat kdFormatNum = format as KDNumberFormat;
                            if (kdFormatNum.IsValid(mWorkSheet.KDSSheet.Cells[rownum, colnum].Value))
                            {
                                if (kdFormatNum.KDSNumberCellType == null)
                                    mWorkSheet.KDSSheet.Cells[rownum, colnum].CellType = kdFormatNum.KDSBaseCellType;
                                else
                                    mWorkSheet.KDSSheet.Cells[rownum, colnum].CellType = kdFormatNum.KDSNumberCellType;
                            }
                            else
                                continue;
                        }
                    }
                    break;
                case "PercentFormat":
                case "KDPercentFormat"://兼容之前的没更换过来的格式
                    for (int rowper = RowIndex; rowper < RowIndex2 + 1; rowper++)
                    {
                        for (int colper = ColumnIndex; colper < ColumnIndex2 + 1; colper++)
                        {
                            KDPercentFormat kdFormatPer = format as KDPercentFormat;
                            if (kdFormatPer.IsValid(mWorkSheet.KDSSheet.Cells[rowper, colper].Value))
                            {
                                if (kdFormatPer.KDSPercentCellType == null)
                                    mWorkSheet.KDSSheet.Cells[rowper, colper].CellType = kdFormatPer.KDSBaseCellType;
                                else
                                    mWorkSheet.KDSSheet.Cells[rowper, colper].CellType = kdFormatPer.KDSPercentCellType;
                            }
                            else
                                continue;
                        }
                    }
                    break;
                // Applied cell by cell like the cases above. A cell that fails IsValid keeps
                // whatever type it had, including a hyperlink type.
                case "KDGeneralFormat":
                    for (int rowgen = RowIndex; rowgen < RowIndex2 + 1; rowgen++)
                    {
                        for (int colgen = ColumnIndex; colgen < ColumnIndex2 + 1; colgen++)
                        {
                            KDGeneralFormat kdFormatGen = format as KDGeneralFormat;
                            if (kdFormatGen.IsValid(mWorkSheet.KDSSheet.Cells[rowgen, colgen].Value))
                            {
                                if (kdFormatGen.KDGeneralCellType == null)
                                    mWorkSheet.KDSSheet.Cells[rowgen, colgen].CellType = kdFormatGen.KDSBaseCellType;
                                else
                                    mWorkSheet.KDSSheet.Cells[rowgen, colgen].CellType = kdFormatGen.KDGeneralCellType;
                            }
                            else
                                continue;
                        }
                    }
                    break;
                case "KDScientCountFormat":
                    for (int rowScient = RowIndex; rowScient < RowIndex2 + 1; rowScient++)
                    {
                        for (int colScient = ColumnIndex; colScient < ColumnIndex2 + 1; colScient++)
                        {
                            KDScientCountFormat kdFormatScient = format as KDScientCountFormat;
                            if (kdFormatScient.IsValid(mWorkSheet.KDSSheet.Cells[rowScient, colScient].Value))
                            {
                                if (kdFormatScient.KDScientCountCellType == null)
                                    mWorkSheet.KDSSheet.Cells[rowScient, colScient].CellType = kdFormatScient.KDSBaseCellType;
                                else
                                    mWorkSheet.KDSSheet.Cells[rowScient, colScient].CellType = kdFormatScient.KDScientCountCellType;
                            }
                            else
                                continue;
                        }
                    }
                    break;
                case "KDDateTimeFormat":
                    for (int rowdt = RowIndex; rowdt < RowIndex2 + 1; rowdt++)
                    {
                        for (int coldt = ColumnIndex; coldt < ColumnIndex2 + 1; coldt++)
                        {
                            KDDateTimeFormat kdFormatDt = format as KDDateTimeFormat;
                            if (kdFormatDt.IsValid(mWorkSheet.KDSSheet.Cells[rowdt, coldt].Value))
                            {
                                if (kdFormatDt.KDSDateTimeCellType == null)
                                    mWorkSheet.KDSSheet.Cells[rowdt, coldt].CellType = kdFormatDt.KDSBaseCellType;
                                else
                                    mWorkSheet.KDSSheet.Cells[rowdt, coldt].CellType = kdFormatDt.KDSDateTimeCellType;
                            }
                            else
                                continue;
                        }
                    }
                    break;
                case "KDMaskFormat":
                    for (int rowmask = RowIndex; rowmask < RowIndex2 + 1; rowmask++)
                    {
                        for (int colmask = ColumnIndex; colmask < ColumnIndex2 + 1; colmask++)
                        {
                            KDMaskFormat kdFormatMask = format as KDMaskFormat;
                            if (kdFormatMask.IsValid(mWorkSheet.KDSSheet.Cells[rowmask, colmask].Value))
                            {
                                if (kdFormatMask.KDSMaskCellType == null)
                                    mWorkSheet.KDSSheet.Cells[rowmask, colmask].CellType = kdFormatMask.KDSBaseCellType;
                                else
                                    mWorkSheet.KDSSheet.Cells[rowmask, colmask].CellType = kdFormatMask.KDSMaskCellType;
                            }
                            else
                                continue;
                        }
                    }
                    break;
                case "KDTextFormat":
                    for (int rowtxt = RowIndex; rowtxt < RowIndex2 + 1; rowtxt++)
                    {
                        for (int coltxt = ColumnIndex; coltxt < ColumnIndex2 + 1; coltxt++)
                        {
                            KDTextFormat kdFormatText = format as KDTextFormat;
                            if (kdFormatText.IsValid(mWorkSheet.KDSSheet.Cells[rowtxt, coltxt].Value))
                            {
                                if (kdFormatText.KDSTextCellType == null)
                                    mWorkSheet.KDSSheet.Cells[rowtxt, coltxt].CellType = kdFormatText.KDSBaseCellType;
                                else
                                    mWorkSheet.KDSSheet.Cells[rowtxt, coltxt].CellType = kdFormatText.KDSTextCellType;
                            }
                            else
                                continue;
                        }
                    }
                    break;
                case "KDChnFormat":
                    for (int rowChn = RowIndex; rowChn < RowIndex2 + 1; rowChn++)
                    {
                        for (int colChn = ColumnIndex; colChn < ColumnIndex2 + 1; colChn++)
                        {
                            KDChnFormat kdChnFormat = format as KDChnFormat;
                            if (kdChnFormat.IsValid(mWorkSheet.KDSSheet.Cells[rowChn, colChn].Value))
                            {
                                if (kdChnFormat.KDChnCellType == null)
                                    mWorkSheet.KDSSheet.Cells[rowChn, colChn].CellType = kdChnFormat.KDSBaseCellType;
                                else
                                    mWorkSheet.KDSSheet.Cells[rowChn, colChn].CellType = kdChnFormat.KDChnCellType;
                            }
                            else
                                continue;
                        }
                    }
                    break;
                case "KDMultilingualFormat":
                    for (int rowmul = RowIndex; rowmul < RowIndex2 + 1; rowmul++)
                    {
                        for (int colmul = ColumnIndex; colmul < ColumnIndex2 + 1; colmul++)
                        {
                            KDMultilingualFormat kdMultilFormat = format as KDMultilingualFormat;
                            if (kdMultilFormat.IsValid(mWorkSheet.KDSSheet.Cells[rowmul, colmul].Value))
                            {
                                if (kdMultilFormat.KDMultilingualCellType == null)
                                    mWorkSheet.KDSSheet.Cells[rowmul, colmul].CellType = kdMultilFormat.KDSBaseCellType;
                                else
                                    mWorkSheet.KDSSheet.Cells[rowmul, colmul].CellType = kdMultilFormat.KDMultilingualCellType;
                            }
                            else
                                continue;
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns FarPoint's preferred height for the cell's row. Nothing is resized.
        /// GetPreferredColumnWidth below does the same for the column.
        /// </summary>
        public float GetPreferredRowHeight()
        {
            return mKDSRange.Row.GetPreferredHeight();
        }

        public float GetPreferredColumnWidth()
        {
            return mKDSRange.Column.GetPreferredWidth();
        }

        ///  <summary>
        /// 凭证编号
        /// </summary>
        public void SetStampCell()
        {
            // Pads numeric texts in the workbook selection to six characters with leading zeros.
            // Texts already six or more characters long, and non-numeric cells, are left
            // unchanged.
            string cellText = "";
            string prefix = "0";
            string newValue = "";
            var startRow = mWorkBook.Selection.RowIndex;
            var startCol = mWorkBook.Selection.ColumnIndex;
            for (int row = startRow; row < mWorkBook.Selection.RowIndex2 + 1; row++)
            {
                for (int col = startCol; col < mWorkBook.Selection.ColumnIndex2 + 1; col++)
                {
                    cellText = mWorkSheet.KDSSheet.Cells[row, col].Value == null ? "" : mWorkSheet.KDSSheet.Cells[row, col].Value.ToString();
                    if (Tools.IsNumeric(cellText))
                    {
                        if (cellText.Length < 6)
                        {
                            // The single "0" is padded out to the missing length. For "42",
                            // "0".PadLeft(4, '0') gives "0000" and the result is "000042". For a
                            // five-character "12345", PadLeft(1) leaves "0", giving "012345".
                            newValue = prefix.PadLeft(6 - cellText.Length, '0') + cellText;
                            // The cell is switched to a general type and its old value reset
                            // before the padded string is written, so the value is stored as the
                            // padded text rather than through the previous numeric cell type.
                            mWorkSheet.KDSSheet.Cells[row, col].CellType = new FarPoint.Win.Spread.CellType.GeneralCellType();
                            mWorkSheet.KDSSheet.Cells[row, col].ResetValue();
                            mWorkSheet.KDSSheet.SetValue(row, col, newValue, false);
                            mWorkBook.StopCellEditing();
                        }
                    }
                }
            }
            mWorkBook.Selection.GetPreferredColumnWidth();
        }

        /// <summary>
        /// Converts each numeric cell in the workbook selection to Chinese number text through
        /// NumberConvert, with toUpper passed through unchanged, and stores it under a general cell
        /// type.
        /// </summary>
        public void SetNumberToChnText(bool toUpper, out string strOriginalValue)
        {
            NumberConvert numberConvert = new NumberConvert();
            string cellText = "";
            string newValue = "";
            strOriginalValue = "";
            for (int row = mWorkBook.Selection.RowIndex; row < mWorkBook.Selection.RowIndex2 + 1; row++)
            {
                for (int col = mWorkBook.Selection.ColumnIndex; col < mWorkBook.Selection.ColumnIndex2 + 1; col++)
                {
                    cellText = mWorkSheet.KDSSheet.Cells[row, col].Value == null ? "" : mWorkSheet.KDSSheet.Cells[row, col].Value.ToString();
                    if (Tools.IsNumeric(cellText))
                    {
                        // Overwritten for each converted cell, so on return it holds the text of
                        // the last converted cell in row-major order, or an empty string when no
                        // cell was numeric.
                        strOriginalValue = cellText;
                        newValue = numberConvert.ConvertToChnText(cellText, toUpper);
                        mWorkSheet.KDSSheet.Cells[row, col].CellType = new FarPoint.Win.Spread.CellType.GeneralCellType();
                        mWorkSheet.KDSSheet.Cells[row, col].ResetValue();
                        mWorkSheet.KDSSheet.SetValue(row, col, newValue, false);
                        mWorkBook.StopCellEditing();
                    }
                }
            }
            mWorkBook.Selection.GetPreferredColumnWidth();
        }

        /// <summary>
        /// Adds one decimal place when addDesc is true and removes one otherwise, for each numeric
        /// cell in this instance's block. The starting count is read from the displayed text. Limit
        /// hits are collected and reported once after the loop.
        /// </summary>
        public void SetDesc(bool addDesc)
        {
            string cellText = "";
            string strCurrFormat = "";
            string displayText = "";
            string prefix = "0";
            string cellTypeName = "";
            int digit = 0;

            List<Tuple<int, string>> messages = new List<Tuple<int, string>>();
            for (int row = RowIndex; row < RowIndex2 + 1; row++)
            {
                for (int col = ColumnIndex; col < ColumnIndex2 + 1; col++)
                {
                    cellText = mWorkSheet.KDSSheet.Cells[row, col].Value == null ? "" : mWorkSheet.KDSSheet.Cells[row, col].Value.ToString();
                    if (Tools.IsNumeric(cellText))
                    {
                        displayText = mWorkSheet.KDSSheet.Cells[row, col].Text;
                        displayText = displayText.Replace("%", "");
                        // This counts digits after the last "." in the displayed text, with "%"
                        // stripped first. For "12.345%" the cleaned text is "12.345" and digit = 6
                        // - 2 - 1 = 3. A cell with no "." in its text has 0.
                        digit = 0;
                        if (displayText.Trim().LastIndexOf(".") > 0)
                        {
                            digit = displayText.Length - displayText.LastIndexOf(".") - 1;
                        }
                        // A cell with no type gets a general type first, so it goes through the
                        // General branch below.
                        if (mWorkSheet.KDSSheet.Cells[row, col].CellType == null)
                        {
                            mWorkSheet.KDSSheet.Cells[row, col].CellType = new GeneralCellType();
                        }
                        // Matches full type names exactly. Any other type, including a subclass of
                        // a listed one, reaches default and is left as it is.
                        cellTypeName = mWorkSheet.KDSSheet.Cells[row, col].CellType.GetType().ToString();
                        switch (cellTypeName)
                        {
                            case "FarPoint.Win.Spread.CellType.CurrencyCellType":
                                {
                                    // Builds a fresh currency format instead of wrapping the
                                    // cell's existing type. Symbol, separator and the
                                    // ±999999999999999 limits are reset to these values, and only
                                    // the decimal count carries over, from the displayed text.
                                    KDCurrencyFormat kdCurFormat = new KDCurrencyFormat();
                                    kdCurFormat.ShowCurrencySymbol = true;
                                    kdCurFormat.Separator = ",";
                                    kdCurFormat.MaximumValue = 999999999999999;
                                    kdCurFormat.MinimumValue = -999999999999999;
                                    kdCurFormat.ShowSeparator = true;
                                    kdCurFormat.DecimalPlaces = digit;
                                    if (addDesc)
                                    {
                                        // The cap allows up to 16 decimal places after the
                                        // increment.
                                        if (kdCurFormat.DecimalPlaces < 16)
                                        {
                                            kdCurFormat.DecimalPlaces += 1;
                                            mWorkSheet.KDSSheet.Cells[row, col].CellType = kdCurFormat.KDSCurrencyCellType;
                                        }
                                        else
                                        {
                                            // Messages are keyed by a small id: 1 for the upper
                                            // limit, 2 for the two-place currency floor, 3 for the
                                            // zero floor. The Any check keeps one entry per id
                                            // however many cells hit that limit.
                                            if (!messages.Any(p => p.Item1 == 1))
                                            {
                                                //小数位数最大为16位。
                                                string msg = ResManager.LoadKDString("小数位数最大为16位。", "002414030003079", SubSystemType.KD);
                                                messages.Add(Tuple.Create(1, msg));
                                            }
                                        } 
                                    }
                                    else
                                    {
                                        // Currency decimals never drop below 2. At 3 or more one
                                        // place is removed. A cell showing "1.25" has digit 2 and
                                        // produces the floor message instead of a change.
                                        if (kdCurFormat.DecimalPlaces >= 3)
                                        {
                                            kdCurFormat.DecimalPlaces -= 1;
                                            mWorkSheet.KDSSheet.Cells[row, col].CellType = kdCurFormat.KDSCurrencyCellType;
                                        }
                                        else
                                        {
                                            if (!messages.Any(p => p.Item1 == 2))
                                            {
                                                //小数位数不能小于2。
                                                string msg = ResManager.LoadKDString("小数位数不能小于2。", "002414030020966", SubSystemType.KD);
                                                messages.Add(Tuple.Create(2, msg));
                                            }
                                        }
                                    }
                                }
                                break;
                            case "Kingdee.BOS.WinForm.KDS20Lib.KDAccountCellType":
                                {
                                    // The account format is also built fresh, with only the symbol
                                    // and decimal count set. It follows the same limits as
                                    // currency: up to 16 when adding, a floor of 2 when removing.
                                    KDAccountFormat kdAccFormat = new KDAccountFormat();
                                    kdAccFormat.ShowCurrencySymbol = true;
                                    kdAccFormat.DecimalPlaces = digit;

                                    if (addDesc)
                                    {
                                        if (kdAccFormat.DecimalPlaces < 16)
                                        {
                                            kdAccFormat.DecimalPlaces += 1;
                                            mWorkSheet.KDSSheet.Cells[row, col].CellType = kdAccFormat.KDSAccountCellType;
                                        }
                                        else
                                        {
                                            if (!messages.Any(p => p.Item1 == 1))
                                            {
                                                //小数位数最大为16位。
                                                string msg = ResManager.LoadKDString("小数位数最大为16位。", "002414030003079", SubSystemType.KD);
                                                messages.Add(Tuple.Create(1, msg));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (kdAccFormat.DecimalPlaces >= 3)
                                        {
                                            kdAccFormat.DecimalPlaces -= 1;
                                            mWorkSheet.KDSSheet.Cells[row, col].CellType = kdAccFormat.KDSAccountCellType;
                                        }
                                        else
                                        {
                                            if (!messages.Any(p => p.Item1 == 2))
                                            {
                                                //小数位数不能小于2。
                                                string msg = ResManager.LoadKDString("小数位数不能小于2。", "002414030020966", SubSystemType.KD);
                                                messages.Add(Tuple.Create(2, msg));
                                            }
                                        }
                                    }
                                }
                                break;
                            case "FarPoint.Win.Spread.CellType.GeneralCellType":
                            case "FarPoint.Win.Spread.CellType.EmptyCellType":
                                {
                                    KDGeneralFormat kdGeneral = new KDGeneralFormat();

                                    if (addDesc)
                                    {
                                        // The general pattern comes from "0" right-padded to digit
                                        // + 1 zeros. digit 2 gives "####.000", and digit 0 gives
                                        // "####.0".
                                        if (digit >= 0 && digit < 16)
                                        {
                                            strCurrFormat = "####." + prefix.PadRight(digit + 1, '0');
                                            kdGeneral.FormatString = strCurrFormat.Trim();
                                            mWorkSheet.KDSSheet.Cells[row, col].CellType = kdGeneral.KDGeneralCellType;
                                        }
                                        else
                                        {
                                            if (!messages.Any(p => p.Item1 == 1))
                                            {
                                                //小数位数最大为16位。
                                                string msg = ResManager.LoadKDString("小数位数最大为16位。", "002414030003079", SubSystemType.KD);
                                                messages.Add(Tuple.Create(1, msg));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Removing goes from digit places to digit - 1. digit 1
                                        // drops the decimal point and gives "####". digit 3 gives
                                        // "####." plus "0".PadRight(2, '0'), which is "####.00".
                                        // digit 0 reports the zero floor instead.
                                        if (digit > 0)
                                        {
                                            if (digit == 1)
                                            {
                                                strCurrFormat = "####";
                                                kdGeneral.FormatString = strCurrFormat.Trim();
                                            }
                                            else
                                            {
                                                strCurrFormat = "####." + prefix.PadRight(digit - 1, '0');
                                                kdGeneral.FormatString = strCurrFormat.Trim();
                                            }
                                            mWorkSheet.KDSSheet.Cells[row, col].CellType = kdGeneral.KDGeneralCellType;
                                        }
                                        else
                                        {
                                            if (!messages.Any(p => p.Item1 == 3))
                                            {
                                                //小数位数不能小于0。
                                                string msg = ResManager.LoadKDString("小数位数不能小于0。", "002414030020967", SubSystemType.KD);
                                                messages.Add(Tuple.Create(3, msg));
                                            }
                                        }
                                    }
                                }
                                break;
                            case "FarPoint.Win.Spread.CellType.NumberCellType":
                                {
                                    KDNumberFormat kdNum = new KDNumberFormat();

                                    // The number format is also built fresh with a separator and
                                    // the same limits. Unlike currency it may go down to zero
                                    // decimals.
                                    kdNum.Separator = ",";
                                    kdNum.MaximumValue = 999999999999999;
                                    kdNum.MinimumValue = -999999999999999;
                                    kdNum.ShowSeparator = true;
                                    kdNum.DecimalPlaces = digit;
                                    if (addDesc)
                                    {
                                        if (kdNum.DecimalPlaces < 16)
                                        {
                                            kdNum.DecimalPlaces += 1;
                                            mWorkSheet.KDSSheet.Cells[row, col].CellType = kdNum.KDSNumberCellType;
                                        }
                                        else
                                        {
                                            if (!messages.Any(p => p.Item1 == 1))
                                            {
                                                //小数位数最大为16位。
                                                string msg = ResManager.LoadKDString("小数位数最大为16位。", "002414030003079", SubSystemType.KD);
                                                messages.Add(Tuple.Create(1, msg));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (kdNum.DecimalPlaces > 0)
                                        {
                                            kdNum.DecimalPlaces -= 1;
                                            mWorkSheet.KDSSheet.Cells[row, col].CellType = kdNum.KDSNumberCellType;
                                        }
                                        else
                                        {
                                            if (!messages.Any(p => p.Item1 == 3))
                                            {
                                                //小数位数不能小于0。
                                                string msg = ResManager.LoadKDString("小数位数不能小于0。", "002414030020967", SubSystemType.KD);
                                                messages.Add(Tuple.Create(3, msg));
                                            }
                                        }
                                    }
                                }
                                break;
                            case "FarPoint.Win.Spread.CellType.PercentCellType":
                            case "Kingdee.BOS.WinForm.KDS20Lib.KDPercentCellType":
                                {
                                    KDPercentFormat kdPer = new KDPercentFormat();

                                    // The percent format is built fresh without a separator and
                                    // with FixedPoint on. Its count comes from the display text
                                    // after the "%" is stripped, and it may reach zero decimals.
                                    kdPer.ShowSeparator = false;
                                    kdPer.MaximumValue = 999999999999999;
                                    kdPer.MinimumValue = -999999999999999;
                                    kdPer.DecimalPlaces = digit;
                                    kdPer.FixedPoint = true;
                                    if (addDesc)
                                    {
                                        if (kdPer.DecimalPlaces < 16)
                                        {
                                            kdPer.DecimalPlaces += 1;
                                            mWorkSheet.KDSSheet.Cells[row, col].CellType = kdPer.KDSPercentCellType;
                                        }
                                        else
                                        {
                                            if (!messages.Any(p => p.Item1 == 1))
                                            {
                                                //小数位数最大为16位。
                                                string msg = ResManager.LoadKDString("小数位数最大为16位。", "002414030003079", SubSystemType.KD);
                                                messages.Add(Tuple.Create(1, msg));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (kdPer.DecimalPlaces > 0)
                                        {
                                            kdPer.DecimalPlaces -= 1;
                                            mWorkSheet.KDSSheet.Cells[row, col].CellType = kdPer.KDSPercentCellType;
                                        }
                                        else
                                        {
                                            if (!messages.Any(p => p.Item1 == 3))
                                            {
                                                //小数位数不能小于0。
                                                string msg = ResManager.LoadKDString("小数位数不能小于0。", "002414030020967", SubSystemType.KD);
                                                messages.Add(Tuple.Create(3, msg));
                                            }
                                        }
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            // A single message is shown alone. Several are joined one per line, in the order first
            // met, and shown in one box, so the user sees at most one dialog per call.
            if (messages.Count > 0)
            {
                if (messages.Count == 1)
                {
                    ShowMessage(messages[0].Item2);
                }
                else
                {
                    StringBuilder sb = new StringBuilder();
                    messages.ForEach(p => sb.AppendLine(p.Item2));
                    ShowMessage(sb.ToString());
                } 
            }
        }
        /// <summary>
        /// Sets an exact number of decimal places, from 0 to 16, on each numeric cell of this
        /// instance's block. Unlike the stepping overload, it wraps each cell's existing type, so
        /// settings other than the decimal count are kept.
        /// </summary>
        public void SetDesc(int digit)
        {
            string cellText = "";
            ICellType cellType = null;
            string cellTypeName = "";
            string formatString = "";


            // Both bounds are checked before any cell is touched. An out-of-range digit shows one
            // message and changes nothing.
            if (digit > 16)
            {
                string msg = ResManager.LoadKDString("小数位数最大为16位。", "002414030003079", SubSystemType.KD);
                ShowMessage(msg);
                return;
            }
            if (digit < 0)
            {
                string msg = ResManager.LoadKDString("小数位数不能小于0。", "002414030020967", SubSystemType.KD);
                ShowMessage(msg);
                return;
            }
            string strMsg = string.Empty;
            for (int row = RowIndex; row < RowIndex2 + 1; row++)
            {
                for (int col = ColumnIndex; col < ColumnIndex2 + 1; col++)
                {
                    cellText = mWorkSheet.KDSSheet.Cells[row, col].Value == null ? "" : mWorkSheet.KDSSheet.Cells[row, col].Value.ToString();
                    if (Tools.IsNumeric(cellText))
                    {
                        if (mWorkSheet.KDSSheet.Cells[row, col].CellType == null)
                        {
                            mWorkSheet.KDSSheet.Cells[row, col].CellType = new GeneralCellType();
                        }
                        cellType = mWorkSheet.KDSSheet.Cells[row, col].CellType;
                        cellTypeName = cellType.GetType().ToString();
                        switch (cellTypeName)
                        {
                            case "FarPoint.Win.Spread.CellType.CurrencyCellType":
                                // Currency and account cells need at least 2 places. Such cells
                                // are skipped, and one message is shown after the loop, while
                                // cells of other types in the same block are still changed.
                                if (digit < 2)
                                {
                                    if (string.IsNullOrWhiteSpace(strMsg))
                                    {
                                        strMsg = ResManager.LoadKDString("小数位数不能小于2。", "002414030020966", SubSystemType.KD);
                                    }
                                }
                                else
                                {
                                    KDCurrencyFormat currentFormat = new KDCurrencyFormat(cellType as CurrencyCellType);
                                    currentFormat.DecimalPlaces = digit;
                                    mWorkSheet.KDSSheet.Cells[row, col].CellType = currentFormat.KDSCurrencyCellType;
                                }
                                break;
                            case "Kingdee.BOS.WinForm.KDS20Lib.KDAccountCellType":
                                if (digit < 2)
                                {
                                    if (string.IsNullOrWhiteSpace(strMsg))
                                    {
                                        strMsg = ResManager.LoadKDString("小数位数不能小于2。", "002414030020966", SubSystemType.KD);
                                    }
                                }
                                else
                                {
                                    KDAccountFormat currentFormat = new KDAccountFormat(cellType as KDAccountCellType);
                                    currentFormat.DecimalPlaces = digit;
                                    mWorkSheet.KDSSheet.Cells[row, col].CellType = currentFormat.KDSAccountCellType;
                                }
                                break;
                            case "FarPoint.Win.Spread.CellType.GeneralCellType":
                            case "FarPoint.Win.Spread.CellType.EmptyCellType":
                                // An empty cell type is replaced with a new general type before
                                // wrapping, since the general wrapper is constructed from a
                                // GeneralCellType.
                                if (cellType is EmptyCellType)
                                {
                                    cellType = new GeneralCellType();
                                }
                                KDGeneralFormat generalFormat = new KDGeneralFormat(cellType as GeneralCellType);
                                // Uses "###0." plus digit zeros. With digit = 3 the pattern is
                                // "###0.000". With digit = 0 it is "###0.", which shows no decimals.
                                formatString = "###0." + new string('0', digit);
                                generalFormat.FormatString = formatString.Trim();
                                mWorkSheet.KDSSheet.Cells[row, col].CellType = generalFormat.KDGeneralCellType;
                                break;
                            case "FarPoint.Win.Spread.CellType.NumberCellType":
                                // Number and percent cells take any digit from 0 to 16, with no
                                // message.
                                KDNumberFormat numberFormat = new KDNumberFormat(cellType as NumberCellType);
                                numberFormat.DecimalPlaces = digit;
                                mWorkSheet.KDSSheet.Cells[row, col].CellType = numberFormat.KDSNumberCellType;
                                break;
                            case "FarPoint.Win.Spread.CellType.PercentCellType":
                            case "Kingdee.BOS.WinForm.KDS20Lib.KDPercentCellType":
                                KDPercentFormat percentFormat = new KDPercentFormat(cellType as PercentCellType);
                                percentFormat.DecimalPlaces = digit;
                                mWorkSheet.KDSSheet.Cells[row, col].CellType = percentFormat.KDSPercentCellType;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            if (!string.IsNullOrWhiteSpace(strMsg))
            {
                ShowMessage(strMsg);
            }
        }
        #region XML或者表格格式，需要对kds range进行操作
        /// <summary>
        /// 设置字体
        /// </summary>
        /// <param name="isSample">是否是样表</param>
        public void SetFontRegular(bool isSample)
        {
            // Every font setter funnels into UpdateKDFontProperty. Regular passes an empty string,
            // which the Regular case ignores because it only clears the four style flags.
            UpdateKDFontProperty(KDFontProperty.Regular, "", isSample);
        }
        public void SetFontBold(bool bold, bool isSample)
        {
            UpdateKDFontProperty(KDFontProperty.Bold, bold, isSample);
        }
        public void SetFontItalic(bool italic, bool isSample)
        {
            UpdateKDFontProperty(KDFontProperty.Italic, italic, isSample);
        }
        public void SetFontUnderLine(bool underLine, bool isSample)
        {
            UpdateKDFontProperty(KDFontProperty.UnderLine, underLine, isSample);
        }
        public void SetFontStrikeout(bool strikeout, bool isSample)
        {
            UpdateKDFontProperty(KDFontProperty.Strikeout, strikeout, isSample);
        }
        public void SetFontName(string name, bool isSample)
        {
            UpdateKDFontProperty(KDFontProperty.Name, name, isSample);
        }
        public void SetFontSize(float size, bool isSample)
        {
            UpdateKDFontProperty(KDFontProperty.Size, size, isSample);
        }
        /// <summary>
        /// Installs a hyperlink cell type bound to this range and records the link in the tag. With
        /// linkText "Go", sheet "Sheet2", range "A1" and true, the tag becomes
        /// "HyperLink:[Go]|[Sheet2]|[A1]|[True]". The tag replaces any KDCellTag that ItemFormula
        /// would have read.
        /// </summary>
        public void SetHyperLinkRange(string linkText, string strSheetName, string strCellRange, bool blnChangeShowText)
        {
            mWorkBook.EditMode = true;
            mKDSRange.CellType = new KDHyperLinkFormat(this, linkText, strSheetName, strCellRange);
            mKDSRange.Tag = string.Format("HyperLink:[{0}]|[{1}]|[{2}]|[{3}]", linkText, strSheetName, strCellRange, blnChangeShowText);
            mWorkBook.StopCellEditing();
        }
        /// <summary>
        /// Builds the per-cell font map for the workbook selection, then applies it as one undoable
        /// action, so a single undo restores every cell's previous font.
        /// </summary>
        private void UpdateKDFontProperty(KDFontProperty property, object value, bool isSample)
        {
            Dictionary<string, object> RangenewFont = GetRangeNewFont(property, value);
            mWorkBook.PerformCellRangeFontUndoAction(RangenewFont, isSample);
        }
        /// <summary>
        /// Starts from each selected cell's own current font and changes one property. Every other
        /// font property survives cell by cell. The map is returned without being applied.
        /// </summary>
        public Dictionary<string, object> GetRangeNewFont(KDFontProperty property, object value)
        {
            Dictionary<string, object> RangenewFont = new Dictionary<string, object>();
            int nRowIndex = mWorkBook.Selection.RowIndex;
            int nRowIndex2 = mWorkBook.Selection.RowIndex2;
            int nColIndex = mWorkBook.Selection.ColumnIndex;
            int nColIndex2 = mWorkBook.Selection.ColumnIndex2;
            string key = "";
            for (int row = nRowIndex; row < nRowIndex2 + 1; row++)
            {
                for (int col = nColIndex; col < nColIndex2 + 1; col++)
                {
                    KDFont currentFont = new KDFont(mWorkSheet.KDSSheet.Cells[row, col].Font);
                    switch (property)
                    {
                        case KDFontProperty.Size:
                            // The value's boxed type must match the property exactly: float for
                            // Size and bool for the style flags. Any other type throws
                            // InvalidCastException. Regular clears the four style flags.
                            currentFont.Size = (float)value;
                            break;
                        case KDFontProperty.Name:
                            currentFont.Name = value.ToString();
                            break;
                        case KDFontProperty.Strikeout:
                            currentFont.Strikeout = (bool)value;
                            break;
                        case KDFontProperty.UnderLine:
                            currentFont.Underline = (bool)value;
                            break;
                        case KDFontProperty.Italic:
                            currentFont.Italic = (bool)value;
                            break;
                        case KDFontProperty.Bold:
                            currentFont.Bold = (bool)value;
                            break;
                        case KDFontProperty.Regular:
                            currentFont.Bold = currentFont.Italic = currentFont.Underline = currentFont.Strikeout = false;
                            break;
                        default:
                            break;
                    }
                    key = string.Format("{0}:{1}", row, col);
                    RangenewFont[key] = currentFont.KDSFont;
                }
            }
            return RangenewFont;
        }
        /// <summary>
        /// Uses one font built from the arguments for every selected cell, so name, size and style
        /// become identical across the selection. Like the other overload, it only returns the map.
        /// </summary>
        public Dictionary<string, object> GetRangeNewFont(string fontFamilyName, float fontSize, FontStyle fontStyle)
        {
            Dictionary<string, object> RangenewFont = new Dictionary<string, object>();
            int nRowIndex = mWorkBook.Selection.RowIndex;
            int nRowIndex2 = mWorkBook.Selection.RowIndex2;
            int nColIndex = mWorkBook.Selection.ColumnIndex;
            int nColIndex2 = mWorkBook.Selection.ColumnIndex2;
            string key = "";
            KDFont currentFont = new KDFont(fontFamilyName, fontSize, fontStyle);
            for (int row = nRowIndex; row < nRowIndex2 + 1; row++)
            {
                for (int col = nColIndex; col < nColIndex2 + 1; col++)
                {
                    key = string.Format("{0}:{1}", row, col);
                    RangenewFont[key] = currentFont.KDSFont;
                }
            }
            return RangenewFont;
        }
        /// <summary>
        /// The same colour map serves both cases. The flag only chooses whether the workbook
        /// records a fore-colour or a back-colour action.
        /// </summary>
        public void SetRangeColor(Color newColor, bool foreColor, bool isSample)
        {

            Dictionary<string, object> RangenewfontColor = GetRangeNewProperty(newColor);
            if (foreColor)
            {
                mWorkBook.PerformCellRangeForeColorUndoAction(RangenewfontColor, isSample);
            }
            else
            {
                mWorkBook.PerformCellRangeBackColorUndoAction(RangenewfontColor, isSample);
            }
        }
        public void SetRangeHorizontalAlignment(KDSEnums.enuHAlign hAlign, bool isSample)
        {
            Dictionary<string, object> RangenewHAlign = GetRangeNewProperty(hAlign);
            mWorkBook.PerformCellRangeHAlignUndoAction(RangenewHAlign, isSample);
        }
        public void SetRangeVerticalAlignment(KDSEnums.enuVAlign vAlign, bool isSample)
        {
            Dictionary<string, object> RangenewVAlign = GetRangeNewProperty(vAlign);
            mWorkBook.PerformCellRangeVAlignUndoAction(RangenewVAlign, isSample);
        }
        /// <summary>
        /// Maps every cell of the workbook selection to the same value. A 2×2 selection from row 1,
        /// column 1 gives the keys "1:1", "1:2", "2:1" and "2:2".
        /// </summary>
        public Dictionary<string, object> GetRangeNewProperty(object value)
        {
            Dictionary<string, object> RangenewProperty = new Dictionary<string, object>();
            string key = "";
            int nRowIndex = mWorkBook.Selection.RowIndex;
            int nRowIndex2 = mWorkBook.Selection.RowIndex2;
            int nColIndex = mWorkBook.Selection.ColumnIndex;
            int nColIndex2 = mWorkBook.Selection.ColumnIndex2;
            for (int row = nRowIndex; row < nRowIndex2 + 1; row++)
            {
                for (int col = nColIndex; col < nColIndex2 + 1; col++)
                {
                    key = string.Format("{0}:{1}", row, col);
                    RangenewProperty[key] = value;
                }
            }
            return RangenewProperty;
        }
        /// <summary>
        /// Each dictionary must hold four entries named by its prefix, for example "HTopColor",
        /// "HTopWidth", "HTopDashStyle" and "HTopCompoundArray", boxed as Color, int, DashStyle and
        /// float[]. A missing key throws KeyNotFoundException, and a wrongly boxed value throws
        /// InvalidCastException.
        /// </summary>
        public Dictionary<string, object> GetRangeNewBorder(
            Dictionary<string, object> dicHTop,
            Dictionary<string, object> dicHMid,
            Dictionary<string, object> dicHBottom,
            Dictionary<string, object> dicVLeft,
            Dictionary<string, object> dicVMid,
            Dictionary<string, object> dicVRight)
        {
            Dictionary<string, object> RangenewBorder = new Dictionary<string, object>();
            int nRowIndex = mWorkBook.Selection.RowIndex;
            int nRowIndex2 = mWorkBook.Selection.RowIndex2;
            int nColIndex = mWorkBook.Selection.ColumnIndex;
            int nColIndex2 = mWorkBook.Selection.ColumnIndex2;
            string key = "";
            for (int row = nRowIndex; row < nRowIndex2 + 1; row++)
            {
                for (int col = nColIndex; col < nColIndex2 + 1; col++)
                {
                    KDBorderSide topSide = new KDBorderSide();
                    KDBorderSide bottomSide = new KDBorderSide();
                    KDBorderSide leftSide = new KDBorderSide();
                    KDBorderSide rightSide = new KDBorderSide();

                    // With several rows, the first row takes its top side from HTop and its bottom
                    // from HMid. Middle rows use HMid for both, and the last row uses HMid on top
                    // and HBottom below. For rows 1 to 3 that means three distinct assignments.
                    // dicHMid is read only in this branch, so a one-row selection never touches
                    // it.
                    if (nRowIndex != nRowIndex2)
                    {
                        //起始行
                        if (row == nRowIndex)
                        {
                            topSide = new KDBorderSide(true, (Color)dicHTop["HTopColor"],
                                (int)dicHTop["HTopWidth"], (DashStyle)dicHTop["HTopDashStyle"], null, (float[])dicHTop["HTopCompoundArray"]);
                            bottomSide = new KDBorderSide(true, (Color)dicHMid["HMidColor"],
                                (int)dicHMid["HMidWidth"], (DashStyle)dicHMid["HMidDashStyle"], null, (float[])dicHMid["HMidCompoundArray"]);
                        }
                        //中间行
                        else if ((row > nRowIndex) && (row < nRowIndex2))
                        {
                            topSide = new KDBorderSide(true, (Color)dicHMid["HMidColor"],
                                 (int)dicHMid["HMidWidth"], (DashStyle)dicHMid["HMidDashStyle"], null, (float[])dicHMid["HMidCompoundArray"]);
                            bottomSide = new KDBorderSide(true, (Color)dicHMid["HMidColor"],
                                (int)dicHMid["HMidWidth"], (DashStyle)dicHMid["HMidDashStyle"], null, (float[])dicHMid["HMidCompoundArray"]);
                        }
                        //末尾行
                        else if (row == nRowIndex2)
                        {
                            topSide = new KDBorderSide(true, (Color)dicHMid["HMidColor"],
                                (int)dicHMid["HMidWidth"], (DashStyle)dicHMid["HMidDashStyle"], null, (float[])dicHMid["HMidCompoundArray"]);
                            bottomSide = new KDBorderSide(true, (Color)dicHBottom["HBottomColor"],
                                (int)dicHBottom["HBottomWidth"], (DashStyle)dicHBottom["HBottomDashStyle"], null, (float[])dicHBottom["HBottomCompoundArray"]);
                        }
                    }
                    else//单行情况
                    {
                        // A single row uses the outer top and bottom settings on the same cells
                        // and never reads the middle dictionary.
                        topSide = new KDBorderSide(true, (Color)dicHTop["HTopColor"],
                                (int)dicHTop["HTopWidth"], (DashStyle)dicHTop["HTopDashStyle"], null, (float[])dicHTop["HTopCompoundArray"]);
                        bottomSide = new KDBorderSide(true, (Color)dicHBottom["HBottomColor"],
                            (int)dicHBottom["HBottomWidth"], (DashStyle)dicHBottom["HBottomDashStyle"], null, (float[])dicHBottom["HBottomCompoundArray"]);
                    }

                    // Columns follow the same plan: VLeft on the first column's left side, VMid on
                    // every inner edge, VRight on the last column's right side. A single column
                    // uses VLeft and VRight and never reads dicVMid.
                    if (nColIndex != nColIndex2)
                    {
                        //起始列
                        if (col == nColIndex)
                        {
                            leftSide = new KDBorderSide(true, (Color)dicVLeft["VLeftColor"],
                                (int)dicVLeft["VLeftWidth"], (DashStyle)dicVLeft["VLeftDashStyle"], null, (float[])dicVLeft["VLeftCompoundArray"]);
                            rightSide = new KDBorderSide(true, (Color)dicVMid["VMidColor"],
                                (int)dicVMid["VMidWidth"], (DashStyle)dicVMid["VMidDashStyle"], null, (float[])dicVMid["VMidCompoundArray"]);
                        }
                        //中间列
                        else if ((col > nColIndex) && (col < nColIndex2))
                        {
                            leftSide = new KDBorderSide(true, (Color)dicVMid["VMidColor"],
                                (int)dicVMid["VMidWidth"], (DashStyle)dicVMid["VMidDashStyle"], null, (float[])dicVMid["VMidCompoundArray"]);
                            rightSide = new KDBorderSide(true, (Color)dicVMid["VMidColor"],
                                (int)dicVMid["VMidWidth"], (DashStyle)dicVMid["VMidDashStyle"], null, (float[])dicVMid["VMidCompoundArray"]);
                        }
                        //末尾列
                        else if (col == nColIndex2)
                        {
                            leftSide = new KDBorderSide(true, (Color)dicVMid["VMidColor"],
                                (int)dicVMid["VMidWidth"], (DashStyle)dicVMid["VMidDashStyle"], null, (float[])dicVMid["VMidCompoundArray"]);
                            rightSide = new KDBorderSide(true, (Color)dicVRight["VRightColor"],
                                (int)dicVRight["VRightWidth"], (DashStyle)dicVRight["VRightDashStyle"], null, (float[])dicVRight["VRightCompoundArray"]);
                        }
                    }
                    else//单列情况
                    {
                        leftSide = new KDBorderSide(true, (Color)dicVLeft["VLeftColor"],
                                (int)dicVLeft["VLeftWidth"], (DashStyle)dicVLeft["VLeftDashStyle"], null, (float[])dicVLeft["VLeftCompoundArray"]);
                        rightSide = new KDBorderSide(true, (Color)dicVRight["VRightColor"],
                                (int)dicVRight["VRightWidth"], (DashStyle)dicVRight["VRightDashStyle"], null, (float[])dicVRight["VRightCompoundArray"]);
                    }

                    // The argument order is (leftSide, topSide, rightSide, bottomSide), matching
                    // KDBorder(left, top, right, bottom) as used in the Border getter.
                    KDBorder newBorder = new KDBorder(leftSide, topSide, rightSide, bottomSide);
                    key = string.Format("{0}:{1}", row, col);
                    // Every cell gets all four sides. An edge shared by two neighbours is written
                    // from both cells with the same middle setting, so the two writes agree.
                    RangenewBorder[key] = newBorder.KDSBorder;
                }
            }
            return RangenewBorder;
        }
        /// <summary>
        /// 设置表格区域的边框（造成直接影响）
        /// </summary>
        /// <param name="dicHTop">表格区域上边框的设置</param>
        /// <param name="dicHMid">表格内部横向边框的设置</param>
        /// <param name="dicHBottom">表格区域下边框的设置</param>
        /// <param name="dicVLeft">表格区域左边框的设置</param>
        /// <param name="dicVMid">表格内部竖向边框的设置</param>
        /// <param name="dicVRight">表格区域右边框的设置</param>
        /// <param name="isSample">是否是样表</param>
        public void SetBorder(
            Dictionary<string, object> dicHTop,
            Dictionary<string, object> dicHMid,
            Dictionary<string, object> dicHBottom,
            Dictionary<string, object> dicVLeft,
            Dictionary<string, object> dicVMid,
            Dictionary<string, object> dicVRight, bool isSample)
        {
            // Computes the per-cell borders for the workbook selection and applies them as one
            // undoable action.
            Dictionary<string, object> RangenewBorder = GetRangeNewBorder(dicHTop, dicHMid, dicHBottom, dicVLeft, dicVMid, dicVRight);
            mWorkBook.PerformCellRangeBorderUndoAction(RangenewBorder, isSample);
        }
        /// <summary>
        /// Removes one side of a cell's border by rebuilding the ComplexBorder with null in that
        /// position: Up clears the top, Down the bottom, Left the left and Right the right. A cell
        /// whose border is not a ComplexBorder, or has none, is left alone.
        /// </summary>
        private void SetCellNullBorderSide(int row, int col, KDSEnums.KDFillDirection direction)
        {
            Cell cell = mWorkSheet.KDSSheet.Cells[row, col];
            ComplexBorder complexBorder = cell.Border as ComplexBorder;
            if (complexBorder == null)
            {
                return;
            }
            ComplexBorder currentBorder = null;
            switch (direction)
            {
                case KDSEnums.KDFillDirection.KDDirectionUp:
                    currentBorder = new ComplexBorder(complexBorder.Left, null, complexBorder.Right, complexBorder.Bottom);
                    cell.Border = currentBorder;
                    break;
                case KDSEnums.KDFillDirection.KDDirectionDown:
                    currentBorder = new ComplexBorder(complexBorder.Left, complexBorder.Top, complexBorder.Right, null);
                    cell.Border = currentBorder;
                    break;
                case KDSEnums.KDFillDirection.KDDirectionLeft:
                    currentBorder = new ComplexBorder(null, complexBorder.Top, complexBorder.Right, complexBorder.Bottom);
                    cell.Border = currentBorder;
                    break;
                case KDSEnums.KDFillDirection.KDDirectionRight:
                    currentBorder = new ComplexBorder(complexBorder.Left, complexBorder.Top, null, complexBorder.Bottom);
                    cell.Border = currentBorder;
                    break;
                default:
                    break;
            }
        }
        #endregion
        /// <summary>
        /// 判断当前区域和当前元格的数据类型是否一致
        /// </summary>
        /// <returns></returns>
        public bool IsSameCellType()
        {
            // Compares the short class name of each selected cell's type with the active cell's. A
            // selected cell with no type counts as a mismatch, and an active cell with no type
            // gives false at once.
            int nRowIndex = mWorkBook.Selection.RowIndex;
            int nColIndex = mWorkBook.Selection.ColumnIndex;
            int nRowIndex2 = mWorkBook.Selection.RowIndex2;
            int nColIndex2 = mWorkBook.Selection.ColumnIndex2;
            ICellType activeCelltype = mWorkBook.ActiveCell.KDSRange.CellType;
            if (activeCelltype != null)
            {
                ICellType cellType = null;
                if (mWorkBook.Selection != null)
                {
                    // The loops use != instead of <, which assumes nRowIndex2 >= nRowIndex. The
                    // active cell is skipped because it is the reference the other cells are
                    // compared against.
                    for (int row = nRowIndex; row != nRowIndex2 + 1; row++)
                    {
                        for (int col = nColIndex; col != nColIndex2 + 1; col++)
                        {
                            if (row != mWorkBook.ActiveCell.RowIndex || col != mWorkBook.ActiveCell.ColumnIndex)
                            {
                                cellType = mWorkBook.ActiveSheet.KDSSheet.Cells[row, col].CellType;
                                if (cellType != null)
                                {
                                    if (cellType.GetType().Name != activeCelltype.GetType().Name)
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// 判断当前区域和当前元格的水平对齐方式是否一致
        /// </summary>
        /// <returns></returns>
        public bool IsSameHorizontalAlign()
        {
            int nRowIndex = mWorkBook.Selection.RowIndex;
            int nColIndex = mWorkBook.Selection.ColumnIndex;
            int nRowIndex2 = mWorkBook.Selection.RowIndex2;
            int nColIndex2 = mWorkBook.Selection.ColumnIndex2;
            // Compares raw FarPoint alignments. The reference comes from the FarPoint sheet's
            // active cell, while the cell to skip is identified through the workbook's active
            // cell.
            CellHorizontalAlignment activeHalign = mWorkSheet.KDSSheet.ActiveCell.HorizontalAlignment;
            CellHorizontalAlignment halign = CellHorizontalAlignment.General;
            if (mWorkBook.Selection != null)
            {
                for (int row = nRowIndex; row != nRowIndex2 + 1; row++)
                {
                    for (int col = nColIndex; col != nColIndex2 + 1; col++)
                    {
                        if (row != mWorkBook.ActiveCell.RowIndex || col != mWorkBook.ActiveCell.ColumnIndex)
                        {
                            halign = mWorkBook.ActiveSheet.KDSSheet.Cells[row, col].HorizontalAlignment;
                            if (activeHalign != halign)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// 判断当前区域和当前元格的垂直方式是否一致
        /// </summary>
        /// <returns></returns>
        public bool IsSameVerticalAlign()
        {
            int nRowIndex = mWorkBook.Selection.RowIndex;
            int nColIndex = mWorkBook.Selection.ColumnIndex;
            int nRowIndex2 = mWorkBook.Selection.RowIndex2;
            int nColIndex2 = mWorkBook.Selection.ColumnIndex2;
            // The same comparison as IsSameHorizontalAlign, applied to the raw FarPoint vertical
            // alignment.
            CellVerticalAlignment activeValign = mWorkSheet.KDSSheet.ActiveCell.VerticalAlignment;
            CellVerticalAlignment valign = CellVerticalAlignment.General;
            if (mWorkBook.Selection != null)
            {
                for (int row = nRowIndex; row != nRowIndex2 + 1; row++)
                {
                    for (int col = nColIndex; col != nColIndex2 + 1; col++)
                    {
                        if (row != mWorkBook.ActiveCell.RowIndex || col != mWorkBook.ActiveCell.ColumnIndex)
                        {
                            valign = mWorkBook.ActiveSheet.KDSSheet.Cells[row, col].VerticalAlignment;
                            if (activeValign != valign)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// 判断当前区域和当前元格的字体是否一致
        /// </summary>
        /// <returns></returns>
        public bool IsSameFontName()
        {
            int nRowIndex = mWorkBook.Selection.RowIndex;
            int nColIndex = mWorkBook.Selection.ColumnIndex;
            int nRowIndex2 = mWorkBook.Selection.RowIndex2;
            int nColIndex2 = mWorkBook.Selection.ColumnIndex2;
            // The active cell's name comes through the Font getter, which falls back to the
            // control's font when the cell has none.
            string fontName = mWorkBook.ActiveCell.Font.Name;
            string tmpFontName = "";
            if (mWorkBook.Selection != null)
            {
                for (int row = nRowIndex; row != nRowIndex2 + 1; row++)
                {
                    for (int col = nColIndex; col != nColIndex2 + 1; col++)
                    {
                        if (row != mWorkBook.ActiveCell.RowIndex || col != mWorkBook.ActiveCell.ColumnIndex)
                        {
                            if (mWorkBook.ActiveSheet.KDSSheet.Cells[row, col].Font == null)
                            {
                                // Side effect: a selected cell with no font is given a default
                                // 11-point regular font, with its name loaded from resources,
                                // during the check. This query therefore changes the sheet, and
                                // the change stays after the call.
                                mWorkBook.ActiveSheet.KDSSheet.Cells[row, col].Font = new Font(ResManager.LoadKDString("宋体", "002414030003070", SubSystemType.KD), 11f, FontStyle.Regular);
                            }
                            tmpFontName = mWorkBook.ActiveSheet.KDSSheet.Cells[row, col].Font.Name;
                            if (fontName != tmpFontName)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }
        ///<summary>
        ///粗斜体
        ///true 粗体斜体
        ///false粗体或斜体或其他
        /// </summary>
        public bool IsFontBoldAndItalic()
        {
            int nRowIndex = mWorkBook.Selection.RowIndex;
            int nColIndex = mWorkBook.Selection.ColumnIndex;
            int nRowIndex2 = mWorkBook.Selection.RowIndex2;
            int nColIndex2 = mWorkBook.Selection.ColumnIndex2;
            // Includes the active cell in the check and requires the style to be exactly Bold |
            // Italic. A bold italic underlined cell therefore gives false. Fontless cells receive
            // the default font first, as in IsSameFontName.
            FontStyle expectedStyle = FontStyle.Bold | FontStyle.Italic;
            FontStyle cellStyle = FontStyle.Regular;
            if (mWorkBook.Selection != null)
            {
                for (int row = nRowIndex; row != nRowIndex2 + 1; row++)
                {
                    for (int col = nColIndex; col != nColIndex2 + 1; col++)
                    {
                        if (mWorkBook.ActiveSheet.KDSSheet.Cells[row, col].Font == null)
                        {
                            mWorkBook.ActiveSheet.KDSSheet.Cells[row, col].Font = new Font(ResManager.LoadKDString("宋体", "002414030003070", SubSystemType.KD), 11f, FontStyle.Regular);
                        }
                        cellStyle = mWorkBook.ActiveSheet.KDSSheet.Cells[row, col].Font.Style;
                        if (expectedStyle != cellStyle)//粗斜体
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// 判断当前区域的字体样式是否都为指定样式
        /// </summary>
        public bool IsSameFontStyle(FontStyle style)
        {
            int nRowIndex = mWorkBook.Selection.RowIndex;
            int nColIndex = mWorkBook.Selection.ColumnIndex;
            int nRowIndex2 = mWorkBook.Selection.RowIndex2;
            int nColIndex2 = mWorkBook.Selection.ColumnIndex2;
            FontStyle expectedStyle = FontStyle.Regular;
            FontStyle cellStyle = FontStyle.Regular;
            // Only Bold and Italic are recognised. Any other argument, including Bold | Italic or
            // Underline, is treated as Regular. The match is exact, so a bold underlined cell does
            // not count as Bold.
            switch (style)
            {
                case FontStyle.Bold:
                    expectedStyle = FontStyle.Bold;
                    break;
                case FontStyle.Italic:
                    expectedStyle = FontStyle.Italic;
                    break;
                default:
                    expectedStyle = FontStyle.Regular;
                    break;
            }

            if (mWorkBook.Selection != null)
            {
                for (int row = nRowIndex; row != nRowIndex2 + 1; row++)
                {
                    for (int col = nColIndex; col != nColIndex2 + 1; col++)
                    {
                        if (mWorkBook.ActiveSheet.KDSSheet.Cells[row, col].Font == null)
                        {
                            mWorkBook.ActiveSheet.KDSSheet.Cells[row, col].Font = new Font(ResManager.LoadKDString("宋体", "002414030003070", SubSystemType.KD), 11f, FontStyle.Regular);
                        }
                        cellStyle = mWorkBook.ActiveSheet.KDSSheet.Cells[row, col].Font.Style;
                        if (expectedStyle != cellStyle)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// 确认当前区域的字体是否都为下划线
        /// </summary>
        /// <returns></returns>
        public bool IsAllFontUnderLine()
        {
            int nRowIndex = mWorkBook.Selection.RowIndex;
            int nColIndex = mWorkBook.Selection.ColumnIndex;
            int nRowIndex2 = mWorkBook.Selection.RowIndex2;
            int nColIndex2 = mWorkBook.Selection.ColumnIndex2;
            // The active cell's flag is the reference, and every other selected cell must match
            // it. The method returns the flag itself, so a selection where no cell is underlined
            // gives false, not true.
            bool fontUnderline = mWorkBook.ActiveCell.Font.Underline;
            bool cellUnderline = false;
            if (mWorkBook.Selection != null)
            {
                for (int row = nRowIndex; row != nRowIndex2 + 1; row++)
                {
                    for (int col = nColIndex; col != nColIndex2 + 1; col++)
                    {
                        if (row != mWorkBook.ActiveCell.RowIndex || col != mWorkBook.ActiveCell.ColumnIndex)
                        {
                            // A cell with no font of its own shows the control's, as the active cell's does.
                            cellUnderline = (mWorkBook.ActiveSheet.KDSSheet.Cells[row, col].Font ?? mWorkBook.KDSCtrl.Font).Underline;
                            if (fontUnderline != cellUnderline)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            // True only when the active cell and every other selected cell are underlined.
            return fontUnderline;
        }
        /// <summary>
        /// 确认当前区域的字体是否都为删除线
        /// </summary>
        /// <returns></returns>
        public bool IsAllFontStrikeout()
        {
            int nRowIndex = mWorkBook.Selection.RowIndex;
            int nColIndex = mWorkBook.Selection.ColumnIndex;
            int nRowIndex2 = mWorkBook.Selection.RowIndex2;
            int nColIndex2 = mWorkBook.Selection.ColumnIndex2;
            // The same scheme as IsAllFontUnderLine, applied to strikeout: true only when every
            // cell in the selection has it.
            bool fontStrikeout = mWorkBook.ActiveCell.Font.Strikeout;
            bool cellStrikeout = false;
            if (mWorkBook.Selection != null)
            {
                for (int row = nRowIndex; row != nRowIndex2 + 1; row++)
                {
                    for (int col = nColIndex; col != nColIndex2 + 1; col++)
                    {
                        if (row != mWorkBook.ActiveCell.RowIndex || col != mWorkBook.ActiveCell.ColumnIndex)
                        {
                            cellStrikeout = (mWorkBook.ActiveSheet.KDSSheet.Cells[row, col].Font ?? mWorkBook.KDSCtrl.Font).Strikeout;
                            if (fontStrikeout != cellStrikeout)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return fontStrikeout;
        }
        /// <summary>
        /// 判断当前区域和当前元格的字体大小是否一致
        /// </summary>
        /// <returns></returns>
        public bool IsSameFontSize()
        {
            int nRowIndex = mWorkBook.Selection.RowIndex;
            int nColIndex = mWorkBook.Selection.ColumnIndex;
            int nRowIndex2 = mWorkBook.Selection.RowIndex2;
            int nColIndex2 = mWorkBook.Selection.ColumnIndex2;
            // Sizes are compared as floats with exact equality. A fontless cell is first given the
            // default 11-point font, so its size compares as 11.
            float fontSize = mWorkBook.ActiveCell.Font.Size;
            float tmpFontSize = 0;
            if (mWorkBook.Selection != null)
            {
                for (int row = nRowIndex; row != nRowIndex2 + 1; row++)
                {
                    for (int col = nColIndex; col != nColIndex2 + 1; col++)
                    {
                        if (row != mWorkBook.ActiveCell.RowIndex || col != mWorkBook.ActiveCell.ColumnIndex)
                        {
                            if (mWorkBook.ActiveSheet.KDSSheet.Cells[row, col].Font == null)
                            {
                                mWorkBook.ActiveSheet.KDSSheet.Cells[row, col].Font = new Font(ResManager.LoadKDString("宋体", "002414030003070", SubSystemType.KD), 11f, FontStyle.Regular);
                            }
                            tmpFontSize = mWorkBook.ActiveSheet.KDSSheet.Cells[row, col].Font.Size;
                            if (fontSize != tmpFontSize)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// 判断当前区域和当前元格的字体颜色是否一致
        /// </summary>
        /// <returns></returns>
        public bool IsSameFontColor()
        {
            int nRowIndex = mWorkBook.Selection.RowIndex;
            int nColIndex = mWorkBook.Selection.ColumnIndex;
            int nRowIndex2 = mWorkBook.Selection.RowIndex2;
            int nColIndex2 = mWorkBook.Selection.ColumnIndex2;
            // Uses Color equality, which also compares how a colour was created. A named colour
            // and an ARGB colour with the same components are therefore unequal.
            Color fontColor = mWorkBook.ActiveCell.ForeColor;
            Color tmpFontColor = Color.Transparent;
            if (mWorkBook.Selection != null)
            {
                for (int row = nRowIndex; row != nRowIndex2 + 1; row++)
                {
                    for (int col = nColIndex; col != nColIndex2 + 1; col++)
                    {
                        if (row != mWorkBook.ActiveCell.RowIndex || col != mWorkBook.ActiveCell.ColumnIndex)
                        {
                            tmpFontColor = mWorkBook.ActiveSheet.KDSSheet.Cells[row, col].ForeColor;
                            if (fontColor != tmpFontColor)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// 判断当前区域和当前元格的字体背景色是否一致
        /// </summary>
        /// <returns></returns>
        public bool IsSameBackColor()
        {
            int nRowIndex = mWorkBook.Selection.RowIndex;
            int nColIndex = mWorkBook.Selection.ColumnIndex;
            int nRowIndex2 = mWorkBook.Selection.RowIndex2;
            int nColIndex2 = mWorkBook.Selection.ColumnIndex2;
            // The same comparison as IsSameFontColor, applied to the cells' back colours.
            Color backColor = mWorkBook.ActiveCell.BackColor;
            Color tmpBackColor = Color.Transparent;
            if (mWorkBook.Selection != null)
            {
                for (int row = nRowIndex; row != nRowIndex2 + 1; row++)
                {
                    for (int col = nColIndex; col != nColIndex2 + 1; col++)
                    {
                        if (row != mWorkBook.ActiveCell.RowIndex || col != mWorkBook.ActiveCell.ColumnIndex)
                        {
                            tmpBackColor = mWorkBook.ActiveSheet.KDSSheet.Cells[row, col].BackColor;
                            if (backColor != tmpBackColor)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// 判断区域横向边框是否相同
        /// </summary>
        /// <param name="strBorderSide">横向边框的位置</param>
        /// <returns>是否相同</returns>
        public bool IsSameTopOrBottomBorder(string strBorderSide)
        {
            bool sameBorder = true;
            int nRowIndex = mWorkBook.Selection.RowIndex;
            int nColIndex = mWorkBook.Selection.ColumnIndex;
            int nRowIndex2 = mWorkBook.Selection.RowIndex2;
            int nColIndex2 = mWorkBook.Selection.ColumnIndex2;
            // A missing active-cell border gives false, and a single-cell selection gives true
            // with nothing compared.
            if (mWorkBook.Selection == null || mWorkBook.ActiveSheet.KDSSheet.ActiveCell.Border == null)
            {
                sameBorder = false;
                return sameBorder;
            }
            if (mWorkBook.Selection.RowIndex == mWorkBook.Selection.RowIndex2 && mWorkBook.Selection.ColumnIndex == mWorkBook.Selection.ColumnIndex2)
            {
                return sameBorder;
            }
            FarPoint.Win.Spread.Cell currentCell = mWorkBook.ActiveCell.KDSRange;
            KDBorderSide activeBorder = new KDBorderSide();
            KDBorderSide otherBorder = new KDBorderSide();
            // The reference is the active cell's own top or bottom side, wherever the active cell
            // sits in the selection. Any other strBorderSide leaves both sides as new KDBorderSide
            // objects.
            if (strBorderSide == "HTop")
            {
                activeBorder = mWorkBook.ActiveCell.Border.KDHorizontalTopBorderSide;
            }
            else if (strBorderSide == "HBottom")
            {
                activeBorder = mWorkBook.ActiveCell.Border.KDHorizontalBottomBorderSide;
            }
            // Walks only the selection's first row for "HTop" or its last row for "HBottom", and
            // skips the column that holds the active cell. Width, colour and dash style are
            // compared.
            for (int col = nColIndex; col != nColIndex2 + 1; col++)
            {
                if (col != mWorkBook.ActiveCell.ColumnIndex)
                {
                    if (strBorderSide == "HTop")
                    {
                        currentCell = mWorkSheet.KDSSheet.Cells[nRowIndex, col];
                    }
                    else if (strBorderSide == "HBottom")
                    {
                        currentCell = mWorkSheet.KDSSheet.Cells[nRowIndex2, col];
                    }

                    KDRange kdRange = new KDRange(mWorkBook, mWorkSheet, currentCell);
                    if (strBorderSide == "HTop")
                    {
                        otherBorder = kdRange.Border.KDHorizontalTopBorderSide;
                    }
                    else if (strBorderSide == "HBottom")
                    {
                        otherBorder = kdRange.Border.KDHorizontalBottomBorderSide;
                    }
                    if ((activeBorder.BorderWidth != otherBorder.BorderWidth)
                        || (activeBorder.Color != otherBorder.Color)
                        || (activeBorder.DashStyle != otherBorder.DashStyle))
                    {
                        sameBorder = false;
                        return sameBorder;
                    }
                }
            }
            return sameBorder;
        }
        /// <summary>
        /// 判断区域内部横向或列向边框是否相同
        /// </summary>
        /// <param name="strBorderSide">横向和纵向边框位置</param>
        /// <returns>是否相同</returns>
        public bool IsSameMidBorder(string strBorderSide)
        {
            // Checks the interior lines of the selection against the active cell's top side
            // ("HMid") or right side ("VMid"). Only rows, or columns, strictly between the first
            // and last are compared. Rows 1 to 4 check rows 2 and 3, while a two-row selection has
            // none and returns true.
            bool sameBorder = true;
            bool bexists = false;
            int nRowIndex = mWorkBook.Selection.RowIndex;
            int nColIndex = mWorkBook.Selection.ColumnIndex;
            int nRowIndex2 = mWorkBook.Selection.RowIndex2;
            int nColIndex2 = mWorkBook.Selection.ColumnIndex2;
            if (mWorkBook.Selection == null || mWorkBook.ActiveSheet.KDSSheet.ActiveCell.Border == null)
            {
                sameBorder = false;
                return sameBorder;
            }
            KDBorderSide activeBorder = new KDBorderSide();
            KDBorderSide otherBorder = new KDBorderSide();
            if (strBorderSide == "HMid")
            {
                activeBorder = mWorkBook.ActiveCell.Border.KDHorizontalTopBorderSide;
            }
            else if (strBorderSide == "VMid")
            {
                activeBorder = mWorkBook.ActiveCell.Border.KDVerticalRightBorderSide;
            }
            for (int row = nRowIndex; row != nRowIndex2 + 1; row++)
            {
                for (int col = nColIndex; col != nColIndex2 + 1; col++)
                {
                    if (row != mWorkBook.ActiveCell.RowIndex || col != mWorkBook.ActiveCell.ColumnIndex)
                    {
                        FarPoint.Win.Spread.Cell currentCell = mWorkSheet.KDSSheet.Cells[row, col];
                        KDRange kdRange = new KDRange(mWorkBook, mWorkSheet, currentCell);
                        if (strBorderSide == "HMid")
                        {
                            if (nRowIndex < row && row < nRowIndex2)
                            {
                                // bexists stays true once an interior cell has been seen, so later
                                // cells compare the most recently read interior side again.
                                bexists = true;
                                otherBorder = kdRange.Border.KDHorizontalTopBorderSide;
                            }
                        }
                        else if (strBorderSide == "VMid")
                        {
                            if (nColIndex < col && col < nColIndex2)
                            {
                                bexists = true;
                                otherBorder = kdRange.Border.KDVerticalRightBorderSide;
                            }
                        }
                        if (bexists)
                        {
                            if ((activeBorder.BorderWidth != otherBorder.BorderWidth)
                              || (activeBorder.Color != otherBorder.Color)
                              || (activeBorder.DashStyle != otherBorder.DashStyle))
                            {
                                sameBorder = false;
                                return sameBorder;
                            }
                        }
                    }
                }
            }
            return sameBorder;
        }
        /// <summary>
        /// 判断区域纵向边框是否相同
        /// </summary>
        /// <param name="strBorderSide">纵向边框的位置</param>
        /// <returns>是否相同</returns>
        public bool IsSameLeftOrRigthBorder(string strBorderSide)
        {
            // The vertical counterpart of IsSameTopOrBottomBorder. "VLeft" walks the first
            // column's left sides and "VRight" the last column's right sides, skipping the active
            // cell's row.
            bool sameBorder = true;
            int nRowIndex = mWorkBook.Selection.RowIndex;
            int nColIndex = mWorkBook.Selection.ColumnIndex;
            int nRowIndex2 = mWorkBook.Selection.RowIndex2;
            int nColIndex2 = mWorkBook.Selection.ColumnIndex2;
            if (mWorkBook.Selection == null || mWorkBook.ActiveSheet.KDSSheet.ActiveCell.Border == null)
            {
                sameBorder = false;
                return sameBorder;
            }
            if (mWorkBook.Selection.RowIndex == mWorkBook.Selection.RowIndex2 && mWorkBook.Selection.ColumnIndex == mWorkBook.Selection.ColumnIndex2)
            {
                return sameBorder;
            }
            FarPoint.Win.Spread.Cell currentCell = mWorkBook.ActiveSheet.ActiveCell.KDSRange;
            KDBorderSide activeBorder = new KDBorderSide();
            KDBorderSide otherBorder = new KDBorderSide();
            if (strBorderSide == "VLeft")
            {
                activeBorder = mWorkBook.ActiveCell.Border.KDVerticalLeftBorderSide;
            }
            else if (strBorderSide == "VRight")
            {
                activeBorder = mWorkBook.ActiveCell.Border.KDVerticalRightBorderSide;
            }
            for (int row = nRowIndex; row != nRowIndex2 + 1; row++)
            {
                if (row != mWorkBook.ActiveCell.RowIndex)
                {
                    if (strBorderSide == "VLeft")
                    {
                        currentCell = mWorkSheet.KDSSheet.Cells[row, nColIndex];
                        KDRange kdRange = new KDRange(mWorkBook, mWorkSheet, currentCell);
                        otherBorder = kdRange.Border.KDVerticalLeftBorderSide;
                    }
                    else if (strBorderSide == "VRight")
                    {
                        currentCell = mWorkSheet.KDSSheet.Cells[row, nColIndex2];
                        KDRange kdRange = new KDRange(mWorkBook, mWorkSheet, currentCell);
                        otherBorder = kdRange.Border.KDVerticalRightBorderSide;
                    }
                    if ((activeBorder.BorderWidth != otherBorder.BorderWidth)
                        || (activeBorder.Color != otherBorder.Color)
                        || (activeBorder.DashStyle != otherBorder.DashStyle))
                    {
                        sameBorder = false;
                        return sameBorder;
                    }
                }
            }
            return sameBorder;
        }

        public bool IsSelectionAutoNewLined()
        {
            int nRowIndex = mWorkBook.Selection.RowIndex;
            int nColIndex = mWorkBook.Selection.ColumnIndex;
            int nRowIndex2 = mWorkBook.Selection.RowIndex2;
            int nColIndex2 = mWorkBook.Selection.ColumnIndex2;
            // Reads the active cell's word-wrap setting through the Format wrapper. When it is off
            // the method returns false at once without scanning.
            bool wordWrap = mWorkBook.ActiveCell.Format.WordWrap;
            if (!wordWrap)
            {
                return wordWrap;
            }
            bool cellWordWrap;

            if (mWorkBook.Selection != null)
            {
                for (int row = nRowIndex; row != nRowIndex2 + 1; row++)
                {
                    for (int col = nColIndex; col != nColIndex2 + 1; col++)
                    {
                        if (row != mWorkBook.ActiveCell.RowIndex || col != mWorkBook.ActiveCell.ColumnIndex)
                        {
                            // Each other selected cell must have a cell type whose WordWrap
                            // matches. A cell with no type gives false.
                            if (mWorkBook.ActiveSheet.KDSSheet.Cells[row, col].CellType != null)
                            {
                                cellWordWrap = (mWorkBook.ActiveSheet.KDSSheet.Cells[row, col].CellType as EditBaseCellType).WordWrap;
                                if (cellWordWrap != wordWrap)
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        #region 刷新单元格
        /// <summary>
        /// Asks FarPoint to repaint the wrapped cell, with no change to its data.
        /// </summary>
        public void Invalidate()
        {
            mKDSRange.Invalidate();
        }

        #endregion

        #region  批注信息      

        /// <summary>
        /// 编辑单元格批注信息
        /// </summary>
        public void EditCellNote(string userName)
        {
            // A blank note is seeded with "userName:" so the editor opens with the author prefix.
            // An existing note is kept as it is.
            if (string.IsNullOrWhiteSpace(Note))
            {
                Note = string.Format("{0}:", userName);
            }

            // Sheet note settings come first, then the sticky popup style, and only after that is
            // the note's drawing object looked up in the notes container.
            mWorkSheet.AutoUpdateNotes = true;
            mWorkSheet.AllowNoteEdit = true;
            NoteStyle = CellNoteStyle.PopupStickyNote;

            // 当前活动单元格notecontainer链表的名称
            string name = string.Format("n{0}_{1}", this.RowIndex, this.ColumnIndex);
            // 在notecontainer链表中查找到当前单元格
            PSObject psobject = (FarPoint.Win.Spread.DrawingSpace.PSObject)this.mWorkSheet.KDSSheet.NotesContainer.ContainedObjects.Find(name);
            // The object is found by the name "n{row}_{col}", for example "n3_5" for row 3, column
            // 5. If Find returns null, this assignment throws NullReferenceException.
            psobject.Width = 120;
            psobject.Height = 80;

            // The object is sized to 120×80, its state notify list emptied and made visible. It is
            // then focused for editing and set as the control's active windowless object, so
            // typing goes into the note.
            psobject.StateNotifyList.Clear();
            // 设置页的批注元素可见
            psobject.Visible = true;
            // 设置效果是可编辑状态
            psobject.Focus(true);
            mWorkBook.KDSCtrl.ActiveWindowlessObject = psobject;
        }
        #endregion

    }
}
