/*
 * Declares the delegate types for the sheet control's events: cell and selection changes, editing,
 * entering and leaving cells, drag fills and moves, keyboard and mouse input, sheet properties and
 * hyperlinks. Most pair a sender with a custom args type; the keyboard and mouse ones reuse
 * Windows Forms KeyEventArgs and MouseEventArgs, and six carry only plain System.EventArgs.
 */
using System;
using System.Windows.Forms;
using Kingdee.BOS.WinForm.KDS20Lib;
using Kingdee.BOS.WinForm.KDS20Lib.EventArgs;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    /// <summary>
    /// System.EventArgs is written in full because, inside this namespace, the bare name EventArgs
    /// binds to the child namespace Kingdee.BOS.WinForm.KDS20Lib.EventArgs rather than the System
    /// type.
    /// </summary>
    public delegate void KDHyperLinkClicked(object obj, System.EventArgs e);

    public delegate void KDSActiveSheetChanged(object osender, System.EventArgs e);

    /// <summary>
    /// Same signature as KDSSheetPropertyChanged but a separate delegate type: one method can
    /// handle both, yet an instance of one cannot be assigned to the other.
    /// </summary>
    public delegate void KDSActiveSheetPropertyChanged(object sender, KDSheetPropertyChangeEventArgs e);

    public delegate void KDSCellChanged(object sender, KDSSheetViewEventArgs e);

    public delegate void KDSCellDataChanged(object osender, KDCellChangedEventArgs e);

    /// <summary>
    /// Shares its signature with KDSRowDragMoveCompleted; the two are still distinct,
    /// non-convertible delegate types.
    /// </summary>
    public delegate void KDSColumnDragMoveCompleted(object osender, KDDragMoveCompletedEventArgs e);

    public delegate void KDSDragDropBlock(object osender, KDDragDropBlockEventArgs e);

    public delegate void KDSDragFillBlock(object sender, Kingdee.BOS.WinForm.KDS20Lib.EventArgs.KDDragFillBlockEventArgs e);

    public delegate void KDSDragFillBlockCompleted(object sender, Kingdee.BOS.WinForm.KDS20Lib.EventArgs.KDDragFillBlockCompletedEventArgs e);

    public delegate void KDSEditModeOff(object osender, System.EventArgs e);

    public delegate void KDSEditModeStarting(object osender, KDEditModeStartingEventArgs e);

    public delegate void KDSEditingCellInRealtion(object osender, System.EventArgs e);

    public delegate void KDSEnterCell(object osender, KDEnterCellEventArgs e);

    public delegate void KDSKeyDown(object osender, KeyEventArgs e);

    public delegate void KDSKeyUp(object sender, KeyEventArgs e);

    public delegate void KDSLeaveCell(object osender, KDLeaveCellEventArgs e);

    public delegate void KDSMouseHover(object osender, System.EventArgs e);

    public delegate void KDSMouseUp(object osender, MouseEventArgs e);

    public delegate void KDSRangeClicked(object osender, KDCellClickEventArgs e);

    public delegate void KDSRangeDoubleClicked(object osender, KDCellClickEventArgs e);

    public delegate void KDSRowDragMoveCompleted(object osender, KDDragMoveCompletedEventArgs e);

    public delegate void KDSSelectionChanged(object osender, KDSelectionChangedEventArgs e);

    public delegate void KDSSelectionChanging(object osender, KDSelectionChangingEventArgs e);

    public delegate void KDSSheetPropertyChanged(object sender, KDSheetPropertyChangeEventArgs e);

    public delegate void KDSStopEditCellInRelation(object osender, System.EventArgs e);

    public delegate void ReportCtlEventHandler(object osender, ReportCtlEventArgs e);
}
