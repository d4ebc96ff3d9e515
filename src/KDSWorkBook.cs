/*
 * Hosts a spread control (FpSpread) inside a WinForms UserControl and presents it as a report
 * workbook with sheets, named styles, find and replace, printing and undoable edits. The control
 * is created and wired in InitializeComponent, and InitKDS then adjusts its settings. Each control
 * event is re-raised through this class's own event fields with wrapper argument types. Sheet
 * wrappers are cached in mSheets; each load method sets it to null so that the next Sheets read
 * rebuilds the wrappers from the control's current sheets. A recalculation sheet order is kept in
 * the control's Tag and is updated after sheet adds, removals and renames, but only once
 * Open(byte[]) has completed. Sheets_Changing must record a removed sheet's index before
 * Sheets_Changed reports the removal.
 */
using FarPoint.Excel;
using FarPoint.Win;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;
using FarPoint.Win.Spread.Drawing;
using FarPoint.Win.Spread.Model;
using FarPoint.Win.Spread.UndoRedo;
using Kingdee.BOS.JSON;
using Kingdee.BOS.KDS.ServiceFacade.KDServiceClient;
using Kingdee.BOS.KDS.ServiceFacade.KDServiceClient.Rpt;
using Kingdee.BOS.KDSReportCommon.Enums;
using Kingdee.BOS.KDSReportCommon.Util;
using Kingdee.BOS.KDSReportEntity;
using Kingdee.BOS.KDSReportEntity.BusinessClass;
using Kingdee.BOS.KDSReportEntity.Entity;
using Kingdee.BOS.KDSReportEntity.Model;
using Kingdee.BOS.KDSReportEntity.OuterFunc.CustomFunc;
using Kingdee.BOS.KDSReportEntity.RptReplaceAction;
using Kingdee.BOS.KDSReportEntity.Util;
using Kingdee.BOS.Log;
using Kingdee.BOS.Resource;
using Kingdee.BOS.Util;
using Kingdee.BOS.WinForm.KDS20Lib.EventArgs;
using Kingdee.BOS.WinForm.KDS20Lib.KDSUndoAction;
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using KDObjectConverter = Kingdee.BOS.JSON.KDObjectConverter;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
	[HotUpdate]
	public class KDSWorkBook : UserControl
	{
		/// <summary>
		/// Built lazily by the Names getter with a fixed set of empty per-key dictionaries. The
		/// setter can replace it with any instance, and setting it to null makes the next read
		/// rebuild the defaults.
		/// </summary>
		private KDNames mKdsNames = null;

		/// <summary>
		/// The hosted spread control. It is created in InitializeComponent, and every forwarding
		/// property, input-map change, undo action and event subscription in this class goes
		/// through it.
		/// </summary>
		private FpSpread mKDSCtrl;

		/// <summary>
		/// The one default sheet added in InitializeComponent, named Sheet1 with 50 rows and 50
		/// columns. Open(byte[]) clears the control's sheets, so after a load this field no longer
		/// refers to a sheet the control shows.
		/// </summary>
		private SheetView mKDSCtrl_Sheet1;

		/// <summary>
		/// Cache of KDSWorkSheet wrappers, keyed by sheet name, built on the first read of Sheets.
		/// Blob, both Open overloads and both OpenExcel overloads set it to null after the
		/// control's content changes, so stale wrappers are never reused.
		/// </summary>
		private KDSWorkSheets mSheets;

		/// <summary>
		/// Set from the first selection each time the clipboard is about to change, and read back
		/// through ItemFormulaSourceRange so that a later paste can find the source of the item
		/// formulas.
		/// </summary>
		private KDCellRange itemFormulaRange;
		/// <summary>
		/// False while Open(byte[]) runs and true once it finishes. UpdateRecalSheetOrder returns
		/// at once while this is false, so sheet adds made during a load do not rewrite the order.
		/// It also stays false for a workbook that has never been opened from bytes.
		/// </summary>
		public bool IsOpenCompleted { get; set; }

		/// <summary>
		/// Sheet name from before a rename. It is set by the constructor, by a tab double-click, by
		/// Undo and Redo of a rename, and by the OldSheetName setter. shView_PropertyChanged uses
		/// it to revert a rejected rename and to find the renamed entry in the recalculation order.
		/// </summary>
		private string oldSheetName = "";

		/// <summary>
		/// Index of the sheet being removed; set by Sheets_Changing, read by Sheets_Changed.
		/// </summary>
		private int removingSheetIndex = -1;

		/// <summary>
		/// Only stored and exposed through DctItemFormula; nothing in this class reads or fills it.
		/// </summary>
		private Dictionary<string, object> dctItemFormula = new Dictionary<string, object>();

		/// <summary>
		/// Formula of the active cell, captured in mKDSCtrl_SelectionChanged before subscribers are
		/// told of the new selection, and exposed read-only as KDSActiveCellOldFormula.
		/// </summary>
		private string strActiveCellOldFormula = "";

		/// <summary>
		/// Workbook-level calculation mode. It starts as Manual, and the CalculationMode setter
		/// pushes it to each sheet that is not shown in formula display mode.
		/// </summary>
		private KDSEnums.CalculationMode _calculationMode = KDSEnums.CalculationMode.Manual;

		/// <summary>
		/// Backing delegates for the public events below. Each one is changed only through its
		/// event's compare-exchange accessors and is invoked by a matching mKDSCtrl_* handler, a
		/// sheet-collection handler or a public relay method, and only when it is not null.
		/// </summary>
		private KDSSelectionChanged abKDSSelectionChanged;

		private KDSMouseUp abKDSMouseUp;

		private KDSRangeClicked abKDSRangeClicked;

		private KDSEditModeOff abKDSEditModeOff;

		/// <summary>
		/// Holds the EditModeOn subscribers. It uses the KDSEditModeOff delegate type, so both
		/// edit-mode events take handlers with the same signature.
		/// </summary>
		private KDSEditModeOff abKDSEditModeOn;

		private KDSKeyDown abKDSKeyDown;

		private KDSKeyUp abKDSKeyUp;

		private KDSActiveSheetChanged abKDSActiveSheetChanged;

		private KDSActiveSheetPropertyChanged abKDSKDSActiveSheetPropertyChanged;

		private KDSRowDragMoveCompleted abKDSRowDragMoveCompleted;

		private KDSColumnDragMoveCompleted abKDSColumnDragMoveCompleted;

		private KDSEditModeStarting abKDSEditModeStarting;

		private KDSDragDropBlock abKDSDragDropBlock;

		private KDSSelectionChanging abKDSSelectionChanging;

		private KDSRangeDoubleClicked abKDSRangeDoubleClicked;

		private KDSLeaveCell abKDSLeaveCell;

		private KDSEnterCell abKDSEnterCell;

		private KDSMouseHover abKDSMouseHover;

		private KDSDragFillBlock abKDSDragFillBlock;

		private KDSDragFillBlockCompleted abKDSDragFillBlockCompleted;

		private KDSCellDataChanged abKDSCellDataChanged;

		private KDSEditingCellInRealtion abKDSEditingCellInRealtion;

		private KDSStopEditCellInRelation abKDSStopEditCellInRelation;

		/// <summary>
		/// The four sheet-collection delegates receive a ReportCtlEventArgs carrying the sheet name
		/// and index. The inserting and deleting ones are raised from Sheets_Changing before the
		/// collection changes, and the inserted and deleted ones from Sheets_Changed after it.
		/// </summary>
		private ReportCtlEventHandler abKDSSheetInsertedHandler;

		private ReportCtlEventHandler abKDSSheetInsertingHandler;

		private ReportCtlEventHandler abKDSSheetDeletedHandler;

		private ReportCtlEventHandler abKDSSheetDeletingHandler;

		/// <summary>
		/// Counter that getNewSummaryName appends to the summary sheet name. It starts at 1 and
		/// goes up by one on every call, whether or not the produced name is used.
		/// </summary>
		private int summaryIndex = 1;

		/// <summary>
		/// Item formulas taken out of the selection when a drag fill starts, keyed by (row, column)
		/// on the active sheet, and written back and cleared when the fill completes.
		/// </summary>
		private Dictionary<Tuple<int, int>, string> _sectionItemFormula = new Dictionary<Tuple<int, int>, string>();

		/// <summary>
		/// Back colors saved by ClearLockedCellStyle before printing, keyed by (row, column).
		/// ResetLockedCellStyle restores them by the same keys and then clears the dictionary.
		/// </summary>
		private Dictionary<Tuple<int, int>, Color> dctCellBackColor = new Dictionary<Tuple<int, int>, System.Drawing.Color>();

		/// <summary>
		/// Fore colors saved and restored by the same pair of methods and under the same keys as
		/// dctCellBackColor.
		/// </summary>
		private Dictionary<Tuple<int, int>, Color> dctCellForeColor = new Dictionary<Tuple<int, int>, System.Drawing.Color>();

		/// <summary>
		/// Dirty flag that is read and written only through IsWorkBookChanged; no method in this
		/// class changes it.
		/// </summary>
		private bool isWorkBookChanged;

		/// <summary>
		/// Holds the range built by the most recent Selection read. Each read builds a new one, so
		/// this is never a live view of the selection.
		/// </summary>
		private KDRange _selection;

		/// <summary>
		/// True after LockSheets and false after UnLockSheets; outside code can only read it,
		/// through IsLock.
		/// </summary>
		private bool _isLock;

		/// <summary>
		/// Designer component container. InitializeComponent does not assign it, so Dispose only
		/// disposes it if something else has set it.
		/// </summary>
		private IContainer components;

		public bool IsWorkBookChanged
		{
			get
			{
				return this.isWorkBookChanged;
			}
			set
			{
				this.isWorkBookChanged = value;
			}
		}

		/// <summary>
		/// The order of the steps matters: InitializeComponent creates the control, its first sheet
		/// and every event subscription, and InitKDS then changes the settings of that control, so
		/// InitKDS cannot run first.
		/// </summary>
		public KDSWorkBook()
		{
			this.InitializeComponent();
			this.InitKDS();
			// Starts without a wrapper cache; the ActiveSheet read below goes through Sheets and
			// builds it from the control's single default sheet.
			this.mSheets = null;
			// The active sheet at this point is the default Sheet1, so the initial oldSheetName is
			// that sheet's name.
			if (this.ActiveSheet != null)
			{
				this.oldSheetName = this.ActiveSheet.Name;
			}
			// The named-style wrapper is created here and again after every load that replaces the
			// control's content, so it always belongs to the current control state.
			this.NamedStyles = new KDNamedStyles(this);
		}

		/// <summary>
		/// Sets the control's defaults: the tab strip is always shown and given 0.6 of the bar it
		/// shares with the horizontal scroll bar, tab names can be edited in place, an insert tab
		/// is shown, typing replaces cell content, single and multiple row and column moves are
		/// allowed, sheets can be moved, and users can enter formulas and zoom.
		/// </summary>
		private void InitKDS()
		{
			this.KDSCtrl.TabStripPolicy = TabStripPolicy.Always;
			this.KDSCtrl.TabStripRatio = 0.6;
			this.KDSCtrl.TabStrip.Editable = true;
			this.KDSCtrl.TabStripInsertTab = true;
			this.KDSCtrl.EditModeReplace = true;
			this.KDSCtrl.AllowRowMove = true;
			this.KDSCtrl.AllowColumnMove = true;
			this.KDSCtrl.AllowSheetMove = true;
			this.KDSCtrl.AllowUserFormulas = true;
			this.KDSCtrl.AllowUserZoom = true;
			this.KDSCtrl.AllowRowMoveMultiple = true;
			this.KDSCtrl.AllowColumnMoveMultiple = true;
			// The font family name comes from the resource manager with a resource key, so it can
			// differ by language; the size is fixed at 11 points and the style is regular.
			this.KDSCtrl.Font = new Font(ResManager.LoadKDString("宋体", "002414030003070", SubSystemType.BOS, new object[0]), 11f, FontStyle.Regular);
		}

		public FpSpread KDSCtrl
		{
			get
			{
				return this.mKDSCtrl;
			}
		}

		/// <summary>
		/// Both accessors use a compare-and-swap loop: they combine the new handler with a snapshot
		/// of the field, and CompareExchange stores the result only if the field still holds that
		/// snapshot. Otherwise they retry with the value that was found, so concurrent adds and
		/// removes do not overwrite each other. Raised by mKDSCtrl_SelectionChanged.
		/// </summary>
		public event KDSSelectionChanged KDSSelectionChangedHandler
		{
			add
			{
				KDSSelectionChanged current = this.abKDSSelectionChanged;
				KDSSelectionChanged snapshot;
				do
				{
					snapshot = current;
					KDSSelectionChanged updated = (KDSSelectionChanged)Delegate.Combine(snapshot, value);
					// CompareExchange returns the field's value as it was before the call. If that
					// differs from the snapshot, another thread changed the field, and the loop
					// repeats with the newer value.
					current = Interlocked.CompareExchange(ref this.abKDSSelectionChanged, updated, snapshot);
				}
				while (current != snapshot);
			}
			remove
			{
				KDSSelectionChanged current = this.abKDSSelectionChanged;
				KDSSelectionChanged snapshot;
				do
				{
					snapshot = current;
					KDSSelectionChanged updated = (KDSSelectionChanged)Delegate.Remove(snapshot, value);
					// Removing a handler that was never added leaves the delegate unchanged, and
					// the loop ends after one pass.
					current = Interlocked.CompareExchange(ref this.abKDSSelectionChanged, updated, snapshot);
				}
				while (current != snapshot);
			}
		}

		/// <summary>
		/// Raised by mKDSCtrl_MouseUp with the control's MouseEventArgs passed through unchanged
		/// and this workbook as sender. Its accessors use the same compare-and-swap loop.
		/// </summary>
		public event KDSMouseUp KDSMouseUpHandler
		{
			add
			{
				KDSMouseUp current = this.abKDSMouseUp;
				KDSMouseUp snapshot;
				do
				{
					snapshot = current;
					KDSMouseUp updated = (KDSMouseUp)Delegate.Combine(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSMouseUp, updated, snapshot);
				}
				while (current != snapshot);
			}
			remove
			{
				KDSMouseUp current = this.abKDSMouseUp;
				KDSMouseUp snapshot;
				do
				{
					snapshot = current;
					KDSMouseUp updated = (KDSMouseUp)Delegate.Remove(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSMouseUp, updated, snapshot);
				}
				while (current != snapshot);
			}
		}

		/// <summary>
		/// Raised by mKDSCtrl_CellClick for a single click, with the click wrapped in a
		/// KDCellClickEventArgs.
		/// </summary>
		public event KDSRangeClicked KDSRangeClickedHandler
		{
			add
			{
				KDSRangeClicked current = this.abKDSRangeClicked;
				KDSRangeClicked snapshot;
				do
				{
					snapshot = current;
					KDSRangeClicked updated = (KDSRangeClicked)Delegate.Combine(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSRangeClicked, updated, snapshot);
				}
				while (current != snapshot);
			}
			remove
			{
				KDSRangeClicked current = this.abKDSRangeClicked;
				KDSRangeClicked snapshot;
				do
				{
					snapshot = current;
					KDSRangeClicked updated = (KDSRangeClicked)Delegate.Remove(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSRangeClicked, updated, snapshot);
				}
				while (current != snapshot);
			}
		}

		/// <summary>
		/// Raised by mKDSCtrl_EditModeOff when the control leaves cell editing; the arguments are
		/// passed through unchanged.
		/// </summary>
		public event KDSEditModeOff KDSEditModeOffHandler
		{
			add
			{
				KDSEditModeOff current = this.abKDSEditModeOff;
				KDSEditModeOff snapshot;
				do
				{
					snapshot = current;
					KDSEditModeOff updated = (KDSEditModeOff)Delegate.Combine(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSEditModeOff, updated, snapshot);
				}
				while (current != snapshot);
			}
			remove
			{
				KDSEditModeOff current = this.abKDSEditModeOff;
				KDSEditModeOff snapshot;
				do
				{
					snapshot = current;
					KDSEditModeOff updated = (KDSEditModeOff)Delegate.Remove(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSEditModeOff, updated, snapshot);
				}
				while (current != snapshot);
			}
		}

		/// <summary>
		/// Raised by mKDSCtrl_EditModeOn when the control enters cell editing. It is backed by
		/// abKDSEditModeOn, which shares its delegate type with the edit-mode-off event.
		/// </summary>
		public event KDSEditModeOff KDSEditModeOnHandler
		{
			add
			{
				KDSEditModeOff current = this.abKDSEditModeOn;
				KDSEditModeOff snapshot;
				do
				{
					snapshot = current;
					KDSEditModeOff updated = (KDSEditModeOff)Delegate.Combine(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSEditModeOn, updated, snapshot);
				}
				while (current != snapshot);
			}
			remove
			{
				KDSEditModeOff current = this.abKDSEditModeOn;
				KDSEditModeOff snapshot;
				do
				{
					snapshot = current;
					KDSEditModeOff updated = (KDSEditModeOff)Delegate.Remove(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSEditModeOn, updated, snapshot);
				}
				while (current != snapshot);
			}
		}

		/// <summary>
		/// Raised by mKDSCtrl_KeyDown with the control's KeyEventArgs, so a handler that sets
		/// Handled changes the same object the control sees.
		/// </summary>
		public event KDSKeyDown KDSKeyDownHandler
		{
			add
			{
				KDSKeyDown current = this.abKDSKeyDown;
				KDSKeyDown snapshot;
				do
				{
					snapshot = current;
					KDSKeyDown updated = (KDSKeyDown)Delegate.Combine(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSKeyDown, updated, snapshot);
				}
				while (current != snapshot);
			}
			remove
			{
				KDSKeyDown current = this.abKDSKeyDown;
				KDSKeyDown snapshot;
				do
				{
					snapshot = current;
					KDSKeyDown updated = (KDSKeyDown)Delegate.Remove(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSKeyDown, updated, snapshot);
				}
				while (current != snapshot);
			}
		}

		/// <summary>
		/// Raised by mKDSCtrl_KeyUp with the control's KeyEventArgs passed through unchanged.
		/// </summary>
		public event KDSKeyUp KDSKeyUpHandler
		{
			add
			{
				KDSKeyUp current = this.abKDSKeyUp;
				KDSKeyUp snapshot;
				do
				{
					snapshot = current;
					KDSKeyUp updated = (KDSKeyUp)Delegate.Combine(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSKeyUp, updated, snapshot);
				}
				while (current != snapshot);
			}
			remove
			{
				KDSKeyUp current = this.abKDSKeyUp;
				KDSKeyUp snapshot;
				do
				{
					snapshot = current;
					KDSKeyUp updated = (KDSKeyUp)Delegate.Remove(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSKeyUp, updated, snapshot);
				}
				while (current != snapshot);
			}
		}

		/// <summary>
		/// Raised by mKDSCtrl_ActiveSheetChanged with the control's plain EventArgs; handlers read
		/// the new sheet from ActiveSheet.
		/// </summary>
		public event KDSActiveSheetChanged KDSActiveSheetChangedHandler
		{
			add
			{
				KDSActiveSheetChanged current = this.abKDSActiveSheetChanged;
				KDSActiveSheetChanged snapshot;
				do
				{
					snapshot = current;
					KDSActiveSheetChanged updated = (KDSActiveSheetChanged)Delegate.Combine(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSActiveSheetChanged, updated, snapshot);
				}
				while (current != snapshot);
			}
			remove
			{
				KDSActiveSheetChanged current = this.abKDSActiveSheetChanged;
				KDSActiveSheetChanged snapshot;
				do
				{
					snapshot = current;
					KDSActiveSheetChanged updated = (KDSActiveSheetChanged)Delegate.Remove(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSActiveSheetChanged, updated, snapshot);
				}
				while (current != snapshot);
			}
		}

		/// <summary>
		/// Raised only by shView_PropertyChanged, after a sheet rename that ReNameSheetByKds
		/// accepts. A rejected rename is undone instead and raises nothing.
		/// </summary>
		public event KDSActiveSheetPropertyChanged KDSKDSActiveSheetPropertyChangedHandler
		{
			add
			{
				KDSActiveSheetPropertyChanged current = this.abKDSKDSActiveSheetPropertyChanged;
				KDSActiveSheetPropertyChanged snapshot;
				do
				{
					snapshot = current;
					KDSActiveSheetPropertyChanged updated = (KDSActiveSheetPropertyChanged)Delegate.Combine(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSKDSActiveSheetPropertyChanged, updated, snapshot);
				}
				while (current != snapshot);
			}
			remove
			{
				KDSActiveSheetPropertyChanged current = this.abKDSKDSActiveSheetPropertyChanged;
				KDSActiveSheetPropertyChanged snapshot;
				do
				{
					snapshot = current;
					KDSActiveSheetPropertyChanged updated = (KDSActiveSheetPropertyChanged)Delegate.Remove(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSKDSActiveSheetPropertyChanged, updated, snapshot);
				}
				while (current != snapshot);
			}
		}

		/// <summary>
		/// Raised by mKDSCtrl_RowDragMoveCompleted once a row drag move has finished, with the
		/// arguments wrapped in KDDragMoveCompletedEventArgs.
		/// </summary>
		public event KDSRowDragMoveCompleted KDSRowDragMoveCompletedHandler
		{
			add
			{
				KDSRowDragMoveCompleted current = this.abKDSRowDragMoveCompleted;
				KDSRowDragMoveCompleted snapshot;
				do
				{
					snapshot = current;
					KDSRowDragMoveCompleted updated = (KDSRowDragMoveCompleted)Delegate.Combine(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSRowDragMoveCompleted, updated, snapshot);
				}
				while (current != snapshot);
			}
			remove
			{
				KDSRowDragMoveCompleted current = this.abKDSRowDragMoveCompleted;
				KDSRowDragMoveCompleted snapshot;
				do
				{
					snapshot = current;
					KDSRowDragMoveCompleted updated = (KDSRowDragMoveCompleted)Delegate.Remove(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSRowDragMoveCompleted, updated, snapshot);
				}
				while (current != snapshot);
			}
		}

		/// <summary>
		/// Raised by mKDSCtrl_ColumnDragMoveCompleted once a column drag move has finished, with
		/// the same wrapper type as the row event.
		/// </summary>
		public event KDSColumnDragMoveCompleted KDSColumnDragMoveCompletedHandler
		{
			add
			{
				KDSColumnDragMoveCompleted current = this.abKDSColumnDragMoveCompleted;
				KDSColumnDragMoveCompleted snapshot;
				do
				{
					snapshot = current;
					KDSColumnDragMoveCompleted updated = (KDSColumnDragMoveCompleted)Delegate.Combine(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSColumnDragMoveCompleted, updated, snapshot);
				}
				while (current != snapshot);
			}
			remove
			{
				KDSColumnDragMoveCompleted current = this.abKDSColumnDragMoveCompleted;
				KDSColumnDragMoveCompleted snapshot;
				do
				{
					snapshot = current;
					KDSColumnDragMoveCompleted updated = (KDSColumnDragMoveCompleted)Delegate.Remove(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSColumnDragMoveCompleted, updated, snapshot);
				}
				while (current != snapshot);
			}
		}

		/// <summary>
		/// Raised by mKDSCtrl_EditModeStarting before editing begins; the arguments are wrapped in
		/// KDEditModeStartingEventArgs.
		/// </summary>
		public event KDSEditModeStarting KDSEditModeStartingHandler
		{
			add
			{
				KDSEditModeStarting current = this.abKDSEditModeStarting;
				KDSEditModeStarting snapshot;
				do
				{
					snapshot = current;
					KDSEditModeStarting updated = (KDSEditModeStarting)Delegate.Combine(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSEditModeStarting, updated, snapshot);
				}
				while (current != snapshot);
			}
			remove
			{
				KDSEditModeStarting current = this.abKDSEditModeStarting;
				KDSEditModeStarting snapshot;
				do
				{
					snapshot = current;
					KDSEditModeStarting updated = (KDSEditModeStarting)Delegate.Remove(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSEditModeStarting, updated, snapshot);
				}
				while (current != snapshot);
			}
		}

		/// <summary>
		/// Raised by mKDSCtrl_DragDropBlock when a cell block is dragged and dropped, with the
		/// arguments wrapped in KDDragDropBlockEventArgs.
		/// </summary>
		public event KDSDragDropBlock KDSDragDropBlockHandler
		{
			add
			{
				KDSDragDropBlock current = this.abKDSDragDropBlock;
				KDSDragDropBlock snapshot;
				do
				{
					snapshot = current;
					KDSDragDropBlock updated = (KDSDragDropBlock)Delegate.Combine(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSDragDropBlock, updated, snapshot);
				}
				while (current != snapshot);
			}
			remove
			{
				KDSDragDropBlock current = this.abKDSDragDropBlock;
				KDSDragDropBlock snapshot;
				do
				{
					snapshot = current;
					KDSDragDropBlock updated = (KDSDragDropBlock)Delegate.Remove(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSDragDropBlock, updated, snapshot);
				}
				while (current != snapshot);
			}
		}

		/// <summary>
		/// Raised by mKDSCtrl_SelectionChanging before the selection changes, wrapped in
		/// KDSelectionChangingEventArgs.
		/// </summary>
		public event KDSSelectionChanging KDSSelectionChangingHandler
		{
			add
			{
				KDSSelectionChanging current = this.abKDSSelectionChanging;
				KDSSelectionChanging snapshot;
				do
				{
					snapshot = current;
					KDSSelectionChanging updated = (KDSSelectionChanging)Delegate.Combine(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSSelectionChanging, updated, snapshot);
				}
				while (current != snapshot);
			}
			remove
			{
				KDSSelectionChanging current = this.abKDSSelectionChanging;
				KDSSelectionChanging snapshot;
				do
				{
					snapshot = current;
					KDSSelectionChanging updated = (KDSSelectionChanging)Delegate.Remove(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSSelectionChanging, updated, snapshot);
				}
				while (current != snapshot);
			}
		}

		/// <summary>
		/// Raised by mKDSCtrl_CellDoubleClick, with the same KDCellClickEventArgs wrapper the
		/// single-click event uses.
		/// </summary>
		public event KDSRangeDoubleClicked KDSRangeDoubleClickedHandler
		{
			add
			{
				KDSRangeDoubleClicked current = this.abKDSRangeDoubleClicked;
				KDSRangeDoubleClicked snapshot;
				do
				{
					snapshot = current;
					KDSRangeDoubleClicked updated = (KDSRangeDoubleClicked)Delegate.Combine(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSRangeDoubleClicked, updated, snapshot);
				}
				while (current != snapshot);
			}
			remove
			{
				KDSRangeDoubleClicked current = this.abKDSRangeDoubleClicked;
				KDSRangeDoubleClicked snapshot;
				do
				{
					snapshot = current;
					KDSRangeDoubleClicked updated = (KDSRangeDoubleClicked)Delegate.Remove(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSRangeDoubleClicked, updated, snapshot);
				}
				while (current != snapshot);
			}
		}

		/// <summary>
		/// Raised by mKDSCtrl_LeaveCell when the active cell is about to move, wrapped in
		/// KDLeaveCellEventArgs.
		/// </summary>
		public event KDSLeaveCell KDSLeaveCellHandler
		{
			add
			{
				KDSLeaveCell current = this.abKDSLeaveCell;
				KDSLeaveCell snapshot;
				do
				{
					snapshot = current;
					KDSLeaveCell updated = (KDSLeaveCell)Delegate.Combine(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSLeaveCell, updated, snapshot);
				}
				while (current != snapshot);
			}
			remove
			{
				KDSLeaveCell current = this.abKDSLeaveCell;
				KDSLeaveCell snapshot;
				do
				{
					snapshot = current;
					KDSLeaveCell updated = (KDSLeaveCell)Delegate.Remove(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSLeaveCell, updated, snapshot);
				}
				while (current != snapshot);
			}
		}

		/// <summary>
		/// Raised by mKDSCtrl_EnterCell after a cell becomes active, wrapped in
		/// KDEnterCellEventArgs.
		/// </summary>
		public event KDSEnterCell KDSEnterCellHandler
		{
			add
			{
				KDSEnterCell current = this.abKDSEnterCell;
				KDSEnterCell snapshot;
				do
				{
					snapshot = current;
					KDSEnterCell updated = (KDSEnterCell)Delegate.Combine(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSEnterCell, updated, snapshot);
				}
				while (current != snapshot);
			}
			remove
			{
				KDSEnterCell current = this.abKDSEnterCell;
				KDSEnterCell snapshot;
				do
				{
					snapshot = current;
					KDSEnterCell updated = (KDSEnterCell)Delegate.Remove(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSEnterCell, updated, snapshot);
				}
				while (current != snapshot);
			}
		}

		/// <summary>
		/// Raised by mKDSCtrl_MouseHover with the control's plain EventArgs.
		/// </summary>
		public event KDSMouseHover KDSMouseHoverHandler
		{
			add
			{
				KDSMouseHover current = this.abKDSMouseHover;
				KDSMouseHover snapshot;
				do
				{
					snapshot = current;
					KDSMouseHover updated = (KDSMouseHover)Delegate.Combine(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSMouseHover, updated, snapshot);
				}
				while (current != snapshot);
			}
			remove
			{
				KDSMouseHover current = this.abKDSMouseHover;
				KDSMouseHover snapshot;
				do
				{
					snapshot = current;
					KDSMouseHover updated = (KDSMouseHover)Delegate.Remove(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSMouseHover, updated, snapshot);
				}
				while (current != snapshot);
			}
		}

		/// <summary>
		/// Raised by mKDSCtrl_DragFillBlock after the selection's item formulas have been lifted
		/// out and DataOnly has been forced to false, so subscribers see cells that no longer hold
		/// item formulas.
		/// </summary>
		public event KDSDragFillBlock KDSDragFillBlockHandler
		{
			add
			{
				KDSDragFillBlock current = this.abKDSDragFillBlock;
				KDSDragFillBlock snapshot;
				do
				{
					snapshot = current;
					KDSDragFillBlock updated = (KDSDragFillBlock)Delegate.Combine(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSDragFillBlock, updated, snapshot);
				}
				while (current != snapshot);
			}
			remove
			{
				KDSDragFillBlock current = this.abKDSDragFillBlock;
				KDSDragFillBlock snapshot;
				do
				{
					snapshot = current;
					KDSDragFillBlock updated = (KDSDragFillBlock)Delegate.Remove(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSDragFillBlock, updated, snapshot);
				}
				while (current != snapshot);
			}
		}

		/// <summary>
		/// Raised by mKDSCtrl_DragFillBlockCompleted after the lifted item formulas have been
		/// written back to their cells.
		/// </summary>
		public event KDSDragFillBlockCompleted KDSDragFillBlockCompletedHandler
		{
			add
			{
				KDSDragFillBlockCompleted current = this.abKDSDragFillBlockCompleted;
				KDSDragFillBlockCompleted snapshot;
				do
				{
					snapshot = current;
					KDSDragFillBlockCompleted updated = (KDSDragFillBlockCompleted)Delegate.Combine(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSDragFillBlockCompleted, updated, snapshot);
				}
				while (current != snapshot);
			}
			remove
			{
				KDSDragFillBlockCompleted current = this.abKDSDragFillBlockCompleted;
				KDSDragFillBlockCompleted snapshot;
				do
				{
					snapshot = current;
					KDSDragFillBlockCompleted updated = (KDSDragFillBlockCompleted)Delegate.Remove(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSDragFillBlockCompleted, updated, snapshot);
				}
				while (current != snapshot);
			}
		}

		/// <summary>
		/// Raised by the public CellDataChanged method, which InitializeComponent subscribes to the
		/// control's Change event; the arguments are wrapped in KDCellChangedEventArgs.
		/// </summary>
		public event KDSCellDataChanged KDSCellDataChangedHandler
		{
			add
			{
				KDSCellDataChanged current = this.abKDSCellDataChanged;
				KDSCellDataChanged snapshot;
				do
				{
					snapshot = current;
					KDSCellDataChanged updated = (KDSCellDataChanged)Delegate.Combine(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSCellDataChanged, updated, snapshot);
				}
				while (current != snapshot);
			}
			remove
			{
				KDSCellDataChanged current = this.abKDSCellDataChanged;
				KDSCellDataChanged snapshot;
				do
				{
					snapshot = current;
					KDSCellDataChanged updated = (KDSCellDataChanged)Delegate.Remove(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSCellDataChanged, updated, snapshot);
				}
				while (current != snapshot);
			}
		}

		/// <summary>
		/// Raised only when outside code calls the public EditingCellInRelation method; no control
		/// event is bound to it here.
		/// </summary>
		public event KDSEditingCellInRealtion KDSEditingCellInRealtionHandler
		{
			add
			{
				KDSEditingCellInRealtion current = this.abKDSEditingCellInRealtion;
				KDSEditingCellInRealtion snapshot;
				do
				{
					snapshot = current;
					KDSEditingCellInRealtion updated = (KDSEditingCellInRealtion)Delegate.Combine(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSEditingCellInRealtion, updated, snapshot);
				}
				while (current != snapshot);
			}
			remove
			{
				KDSEditingCellInRealtion current = this.abKDSEditingCellInRealtion;
				KDSEditingCellInRealtion snapshot;
				do
				{
					snapshot = current;
					KDSEditingCellInRealtion updated = (KDSEditingCellInRealtion)Delegate.Remove(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSEditingCellInRealtion, updated, snapshot);
				}
				while (current != snapshot);
			}
		}

		/// <summary>
		/// Raised by StopEditCellInRelation, which passes on the caller's sender rather than this
		/// workbook, unlike the other relay methods.
		/// </summary>
		public event KDSStopEditCellInRelation KDSStopEditCellInRelationHandler
		{
			add
			{
				KDSStopEditCellInRelation current = this.abKDSStopEditCellInRelation;
				KDSStopEditCellInRelation snapshot;
				do
				{
					snapshot = current;
					KDSStopEditCellInRelation updated = (KDSStopEditCellInRelation)Delegate.Combine(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSStopEditCellInRelation, updated, snapshot);
				}
				while (current != snapshot);
			}
			remove
			{
				KDSStopEditCellInRelation current = this.abKDSStopEditCellInRelation;
				KDSStopEditCellInRelation snapshot;
				do
				{
					snapshot = current;
					KDSStopEditCellInRelation updated = (KDSStopEditCellInRelation)Delegate.Remove(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSStopEditCellInRelation, updated, snapshot);
				}
				while (current != snapshot);
			}
		}

		/// <summary>
		/// Raised by Sheets_Changed after a sheet add, with the sheet's position in the control,
		/// and only when that position is found.
		/// </summary>
		public event ReportCtlEventHandler SheetInsertedHandler
		{
			add
			{
				ReportCtlEventHandler current = this.abKDSSheetInsertedHandler;
				ReportCtlEventHandler snapshot;
				do
				{
					snapshot = current;
					ReportCtlEventHandler updated = (ReportCtlEventHandler)Delegate.Combine(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSSheetInsertedHandler, updated, snapshot);
				}
				while (current != snapshot);
			}
			remove
			{
				ReportCtlEventHandler current = this.abKDSSheetInsertedHandler;
				ReportCtlEventHandler snapshot;
				do
				{
					snapshot = current;
					ReportCtlEventHandler updated = (ReportCtlEventHandler)Delegate.Remove(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSSheetInsertedHandler, updated, snapshot);
				}
				while (current != snapshot);
			}
		}

		/// <summary>
		/// Raised by Sheets_Changing before an add, with the index equal to the sheet count before
		/// the add.
		/// </summary>
		public event ReportCtlEventHandler SheetInsertingHandler
		{
			add
			{
				ReportCtlEventHandler current = this.abKDSSheetInsertingHandler;
				ReportCtlEventHandler snapshot;
				do
				{
					snapshot = current;
					ReportCtlEventHandler updated = (ReportCtlEventHandler)Delegate.Combine(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSSheetInsertingHandler, updated, snapshot);
				}
				while (current != snapshot);
			}
			remove
			{
				ReportCtlEventHandler current = this.abKDSSheetInsertingHandler;
				ReportCtlEventHandler snapshot;
				do
				{
					snapshot = current;
					ReportCtlEventHandler updated = (ReportCtlEventHandler)Delegate.Remove(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSSheetInsertingHandler, updated, snapshot);
				}
				while (current != snapshot);
			}
		}

		/// <summary>
		/// Raised by Sheets_Changed after a removal, with the index the sheet had before it was
		/// removed, which Sheets_Changing saved in removingSheetIndex.
		/// </summary>
		public event ReportCtlEventHandler SheetDeletedHandler
		{
			add
			{
				ReportCtlEventHandler current = this.abKDSSheetDeletedHandler;
				ReportCtlEventHandler snapshot;
				do
				{
					snapshot = current;
					ReportCtlEventHandler updated = (ReportCtlEventHandler)Delegate.Combine(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSSheetDeletedHandler, updated, snapshot);
				}
				while (current != snapshot);
			}
			remove
			{
				ReportCtlEventHandler current = this.abKDSSheetDeletedHandler;
				ReportCtlEventHandler snapshot;
				do
				{
					snapshot = current;
					ReportCtlEventHandler updated = (ReportCtlEventHandler)Delegate.Remove(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSSheetDeletedHandler, updated, snapshot);
				}
				while (current != snapshot);
			}
		}

		/// <summary>
		/// Raised by Sheets_Changing before a removal, with the sheet's current index.
		/// </summary>
		public event ReportCtlEventHandler SheetDeletingHandler
		{
			add
			{
				ReportCtlEventHandler current = this.abKDSSheetDeletingHandler;
				ReportCtlEventHandler snapshot;
				do
				{
					snapshot = current;
					ReportCtlEventHandler updated = (ReportCtlEventHandler)Delegate.Combine(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSSheetDeletingHandler, updated, snapshot);
				}
				while (current != snapshot);
			}
			remove
			{
				ReportCtlEventHandler current = this.abKDSSheetDeletingHandler;
				ReportCtlEventHandler snapshot;
				do
				{
					snapshot = current;
					ReportCtlEventHandler updated = (ReportCtlEventHandler)Delegate.Remove(snapshot, value);
					current = Interlocked.CompareExchange(ref this.abKDSSheetDeletingHandler, updated, snapshot);
				}
				while (current != snapshot);
			}
		}

		/// <summary>
		/// Gets or sets the cursor that is displayed for this instance.
		/// </summary>
		public Cursor KDSCursor
		{
			get
			{
				return this.mKDSCtrl.Cursor;
			}
			set
			{
				this.mKDSCtrl.Cursor = value;
			}
		}

		/// <summary>
		/// Gets or sets the BLOB.
		/// </summary>
		/// <value>The BLOB.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		private byte[] Blob
		{
			// Serializes the whole control to XML in memory and copies the bytes out. The position
			// is reset to 0 first because SaveXml leaves the stream at its end; this is the same
			// sequence GetBlob uses.
			get
			{
				MemoryStream memoryStream = new MemoryStream();
				SpreadSerializer.SaveXml(this.mKDSCtrl, memoryStream, false);
				memoryStream.Position = 0L;
				byte[] blob = new byte[memoryStream.Length];
				// The whole length is read in one call; a MemoryStream returns all the requested
				// bytes, so the array is filled completely.
				memoryStream.Read(blob, 0, Convert.ToInt32(memoryStream.Length));
				memoryStream.Close();
				return blob;
			}
			set
			{
				// A null value is ignored, so the control keeps its current content.
				if (value != null)
				{
					MemoryStream memoryStream = new MemoryStream(value);
					// Layout is suspended while the XML replaces the control's content. mSheets is
					// reset because the sheets behind the old wrappers are gone, and formulas are
					// loaded without recalculation before the layout resumes.
					this.mKDSCtrl.SuspendLayout();
					SpreadSerializer.OpenXml(this.mKDSCtrl, memoryStream);
					this.mSheets = null;
					this.mKDSCtrl.LoadFormulas(false);
					this.mKDSCtrl.ResumeLayout();
					// Subscribes shView_PropertyChanged on each loaded sheet so that renames of
					// these sheets are handled, then recreates the named-style wrapper for the
					// loaded content.
					this.BindingEventForSpread();
					this.NamedStyles = new KDNamedStyles(this);
				}
			}
		}

		/// <summary>
		/// 计算模式
		/// </summary>
		public KDSEnums.CalculationMode CalculationMode
		{
			get
			{
				return this._calculationMode;
			}
			set
			{
				this._calculationMode = value;
				// Sheets in formula display mode keep their own mode. For example, with three
				// sheets of which one shows formulas, setting Automatic changes only the other
				// two, while the workbook field still records Automatic.
				foreach (KDSWorkSheet kdworkSheet in this.Sheets)
				{
					if (kdworkSheet.DisplayModel != KDSEnums.enumSheetDisplayModel.Formula)
					{
						kdworkSheet.CalculationMode = value;
					}
				}
			}
		}

		/// <summary>
		/// Fixed values. The matching Protect and UnProtect methods also return false without doing
		/// anything.
		/// </summary>
		public bool ProtectStructure
		{
			get
			{
				return false;
			}
		}

		public bool ProtectWindows
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// 表单组
		/// </summary>
		public KDSWorkSheets Sheets
		{
			get
			{
				// Built on the first read over the control's sheet collection. Any method that
				// replaces the control's sheets sets mSheets to null, so this rebuilds the
				// wrappers from what the control holds now.
				if (this.mSheets == null)
				{
					this.mSheets = new KDSWorkSheets(this, this.mKDSCtrl.Sheets);
				}
				return this.mSheets;
			}
		}

		public KDNamedStyles NamedStyles { get; private set; }

		/// <summary>
		/// 设置编辑栏
		/// </summary>
		public KDFormulaTextBox FormulaInputBoxHWnd
		{
			// Write-only. It attaches the given formula text box to the inner control, so a null
			// value throws when Attach is called on it.
			set
			{
				value.Attach(this.mKDSCtrl);
			}
		}

		public Font KDSCtrlFont
		{
			get
			{
				return this.mKDSCtrl.Font;
			}
			set
			{
				this.mKDSCtrl.Font = value;
			}
		}

		public int KDSCtrlSheetCount
		{
			get
			{
				return this.mKDSCtrl.Sheets.Count;
			}
			set
			{
				// Setting the count changes the number of sheets in the control directly, without
				// going through the Sheets wrappers.
				this.mKDSCtrl.Sheets.Count = value;
			}
		}

		/// <summary>
		/// 设置 KDSCtrl 附加属性
		/// </summary>
		/// <value>The KDS control ext property.</value>
		public WorkBookExtProperty KDSCtrlExtProperty
		{
			get
			{
				// The extended properties live in the control's Tag. When the Tag holds none, a
				// new empty object is returned without being stored, so changes to it are kept
				// only if it is assigned back through this setter.
				WorkBookExtProperty workBookExtProperty = this.mKDSCtrl.Tag as WorkBookExtProperty;
				return workBookExtProperty ?? new WorkBookExtProperty();
			}
			set
			{
				this.mKDSCtrl.Tag = value;
			}
		}

		/// <summary>
		/// 在缓存字段中的原始公式
		/// </summary>
		public string KDSActiveCellOldFormula
		{
			get
			{
				return this.strActiveCellOldFormula;
			}
		}

		/// <summary>
		/// 设置垂直滚动条宽度
		/// </summary>
		public int VerticalScrollBarWidth
		{
			get
			{
				return this.mKDSCtrl.VerticalScrollBarWidth;
			}
			set
			{
				this.mKDSCtrl.VerticalScrollBarWidth = value;
			}
		}

		public int HorizontalScrollBarHeight
		{
			get
			{
				return this.mKDSCtrl.HorizontalScrollBarHeight;
			}
			set
			{
				this.mKDSCtrl.HorizontalScrollBarHeight = value;
			}
		}

		/// <summary>
		/// Gets or sets the last selection.
		/// </summary>
		/// <value>The last selection.</value>
		public KDRange LastSelection { get; set; }

		/// <summary>
		/// 选择工作簿单元格区域
		/// </summary>
		public KDRange Selection
		{
			get
			{
				// Only the first selection is used. The control marks the unbounded parts of
				// whole-sheet, whole-column and whole-row selections with -1, and each case below
				// is turned into real inclusive indices. For example, selecting columns 2 and 3
				// gives Row -1, RowCount -1, Column 2, ColumnCount 2, which becomes rows 0 to
				// RowCount-1 and columns 2 to 3.
				if (this.mKDSCtrl.ActiveSheet.SelectionCount > 0)
				{
					CellRange S = this.mKDSCtrl.ActiveSheet.GetSelection(0);
					int startRow = S.Row;
					int startColumn = S.Column;
					int rowCount = S.RowCount;
					int columnCount = S.ColumnCount;
					int endRow = startRow + rowCount - 1;
					int endColumn = startColumn + columnCount - 1;
					// All four values are -1 when the whole sheet is selected, so the range covers
					// every row and column of the active sheet.
					if (startRow == -1 && startColumn == -1 && rowCount == -1 && columnCount == -1)
					{
						startRow = 0;
						startColumn = 0;
						endRow = this.mKDSCtrl.ActiveSheet.RowCount - 1;
						endColumn = this.mKDSCtrl.ActiveSheet.ColumnCount - 1;
					}
					else if (startRow == -1 && rowCount == -1 && columnCount > 0)
					{
						startRow = 0;
						endRow = this.mKDSCtrl.ActiveSheet.RowCount - 1;
					}
					else if (startColumn == -1 && columnCount == -1 && rowCount > 0)
					{
						startColumn = 0;
						endColumn = this.mKDSCtrl.ActiveSheet.ColumnCount - 1;
					}
					else
					{
						endRow = startRow + rowCount - 1;
						endColumn = startColumn + columnCount - 1;
					}
					this._selection = new KDRange(this, this.ActiveSheet, this.mKDSCtrl.ActiveSheet.Cells[startRow, startColumn, endRow, endColumn]);
				}
				else
				{
					// With no selection, the range is built from the active cell's own row and
					// column indices and covers that one cell.
					int startRow = this.mKDSCtrl.ActiveSheet.ActiveCell.Row.Index;
					int endRow = this.mKDSCtrl.ActiveSheet.ActiveCell.Row.Index2;
					int startColumn = this.mKDSCtrl.ActiveSheet.ActiveCell.Column.Index;
					int endColumn = this.mKDSCtrl.ActiveSheet.ActiveCell.Column.Index2;
					this._selection = new KDRange(this, this.ActiveSheet, this.mKDSCtrl.ActiveSheet.Cells[startRow, startColumn, endRow, endColumn]);
				}
				// Each read builds a new KDRange and stores it in _selection, so callers reading
				// Selection several times get separate objects over the same cells.
				return this._selection;
			}
		}

		/// <summary>
		/// 返回活动单元格
		/// </summary>
		/// <value>The active cell.</value>
		public KDRange ActiveCell
		{
			get
			{
				// Returns null when there is no active sheet or no active cell; otherwise it
				// builds a new KDRange on every read.
				if (this.mKDSCtrl.ActiveSheet == null || this.mKDSCtrl.ActiveSheet.ActiveCell == null)
				{
					return null;
				}
				return new KDRange(this, this.ActiveSheet, this.mKDSCtrl.ActiveSheet.ActiveCell);
			}
		}

		/// <summary>
		/// Gets the name of the active cell type.
		/// </summary>
		/// <value>The name of the active cell type.</value>
		public string ActiveCellTypeName
		{
			get
			{
				// Returns an empty string when nothing is active or the cell has no cell type;
				// otherwise it returns the short runtime type name, such as the class name of the
				// cell type.
				if (this.mKDSCtrl.ActiveSheet == null || this.mKDSCtrl.ActiveSheet.ActiveCell == null || this.mKDSCtrl.ActiveSheet.ActiveCell.CellType == null)
				{
					return "";
				}
				return this.mKDSCtrl.ActiveSheet.ActiveCell.CellType.GetType().Name;
			}
		}

		/// <summary>
		/// 返回工作表
		/// </summary>
		public KDSWorkSheet ActiveSheet
		{
			get
			{
				// The wrapper is found by the control sheet's current name, so the cache has to be
				// keyed by current names; shView_PropertyChanged rekeys it after each rename for
				// this reason.
				if (this.mKDSCtrl.ActiveSheet != null)
				{
					string name = this.mKDSCtrl.ActiveSheet.SheetName;
					return this.Sheets[name];
				}
				return null;
			}
			set
			{
				// A null value is ignored rather than clearing the active sheet; otherwise the
				// control activates the SheetView behind the wrapper.
				if (value != null)
				{
					this.mKDSCtrl.ActiveSheet = value.KDSSheet;
				}
			}
		}

		/// <summary>
		/// 返回是否处于编辑模式
		/// </summary>
		/// <value><c>true</c> if [edit mode]; otherwise, <c>false</c>.</value>
		public bool EditMode
		{
			get
			{
				return this.mKDSCtrl.EditMode;
			}
			set
			{
				this.mKDSCtrl.EditMode = value;
			}
		}

		/// <summary>
		/// 获取当前处于编辑状态的控件
		/// </summary>
		public Control EditingControl
		{
			get
			{
				return this.mKDSCtrl.EditingControl;
			}
		}

		/// <summary>
		/// 返回当前的编辑操作是否允许覆盖单元格的内容
		/// </summary>
		/// <value><c>true</c> if [edit mode replace]; otherwise, <c>false</c>.</value>
		public bool EditModeReplace
		{
			get
			{
				return this.mKDSCtrl.EditModeReplace;
			}
			set
			{
				this.mKDSCtrl.EditModeReplace = value;
			}
		}

		/// <summary>
		/// 返回工作簿的作者
		/// </summary>
		public string Author { get; set; }

		/// <summary>
		/// 返回或设置原表页名称
		/// </summary>
		public string OldSheetName
		{
			get
			{
				return this.oldSheetName;
			}
			set
			{
				this.oldSheetName = value;
			}
		}

		/// <summary>
		/// 如果有相应类型的操作且能恢复该操作，则返回TRUE
		/// </summary>
		/// <value><c>true</c> if [CAN redo]; otherwise, <c>false</c>.</value>
		public bool CanRedo
		{
			get
			{
				// Both checks require the list to exist and to hold at least one action; the last
				// entry in each list is the one Redo or Undo acts on.
				return this.KDSCtrl.UndoManager.RedoList != null && this.KDSCtrl.UndoManager.RedoList.Count > 0;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance can undo.
		/// </summary>
		/// <value><c>true</c> if this instance can undo; otherwise, <c>false</c>.</value>
		public bool CanUndo
		{
			get
			{
				return this.KDSCtrl.UndoManager.UndoList != null && this.KDSCtrl.UndoManager.UndoList.Count > 0;
			}
		}

		/// <summary>
		/// 是否正在反关联编辑单元格
		/// </summary>
		public bool IsEditingInRelation { get; set; }

		/// <summary>
		/// 工作簿定义的名称的集合
		/// </summary>
		[Browsable(false)]
		public KDNames Names
		{
			get
			{
				// Built on the first read as 38 fixed report property keys, each mapped to an
				// empty dictionary, and wrapped in KDNames together with this workbook.
				if (this.mKdsNames == null)
				{
					Dictionary<string, Dictionary<string, object>> dictionary = new Dictionary<string, Dictionary<string, object>>();
					dictionary["FRptID"] = new Dictionary<string, object>();
					dictionary["FNumber"] = new Dictionary<string, object>();
					dictionary["FName"] = new Dictionary<string, object>();
					dictionary["FCycleID"] = new Dictionary<string, object>();
					dictionary["FDescription"] = new Dictionary<string, object>();
					dictionary["FRptType"] = new Dictionary<string, object>();
					dictionary["FIsSample"] = new Dictionary<string, object>();
					dictionary["FSampleID"] = new Dictionary<string, object>();
					dictionary["FBookID"] = new Dictionary<string, object>();
					dictionary["FCurrencyID"] = new Dictionary<string, object>();
					dictionary["FCurrUnitID"] = new Dictionary<string, object>();
					dictionary["FDay"] = new Dictionary<string, object>();
					dictionary["FYear"] = new Dictionary<string, object>();
					dictionary["FPeriod"] = new Dictionary<string, object>();
					dictionary["IsFileMode"] = new Dictionary<string, object>();
					dictionary["FDocumentStatus"] = new Dictionary<string, object>();
					dictionary["FChecked"] = new Dictionary<string, object>();
					dictionary["FDeleted"] = new Dictionary<string, object>();
					dictionary["FAcctSystemId"] = new Dictionary<string, object>();
					dictionary["FOrgId"] = new Dictionary<string, object>();
					dictionary["FProfitCenterId"] = new Dictionary<string, object>();
					dictionary["AutoCaculate"] = new Dictionary<string, object>();
					dictionary["FVerifyStatus"] = new Dictionary<string, object>();
					dictionary["FKeyword"] = new Dictionary<string, object>();
					dictionary["FAcctTableId"] = new Dictionary<string, object>();
					dictionary["FSampleTypeId"] = new Dictionary<string, object>();
					dictionary["FForbidStatus"] = new Dictionary<string, object>();
					dictionary["FCreateStyle"] = new Dictionary<string, object>();
					dictionary["FRptStyleType"] = new Dictionary<string, object>();
					dictionary["FCREATORID"] = new Dictionary<string, object>();
					dictionary["FAUDITORID"] = new Dictionary<string, object>();
					dictionary["FVersion"] = new Dictionary<string, object>();
					dictionary["FSampleModel"] = new Dictionary<string, object>();
					dictionary["FCRSampleTypeId"] = new Dictionary<string, object>();
					dictionary["FMultOrg"] = new Dictionary<string, object>();
					dictionary["FMultScope"] = new Dictionary<string, object>();
					dictionary["FSourceId"] = new Dictionary<string, object>();
					dictionary["FRecalTime"] = new Dictionary<string, object>();
					this.mKdsNames = new KDNames(this, dictionary);
				}
				return this.mKdsNames;
			}
			set
			{
				this.mKdsNames = value;
			}
		}

		/// <summary>
		/// 获取或设置是否显示工作表签
		/// </summary>
		public bool DisplayWorkbookTabs
		{
			get
			{
				// Any policy other than Never counts as shown, so AsNeeded reads as true. Setting
				// true always chooses Always, and setting false chooses Never.
				return this.mKDSCtrl.TabStripPolicy != TabStripPolicy.Never;
			}
			set
			{
				if (value)
				{
					this.mKDSCtrl.TabStripPolicy = TabStripPolicy.Always;
					return;
				}
				this.mKDSCtrl.TabStripPolicy = TabStripPolicy.Never;
			}
		}

		/// <summary>
		/// 是否允许在工作簿的末端插入新的工作表
		/// </summary>
		public bool TabStripInsertTab
		{
			get
			{
				return this.KDSCtrl.TabStripInsertTab;
			}
			set
			{
				this.KDSCtrl.TabStripInsertTab = value;
			}
		}

		/// <summary>
		/// 设置表签的签名是否允许双击直接编辑
		/// </summary>
		public bool TabStripEditable
		{
			get
			{
				return this.mKDSCtrl.TabStrip.Editable;
			}
			set
			{
				this.mKDSCtrl.TabStrip.Editable = value;
			}
		}

		/// <summary>
		/// 设置是否允许表格中的单元格拖拉填充操作
		/// </summary>
		public bool AllowDragFill
		{
			get
			{
				return this.mKDSCtrl.AllowDragFill;
			}
			set
			{
				this.mKDSCtrl.AllowDragFill = value;
			}
		}

		/// <summary>
		/// 设置是否允许表格中的单位格拖拉方式移动操作
		/// </summary>
		public bool AllowDragDrop
		{
			get
			{
				return this.mKDSCtrl.AllowDragDrop;
			}
			set
			{
				this.mKDSCtrl.AllowDragDrop = value;
			}
		}

		/// <summary>
		/// 设置是否允许移动行
		/// </summary>
		public bool AllowRowMove
		{
			get
			{
				return this.mKDSCtrl.AllowRowMove;
			}
			set
			{
				this.mKDSCtrl.AllowRowMove = value;
			}
		}

		/// <summary>
		/// 设置是否允许移动列
		/// </summary>
		public bool AllowColumnMove
		{
			get
			{
				return this.mKDSCtrl.AllowColumnMove;
			}
			set
			{
				this.mKDSCtrl.AllowColumnMove = value;
			}
		}

		/// <summary>
		/// 设置是否允许移动表页
		/// </summary>
		public bool AllowSheetMove
		{
			get
			{
				return this.mKDSCtrl.AllowSheetMove;
			}
			set
			{
				this.mKDSCtrl.AllowSheetMove = value;
			}
		}

		/// <summary>
		/// 设置是否允许允许多行的移动
		/// </summary>
		public bool AllowRowMoveMultiple
		{
			get
			{
				return this.mKDSCtrl.AllowRowMoveMultiple;
			}
			set
			{
				this.mKDSCtrl.AllowRowMoveMultiple = value;
			}
		}

		/// <summary>
		/// 设置是否允许允许多列的移动
		/// </summary>
		public bool AllowColumnMoveMultiple
		{
			get
			{
				return this.mKDSCtrl.AllowColumnMoveMultiple;
			}
			set
			{
				this.mKDSCtrl.AllowColumnMoveMultiple = value;
			}
		}

		/// <summary>
		/// 获取或设置水平滚动条策略
		/// </summary>
		public KDSEnums.KDScrollBarPolicy HorizontalScrollBarPolicy
		{
			get
			{
				// AsNeeded and any value not listed map to ScrollBarIfNeeded. In the setter, a
				// value outside the three cases leaves the control unchanged.
				KDSEnums.KDScrollBarPolicy result = KDSEnums.KDScrollBarPolicy.ScrollBarIfNeeded;
				switch (this.mKDSCtrl.HorizontalScrollBarPolicy)
				{
				case ScrollBarPolicy.Never:
					result = KDSEnums.KDScrollBarPolicy.NeverShowScrollBar;
					break;
				case ScrollBarPolicy.Always:
					result = KDSEnums.KDScrollBarPolicy.AlwaysShowScrollBar;
					break;
				}
				return result;
			}
			set
			{
				switch (value)
				{
				case KDSEnums.KDScrollBarPolicy.ScrollBarIfNeeded:
					this.mKDSCtrl.HorizontalScrollBarPolicy = ScrollBarPolicy.AsNeeded;
					return;
				case KDSEnums.KDScrollBarPolicy.NeverShowScrollBar:
					this.mKDSCtrl.HorizontalScrollBarPolicy = ScrollBarPolicy.Never;
					return;
				case KDSEnums.KDScrollBarPolicy.AlwaysShowScrollBar:
					this.mKDSCtrl.HorizontalScrollBarPolicy = ScrollBarPolicy.Always;
					return;
				default:
					return;
				}
			}
		}

		/// <summary>
		/// 获取或设置垂直滚动条策略
		/// </summary>
		public KDSEnums.KDScrollBarPolicy VerticalScrollBarPolicy
		{
			get
			{
				// Same mapping as the horizontal policy, applied to the vertical scroll bar.
				KDSEnums.KDScrollBarPolicy result = KDSEnums.KDScrollBarPolicy.ScrollBarIfNeeded;
				switch (this.mKDSCtrl.VerticalScrollBarPolicy)
				{
				case ScrollBarPolicy.Never:
					result = KDSEnums.KDScrollBarPolicy.NeverShowScrollBar;
					break;
				case ScrollBarPolicy.Always:
					result = KDSEnums.KDScrollBarPolicy.AlwaysShowScrollBar;
					break;
				}
				return result;
			}
			set
			{
				switch (value)
				{
				case KDSEnums.KDScrollBarPolicy.ScrollBarIfNeeded:
					this.mKDSCtrl.VerticalScrollBarPolicy = ScrollBarPolicy.AsNeeded;
					return;
				case KDSEnums.KDScrollBarPolicy.NeverShowScrollBar:
					this.mKDSCtrl.VerticalScrollBarPolicy = ScrollBarPolicy.Never;
					return;
				case KDSEnums.KDScrollBarPolicy.AlwaysShowScrollBar:
					this.mKDSCtrl.VerticalScrollBarPolicy = ScrollBarPolicy.Always;
					return;
				default:
					return;
				}
			}
		}

		/// <summary>
		/// 获取或设置字典组
		/// </summary>
		public Dictionary<string, object> DctItemFormula
		{
			get
			{
				return this.dctItemFormula;
			}
			set
			{
				this.dctItemFormula = value;
			}
		}

		/// <summary>
		/// 获取项目公式所指向的源
		/// </summary>
		public KDCellRange ItemFormulaSourceRange
		{
			get
			{
				return this.itemFormulaRange;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is lock.
		/// </summary>
		/// <value><c>true</c> if this instance is lock; otherwise, <c>false</c>.</value>
		public bool IsLock
		{
			get
			{
				return this._isLock;
			}
			// Private setter: only LockSheets and UnLockSheets change the flag.
			private set
			{
				this._isLock = value;
			}
		}

		public bool DragFillDataOnly
		{
			get
			{
				return this.KDSCtrl.DragFillDataOnly;
			}
			set
			{
				this.KDSCtrl.DragFillDataOnly = value;
			}
		}

		public DragFillMode DragFillMode
		{
			get
			{
				// Converts by numeric value between the property's DragFillMode and the control's
				// FarPoint DragFillMode, so the two enums need the same numbering for a value to
				// keep its meaning.
				return (DragFillMode)this.KDSCtrl.RangeDragFillMode;
			}
			set
			{
				this.KDSCtrl.RangeDragFillMode = (FarPoint.Win.Spread.DragFillMode)value;
			}
		}

		/// <summary>
		/// 根据表页实体初始化表页属性
		/// </summary>
		public void InitWorkSheets(Context ctx, List<EKDSheet> ekdSheets)
		{
			// Matches each sheet to an entity by trimmed, upper-cased name and copies the sheet
			// ID, the sample sheet ID, the type, visibility and lock state. Sheets with no
			// matching entity keep their current values.
			foreach (KDSWorkSheet sheet in this.Sheets)
			{
				// Find returns the first matching entity, so if two entities share a name the
				// later one is ignored.
				EKDSheet ekdsheet = ekdSheets.Find((EKDSheet ekd) => ekd.FName.Trim().ToUpperInvariant() == sheet.Name.Trim().ToUpper());
				if (ekdsheet != null)
				{
					sheet.FSheetID = ekdsheet.FSheetID;
					sheet.FSampleSheetID = ekdsheet.FSampleSheetID;
					sheet.FSheetType = ekdsheet.FSheetType;
					sheet.Visible = ekdsheet.FIsVisible;
					sheet.IsLocked = ekdsheet.FIsLocked;
				}
			}
		}

		/// <summary>
		/// 初始化表页ID
		/// </summary>
		public void InitWorkSheets(KDSWorkSheets workSheets)
		{
			foreach (KDSWorkSheet kdworkSheet in this.Sheets)
			{
				// Every source sheet whose name matches, ignoring case, is copied in turn, so when
				// several match, the last one in workSheets decides the values.
				foreach (KDSWorkSheet sourceSheet in workSheets)
				{
					if (sourceSheet.FName.ToUpperInvariant() == kdworkSheet.FName.ToUpperInvariant())
					{
						kdworkSheet.FSheetID = sourceSheet.FSheetID;
						kdworkSheet.FSampleSheetID = sourceSheet.FSampleSheetID;
						kdworkSheet.FSheetType = sourceSheet.FSheetType;
						kdworkSheet.Visible = sourceSheet.Visible;
						kdworkSheet.IsLocked = sourceSheet.IsLocked;
					}
				}
			}
		}

		/// <summary>
		/// 初始化表页，保存ID时调用
		/// </summary>
		public void InitWorkSheetsPrintSetting(EKDReport sampleReport)
		{
			// For each sheet whose name exactly equals a sample report sheet's name, the sample
			// sheet's stored print setting is loaded through the service and saved under this
			// sheet's ID. Empty settings are skipped. Each match costs one load call and possibly
			// one save call.
			KDSRptServiceProxy rptServiceProxy = new KDSRptServiceProxy();
			foreach (KDSWorkSheet sheet in this.Sheets)
			{
				foreach (EKDSheet esheet in sampleReport.Sheets)
				{
					if (esheet.FName == sheet.FName)
					{
						string printSetting = rptServiceProxy.LoadPrintPageSetting(Convert.ToString(esheet.FSheetID), false);
						if (!string.IsNullOrEmpty(printSetting))
						{
							rptServiceProxy.SavePrintPageSetting(Convert.ToString(sheet.FSheetID), printSetting, false);
						}
					}
				}
			}
		}

		public virtual bool SaveAs(string sFileName)
		{
			// Saves the control in its native file format, passing false as the control's second
			// Save argument.
			return this.mKDSCtrl.Save(sFileName, false);
		}

		/// <summary>
		/// 保存文件为Excel文件
		/// </summary>
		public virtual bool SaveExcel(Stream fileStream)
		{
			// Protection is turned off on every sheet for the export and turned on again
			// afterwards, so every sheet ends up protected whatever its state was before. The
			// stream is closed before the result is returned.
			foreach (SheetView sheetView in this.KDSCtrl.Sheets)
			{
				sheetView.Protect = false;
			}
			bool result = this.KDSCtrl.SaveExcel(fileStream, ExcelSaveFlags.SaveCustomColumnHeaders);
			fileStream.Close();
			foreach (SheetView sheetView in this.KDSCtrl.Sheets)
			{
				sheetView.Protect = true;
			}
			return result;
		}

		/// <summary>
		/// 保存文件为Excel文件
		/// </summary>
		public virtual bool SaveExcel(FpSpread dbSpread, KDSContext ctx, string excelType, string[] sheetNames, Stream fileStream, bool isKeepFormulas = false)
		{
			// The custom function names are fetched once from the service, so that formulas using
			// them can be cleared on each exported sheet.
			HashSet<string> allKDFormulas = GetAllKDFormula(ctx);

			// A temporary control collects the selected sheets and writes them; the using block
			// disposes it after the save.
			using (FpSpread fpSpread = new FpSpread())
			{
				fpSpread.Font = new Font("宋体", 11f);
				// j counts every sheet of dbSpread, selected or not, and indexes this workbook's
				// Sheets to read DisplayZero, so both collections are expected to list the same
				// sheets in the same order.
				int j = 0;
				foreach (SheetView dbSheetView in dbSpread.Sheets)
				{
					// Print headers are set to Show unless either header is set to BestFit, in
					// which case both are left as they are.
					if (dbSheetView.PrintInfo != null && dbSheetView.PrintInfo.ShowColumnHeader != PrintHeader.BestFit && dbSheetView.PrintInfo.ShowRowHeader != PrintHeader.BestFit)
					{
						dbSheetView.PrintInfo.ShowColumnHeader = PrintHeader.Show;
						dbSheetView.PrintInfo.ShowRowHeader = PrintHeader.Show;
					}

					// Protection is cleared on every source sheet, exported or not, and this
					// method does not turn it back on.
					dbSheetView.Protect = false;
					// Only sheets whose name is in sheetNames, compared exactly, are exported.
					if (sheetNames.Any((string n) => n == dbSheetView.SheetName))
					{
						if (!isKeepFormulas)
						{
							// Unless isKeepFormulas is set, cells whose formula mentions a custom
							// function lose that formula, while other formulas are kept.
							ClearSheetViewKDFormula(dbSheetView, allKDFormulas);
						}

						// When the matching workbook sheet hides zeros, each zero cell in the used
						// area gets a format whose third section is empty. A zero then exports as
						// blank, while 1234.5 shows as 1,234.50 and -3 as -3.00.
						if (!this.Sheets[j].DisplayZero)
						{
							KDGeneralFormat gft = new KDGeneralFormat();
							gft.FormatString = "#,##0.00;-#,##0.00;\"\"";
							for (int i = 0; i < dbSheetView.NonEmptyRowCount; i++)
							{
								for (int c = 0; c < dbSheetView.NonEmptyColumnCount; c++)
								{
									object cellValue = dbSheetView.GetValue(i, c);
									decimal number;
									// Only values whose text parses as a decimal equal to zero are
									// changed, so "0.00" is reformatted and text such as "n/a" is
									// left alone.
									if (cellValue != null && decimal.TryParse(cellValue.ToString(), out number) && number == 0)
									{
										dbSheetView.Cells[i, c].CellType = gft.KDGeneralCellType;
									}
								}

							}
						}
						fpSpread.Sheets.Add(dbSheetView);
					}

					j++;
				}

				bool retVal;
				ExcelSaveFlags saveFlags = ExcelSaveFlags.NoFlagsSet;
				// "xlsx", matched ignoring case, selects the Open XML format; any other type
				// writes with no flags, which gives the control's default Excel format.
				if (StringUtils.EqualsIgnoreCase(excelType, "xlsx"))
				{
					saveFlags = ExcelSaveFlags.UseOOXMLFormat;
				}
				retVal = fpSpread.SaveExcel(fileStream, saveFlags);

				return retVal;
			}
		}

		/// <summary>
		/// Returns the custom function numbers from the service, leaving out seven common function
		/// names and adding the fixed name itemdatatype. ClearSheetViewKDFormula uses the result
		/// for substring checks.
		/// </summary>
		private static HashSet<string> GetAllKDFormula(KDSContext ctx)
		{
			KDSRptServiceProxy kdsRptServiceProxy = new KDSRptServiceProxy();
			List<CustomFuncData> customFuncs = kdsRptServiceProxy.GetCustomFuncDatas(ctx);
			List<string> funcNumbers = (from x in customFuncs
								  select x.Number).ToList<string>();
			HashSet<string> builtInNames = new HashSet<string>
			{
				"Date",
				"Now",
				"Sum",
				"Min",
				"Max",
				"Average",
				"Count"
			};
			HashSet<string> kdFormulas = new HashSet<string>();
			foreach (string funcNumber in funcNumbers)
			{
				// The checks ignore case, so a number differing from an earlier one only in case
				// is added once, and a custom function named like a common one, such as "sum", is
				// skipped.
				if (!kdFormulas.Contains(funcNumber, StringComparer.OrdinalIgnoreCase) && !builtInNames.Contains(funcNumber, StringComparer.OrdinalIgnoreCase))
				{
					kdFormulas.Add(funcNumber);
				}
			}
			kdFormulas.Add("itemdatatype");
			return kdFormulas;
		}

		/// <summary>
		/// Walks the used area and clears the formula of any cell whose formula contains one of the
		/// names as a substring, ignoring case. For example, with a function ACCT, both =ACCT(1)
		/// and =MYACCT(2) are cleared.
		/// </summary>
		private static void ClearSheetViewKDFormula(SheetView sheetView, HashSet<string> allKDFormulas)
		{
			for (int i = 0; i < sheetView.NonEmptyRowCount; i++)
			{
				for (int j = 0; j < sheetView.NonEmptyColumnCount; j++)
				{
					string cellFormula = sheetView.Cells.Get(i, j).Formula;
					if (!string.IsNullOrWhiteSpace(cellFormula) && allKDFormulas.Any((string f) => cellFormula.IndexOf(f, StringComparison.OrdinalIgnoreCase) > -1))
					{
						sheetView.SetFormula(i, j, "");
					}
				}
			}
		}

		/// <summary>
		/// 打开储存在字节数组中的报表模板
		/// </summary>
		/// <param name="byteData">The byte data.</param>
		public virtual void Open(byte[] byteData)
		{
			// The flag is cleared first so that sheet adds during the load skip
			// UpdateRecalSheetOrder. It is set again at the end, followed by one explicit order
			// update.
			this.IsOpenCompleted = false;
			using (MemoryStream memoryStream = new MemoryStream(byteData))
			{
				XmlDocument xmlDocument = XmlUtil.LoadXmlSafely(memoryStream);
				Dictionary<int, SheetView> sheetViews = new Dictionary<int, SheetView>();
				// Sheet views are built from the XML. If that throws, every StyleModels node under
				// the sheets' presentation section is emptied and the build is tried once more,
				// and a second failure propagates to the caller.
				try
				{
					sheetViews = new Xml2Sheet().GetSheetViews(xmlDocument);
				}
				catch
				{
					XmlNodeList styleModelNodes = xmlDocument.SelectNodes("Spread/Presentation/Sheets//StyleModels");
					foreach (XmlNode styleModelNode in styleModelNodes)
					{
						styleModelNode.RemoveAll();
					}
					sheetViews = new Xml2Sheet().GetSheetViews(xmlDocument);
				}
				// Cell data is removed from the XML before the control opens it, so the control
				// loads the workbook-level content without the cell data; the sheets themselves
				// come from the views built above.
				XmlNodeList cellsNodes = xmlDocument.SelectNodes("Spread/Data/Sheets//Cells");
				foreach (XmlNode cellsNode in cellsNodes)
				{
					cellsNode.RemoveAll();
				}
				using (MemoryStream xmlStream = new MemoryStream())
				{
					try
					{
						// The reduced XML is written to a new stream as UTF-8, rewound and opened
						// by the control.
						using (XmlTextWriter xmlTextWriter = new XmlTextWriter(xmlStream, System.Text.Encoding.UTF8))
						{
							xmlDocument.WriteContentTo(xmlTextWriter);
							xmlTextWriter.Flush();
							xmlStream.Position = 0L;
							this.mKDSCtrl.Open(xmlStream);
						}
					}
					finally
					{
						if (xmlStream != null)
						{
							xmlStream.Dispose();
						}
					}
					// The sheets the control just opened are dropped, and the built views are
					// added by key 0, 1, 2 and so on. A gap in the keys ends the sequence early:
					// keys 0, 1 and 3 add only sheets 0 and 1, because the loop stops at Count-1,
					// which is 2.
					this.mSheets = null;
					this.mKDSCtrl.Sheets.Clear();
					for (int i = 0; i < sheetViews.Count; i++)
					{
						if (sheetViews.ContainsKey(i))
						{
							this.mKDSCtrl.Sheets.Add(sheetViews[i]);
						}
					}
				}
			}
			// After the sheets are in place, formulas are reparsed without recalculation, rename
			// handling is bound to every sheet, and the named-style wrapper is rebuilt.
			this.mKDSCtrl.LoadFormulas(false);
			this.BindingEventForSpread();
			this.NamedStyles = new KDNamedStyles(this);
			// Only the first sheet named LastEmptySheet, compared ignoring case, is hidden.
			foreach (SheetView sheetView in this.mKDSCtrl.Sheets)
			{
				if (StringUtils.EqualsIgnoreCase(sheetView.SheetName, "LastEmptySheet"))
				{
					sheetView.Visible = false;
					break;
				}
			}
			this.IsOpenCompleted = true;
			// Runs after IsOpenCompleted is true, so the stored recalculation order is checked
			// against the loaded sheets and rebuilt if it does not match them.
			this.UpdateRecalSheetOrder(this);
		}

		/// <summary>
		/// 打开文件
		/// </summary>
		public virtual void Open(string fileName)
		{
			// Unlike the byte-array overload, this leaves IsOpenCompleted alone and does not
			// rebind rename handling or reload formulas.
			this.mKDSCtrl.Open(fileName);
			this.NamedStyles = new KDNamedStyles(this);
			this.mSheets = null;
		}

		/// <summary>
		/// 打开Excel文件
		/// </summary>
		public virtual void OpenExcel(string fileName)
		{
			// DecodeFormula makes the control import the Excel formulas as formulas. The wrappers
			// are dropped afterwards for the same reason as in Open.
			KDSCtrl.OpenExcel(fileName, ExcelOpenFlags.DecodeFormula);
			this.NamedStyles = new KDNamedStyles(this);
			this.mSheets = null;
		}

		/// <summary>
		/// 打开Excel文件流
		/// </summary>
		public virtual void OpenExcel(Stream stream)
		{
			KDSCtrl.OpenExcel(stream, ExcelOpenFlags.DecodeFormula);
			this.NamedStyles = new KDNamedStyles(this);
			// mSheets is waiting for Refreshing.
			this.mSheets = null;
		}

		/// <summary>
		/// 获取工作簿的byte数组
		/// </summary>
		public byte[] GetBlob()
		{
			// Same serialization as the private Blob getter, exposed as a method.
			MemoryStream memoryStream = new MemoryStream();
			SpreadSerializer.SaveXml(this.mKDSCtrl, memoryStream, false);
			memoryStream.Position = 0L;
			byte[] blob = new byte[memoryStream.Length];
			memoryStream.Read(blob, 0, Convert.ToInt32(memoryStream.Length));
			memoryStream.Close();
			return blob;
		}

		/// <summary>
		/// 当前工作簿的所有表页都显示0
		/// </summary>
		public void DisplayZero(bool display)
		{
			foreach (KDSWorkSheet kdworkSheet in this.Sheets)
			{
				kdworkSheet.DisplayZero = display;
			}
		}

		/// <summary>
		/// 当前工作簿的所有表页都显示行表头
		/// </summary>
		public void DisplayRowHeader(bool display)
		{
			foreach (KDSWorkSheet kdworkSheet in this.Sheets)
			{
				kdworkSheet.RowHeaderVisible = display;
			}
		}

		/// <summary>
		/// 当前工作簿的所有表页都显示列表头
		/// </summary>
		public void DisplayColumnHeader(bool display)
		{
			foreach (KDSWorkSheet kdworkSheet in this.Sheets)
			{
				kdworkSheet.ColumnHeaderVisible = display;
			}
		}

		/// <summary>
		/// 当前工作簿的所有表页都显示网格线
		/// </summary>
		public void DisplayGridLines(bool display)
		{
			foreach (KDSWorkSheet kdworkSheet in this.Sheets)
			{
				// Horizontal and vertical grid lines are switched together.
				kdworkSheet.DisplayHGridLines(display);
				kdworkSheet.DisplayVGridLines(display);
			}
		}

		/// <summary>
		/// 当前工作簿的所有表页都显示公式单元格背景颜色
		/// </summary>
		public void SetFormulaCellBackColor(Color color)
		{
			foreach (KDSWorkSheet kdworkSheet in this.Sheets)
			{
				kdworkSheet.SetFormulaCellBackColor(color);
			}
		}

		/// <summary>
		/// 设置回车是否移动活动单元格
		/// </summary>
		public void SetEnterKeyMoveActive(bool moveActive, KDSEnums.enuDirection direction)
		{
			// Enter starts editing when moveActive is false. When it is true, the direction picks
			// the next cell, and a direction not listed also falls back to StartEditing.
			SpreadActions spreadActions = SpreadActions.StartEditing;
			if (moveActive)
			{
				switch (direction)
				{
				case KDSEnums.enuDirection.enuUp:
					spreadActions = SpreadActions.MoveToPreviousRow;
					break;
				case KDSEnums.enuDirection.enuDown:
					spreadActions = SpreadActions.MoveToNextRow;
					break;
				case KDSEnums.enuDirection.enuRight:
					spreadActions = SpreadActions.MoveToNextColumn;
					break;
				case KDSEnums.enuDirection.enuLeft:
					spreadActions = SpreadActions.MoveToPreviousColumn;
					break;
				}
			}
			// The same binding goes into the focused map and the ancestor-of-focused map, so Enter
			// acts the same whether the grid itself or a child such as the cell editor has focus.
			InputMap focusedInputMap = this.mKDSCtrl.GetInputMap(InputMapMode.WhenFocused);
			focusedInputMap.Put(new Keystroke(Keys.Return, Keys.None), spreadActions);
			InputMap ancestorInputMap = this.mKDSCtrl.GetInputMap(InputMapMode.WhenAncestorOfFocused);
			ancestorInputMap.Put(new Keystroke(Keys.Return, Keys.None), spreadActions);
		}

		/// <summary>
		/// Delete键是否可以清除单元格
		/// </summary>
		public void SetDeleteKeyClearCell()
		{
			// The new InputMap is replaced at once by the control's own map. Delete and F2 get the
			// same bindings in both maps, as Enter does above.
			InputMap inputMap = new InputMap();
			inputMap = this.mKDSCtrl.GetInputMap(InputMapMode.WhenAncestorOfFocused);
			//设置动作的快捷键，修改系统默认建beginEdit(当前单元格进入编辑模式)为InputMap.None
			inputMap.Put(new Keystroke(Keys.Delete, Keys.None), SpreadActions.ClearCell);
			inputMap.Put(new Keystroke(Keys.F2, Keys.None), SpreadActions.None);
			inputMap = this.mKDSCtrl.GetInputMap(InputMapMode.WhenFocused);
			//设置动作的快捷键，修改系统默认建beginEdit(当前单元格进入编辑模式)为InputMap.None
			inputMap.Put(new Keystroke(Keys.Delete, Keys.None), SpreadActions.ClearCell);
			inputMap.Put(new Keystroke(Keys.F2, Keys.None), SpreadActions.None);
		}

		/// <summary>
		/// 载入单元格的公式
		/// </summary>
		public void LoadFormulas(bool recalculate)
		{
			// Calculation is made automatic on the workbook and the active sheet while formulas
			// load. Afterwards the active sheet's AutoCalculation is set to false and the earlier
			// workbook mode is restored, so the active sheet ends with AutoCalculation off
			// whatever it had before.
			KDSEnums.CalculationMode tmpMode = this.CalculationMode;
			this.CalculationMode = KDSEnums.CalculationMode.Automatic;
			this.mKDSCtrl.ActiveSheet.AutoCalculation = true;
			this.mKDSCtrl.LoadFormulas(recalculate);
			this.mKDSCtrl.ActiveSheet.AutoCalculation = false;
			this.CalculationMode = tmpMode;
		}

		/// <summary>
		/// Recalculates the active sheet.
		/// </summary>
		public virtual void Recalculate()
		{
			// Both recalculation methods act on the control's active sheet only, not on the whole
			// workbook.
			this.mKDSCtrl.ActiveSheet.Recalculate();
		}

		/// <summary>
		/// Recalculates all.
		/// </summary>
		public virtual void RecalculateAll()
		{
			this.mKDSCtrl.ActiveSheet.RecalculateAll();
		}

		/// <summary>
		/// Accepts every rename here. A derived class can return false to make
		/// shView_PropertyChanged undo the rename back to oldSheetName.
		/// </summary>
		public virtual bool ReNameSheetByKds(string sOldSheetName, string sNewSheetName)
		{
			return true;
		}

		/// <summary>
		/// Bindings the event for spread.
		/// </summary>
		public virtual void BindingEventForSpread()
		{
			// Subscribes with +=, so calling this again for the same sheet adds a second
			// subscription to it.
			for (int i = 0; i < this.KDSCtrl.Sheets.Count; i++)
			{
				this.KDSCtrl.Sheets[i].PropertyChanged += this.shView_PropertyChanged;
			}
		}

		/// <summary>
		/// Gets the new name of the summary.
		/// </summary>
		/// <returns>The new name of the summary.</returns>
		private string getNewSummaryName()
		{
			// Builds a localized prefix followed by the counter and increments the counter, so the
			// first call gives the prefix with 1 and the next call the prefix with 2.
			string sreturn = ResManager.LoadKDString("汇总表", "002414030020968", SubSystemType.BOS, new object[0]) + this.summaryIndex.ToString();
			this.summaryIndex++;
			foreach (KDSWorkSheet kdworkSheet in this.Sheets)
			{
				if (kdworkSheet.Name.Equals(sreturn))
				{
					break;
				}
			}
			return sreturn;
		}

		/// <summary>
		/// Converts from a unit counted 254 per inch to points, of which there are 72 per inch; 254
		/// becomes 72.
		/// </summary>
		private double LomToPt(double aLom)
		{
			return aLom / 254.0 * 72.0;
		}

		/// <summary>
		/// The inverse conversion, truncated toward zero: 10 points gives 35.27, which is returned
		/// as 35.
		/// </summary>
		private long PtToLom(double aPt)
		{
			return (long)(aPt / 72.0 * 254.0);
		}

		/// <summary>
		/// A twip is one twentieth of a point, so 1440 twips become 72 points and then 254.
		/// </summary>
		private long TwipsToLom(double aTwips)
		{
			return this.PtToLom(aTwips / 20.0);
		}

		/// <summary>
		/// Both protection methods ignore their arguments and return false.
		/// </summary>
		public bool Protect(string Password, bool isProtectStructure, bool isProtectWindows)
		{
			return false;
		}

		public bool UnProtect(string password)
		{
			return false;
		}

		/// <summary>
		/// 公式输入框
		/// </summary>
		public void AttachFormulaTo(FormulaTextBox txtFormula)
		{
			txtFormula.Attach(this.mKDSCtrl);
		}

		public string Search(int startSheetIndex, int endSheetIndex, string searchString, bool caseSensitive, bool exactMatch, bool alternateSearch, bool useWildcards, bool includeCellText, bool includeNotes, bool includeTags, bool includeFormula, int startRowIndex, int startColumnIndex, bool isReplace, ref int foundSheetIndex, ref int foundRowIndex, ref int foundColumnIndex)
		{
			// Sheet bounds of -1 mean the first or last sheet. Bounds past the last sheet return
			// an empty string, and reversed bounds are swapped. Each sheet is searched from the
			// same start row and column, and the first non-blank result is returned.
			string result = "";
			if (this.Sheets.Count != 0)
			{
				if (startSheetIndex == -1)
				{
					startSheetIndex = 0;
				}
				if (endSheetIndex == -1)
				{
					endSheetIndex = this.Sheets.Count - 1;
				}
				if (startSheetIndex >= -1)
				{
					if (endSheetIndex < -1)
					{
						return result;
					}
					if (startSheetIndex >= this.Sheets.Count)
					{
						return result;
					}
					if (endSheetIndex >= this.Sheets.Count)
					{
						return result;
					}
					if (startSheetIndex > endSheetIndex)
					{
						int swap = endSheetIndex;
						endSheetIndex = startSheetIndex;
						startSheetIndex = swap;
					}
					for (int i = startSheetIndex; i <= endSheetIndex; i++)
					{
						result = this.Search(i, searchString, caseSensitive, exactMatch, alternateSearch, useWildcards, includeCellText, includeNotes, includeTags, includeFormula, startRowIndex, startColumnIndex, -1, -1, isReplace, ref foundRowIndex, ref foundColumnIndex);
						// foundSheetIndex is set for every searched sheet, so when nothing is
						// found it holds the last sheet searched.
						foundSheetIndex = i;
						if (!string.IsNullOrWhiteSpace(result))
						{
							return result;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Searches one sheet and returns the matched field's text, or "" when nothing matches;
		/// foundRowIndex and foundColumnIndex stay -1 unless a match is found. With alternateSearch
		/// false the scan runs row by row (outer loop over rows, inner over columns); with true it
		/// runs column by column. An endRowIndex or endColumnIndex above 0 makes a bounded search,
		/// as ReplaceAllInSheet uses; -1 means to the end of the sheet.
		/// </summary>
		public string Search(int sheetIndex, string searchString, bool caseSensitive, bool exactMatch, bool alternateSearch, bool useWildcards, bool includeCellText, bool includeNotes, bool includeTags, bool includeFormula, int startRowIndex, int startColumnIndex, int endRowIndex, int endColumnIndex, bool isReplace, ref int foundRowIndex, ref int foundColumnIndex)
		{
			string cellText = "";
			string noteText = "";
			string tagText = "";
			string formulaText = "";
			bool isBounded = false;
			// Either end above 0 makes the search bounded. Later lines then restart at the given
			// start column or row instead of 0, which lets ReplaceAllInSheet keep each call inside
			// one row or column.
			if (endRowIndex > 0 || endColumnIndex > 0)
			{
				isBounded = true;
			}
			KDSEnums.KDSearchFoundFlags foundFlags = KDSEnums.KDSearchFoundFlags.None;
			foundRowIndex = -1;
			foundColumnIndex = -1;
			if (sheetIndex >= 0 && sheetIndex <= this.mKDSCtrl.Sheets.Count - 1)
			{
				// A blank search string returns the empty result without scanning, with the found
				// indices left at -1.
				if (string.IsNullOrWhiteSpace(searchString))
				{
					return this.GetSearchErrorResult(foundFlags, sheetIndex, foundRowIndex, foundColumnIndex);
				}
				// Case-insensitive matching upper-cases both the search string and each cell field
				// with the invariant culture before comparing.
				if (!caseSensitive)
				{
					searchString = searchString.ToUpperInvariant();
				}
				// In replace mode the start moves back one line on the outer axis, the column for
				// column order and the row for row order, so the scan begins one line earlier; a
				// start of 0 becomes -1 and is then treated as 0.
				if (isReplace)
				{
					if (alternateSearch)
					{
						startColumnIndex--;
					}
					else
					{
						startRowIndex--;
					}
				}
				if (startRowIndex == -1)
				{
					startRowIndex = 0;
				}
				if (startColumnIndex == -1)
				{
					startColumnIndex = 0;
				}
				// An open end uses the last used row when only text and formulas are searched, and
				// the sheet's full row count when notes or tags are included.
				if (endRowIndex == -1 || endRowIndex >= this.mKDSCtrl.Sheets[sheetIndex].RowCount)
				{
					if (!includeNotes && !includeTags)
					{
						endRowIndex = this.mKDSCtrl.Sheets[sheetIndex].NonEmptyRowCount - 1;
					}
					else
					{
						endRowIndex = this.mKDSCtrl.Sheets[sheetIndex].RowCount - 1;
					}
				}
				if (endColumnIndex == -1 || endColumnIndex >= this.mKDSCtrl.Sheets[sheetIndex].ColumnCount)
				{
					if (!includeNotes && !includeTags)
					{
						endColumnIndex = this.mKDSCtrl.Sheets[sheetIndex].NonEmptyColumnCount - 1;
					}
					else
					{
						endColumnIndex = this.mKDSCtrl.Sheets[sheetIndex].ColumnCount - 1;
					}
				}
				// Returns early only when the start is past the end on both axes.
				if (startRowIndex > endRowIndex && startColumnIndex > endColumnIndex)
				{
					return this.GetSearchErrorResult(foundFlags, sheetIndex, foundRowIndex, foundColumnIndex);
				}
				int innerStart;
				int innerEnd;
				int outerStart;
				int outerEnd;
				// With alternateSearch, columns form the outer loop, so the scan goes down each
				// column before moving right; otherwise it goes across each row.
				if (alternateSearch)
				{
					outerStart = startColumnIndex;
					outerEnd = endColumnIndex;
					innerStart = startRowIndex;
					innerEnd = endRowIndex;
				}
				else
				{
					outerStart = startRowIndex;
					outerEnd = endRowIndex;
					innerStart = startColumnIndex;
					innerEnd = endColumnIndex;
				}
				// When the inner range of the first line is empty, for example a start column of 8
				// when the last used column is 5, the first line is skipped and the next one
				// starts at the bounded start or at 0.
				if (innerEnd < innerStart)
				{
					if (isBounded)
					{
						if (alternateSearch)
						{
							innerStart = startRowIndex;
						}
						else
						{
							innerStart = startColumnIndex;
						}
					}
					else
					{
						innerStart = 0;
					}
					outerStart++;
				}
				for (int i = outerStart; i <= outerEnd; i++)
				{
					for (int j = innerStart; j <= innerEnd; j++)
					{
						// The four fields are checked one after another, each adding its own flag,
						// so one cell can set several flags; GetSearchErrorResult then picks one
						// of them.
						bool found = false;
						if (alternateSearch)
						{
							cellText = this.mKDSCtrl.Sheets[sheetIndex].Cells[j, i].Text;
							noteText = this.mKDSCtrl.Sheets[sheetIndex].Cells[j, i].Note;
							formulaText = this.mKDSCtrl.Sheets[sheetIndex].Cells[j, i].Formula;
							tagText = ((this.mKDSCtrl.Sheets[sheetIndex].Cells[j, i].Tag != null) ? this.mKDSCtrl.Sheets[sheetIndex].Cells[j, i].Tag.ToString() : null);
						}
						else
						{
							cellText = this.mKDSCtrl.Sheets[sheetIndex].Cells[i, j].Text;
							noteText = this.mKDSCtrl.Sheets[sheetIndex].Cells[i, j].Note;
							formulaText = this.mKDSCtrl.Sheets[sheetIndex].Cells[i, j].Formula;
							tagText = ((this.mKDSCtrl.Sheets[sheetIndex].Cells[i, j].Tag != null) ? this.mKDSCtrl.Sheets[sheetIndex].Cells[i, j].Tag.ToString() : null);
						}
						if (includeCellText && !string.IsNullOrWhiteSpace(cellText))
						{
							if (!caseSensitive)
							{
								cellText = cellText.ToUpperInvariant();
							}
							if (!useWildcards)
							{
								// Without wildcards, an exact match needs string.Compare to return
								// 0, and otherwise the search string must occur somewhere in the
								// text; both comparisons use the current culture.
								if ((exactMatch && string.Compare(cellText, searchString) == 0) || (!exactMatch && cellText.IndexOf(searchString) != -1))
								{
									found = true;
									foundFlags |= KDSEnums.KDSearchFoundFlags.Value;
								}
							}
							else
							{
								// With wildcards, the control's StringSearch tests the pattern
								// against the text, starting at position 0 and honoring
								// exactMatch.
								StringSearch stringSearch = new StringSearch();
								stringSearch.MatchExact = exactMatch;
								stringSearch.SearchPattern = searchString;
								if (stringSearch.Find(cellText, 0))
								{
									found = true;
									foundFlags |= KDSEnums.KDSearchFoundFlags.Value;
								}
							}
						}
						if (includeNotes && !string.IsNullOrWhiteSpace(noteText))
						{
							if (!caseSensitive)
							{
								noteText = noteText.ToUpperInvariant();
							}
							if (!useWildcards)
							{
								if ((exactMatch && string.Compare(noteText, searchString) == 0) || (!exactMatch && noteText.IndexOf(searchString) != -1))
								{
									found = true;
									foundFlags |= KDSEnums.KDSearchFoundFlags.Cell_Note;
								}
							}
							else
							{
								StringSearch stringSearch = new StringSearch();
								stringSearch.MatchExact = exactMatch;
								stringSearch.SearchPattern = searchString;
								if (stringSearch.Find(noteText, 0))
								{
									found = true;
									foundFlags |= KDSEnums.KDSearchFoundFlags.Cell_Note;
								}
							}
						}
						if (includeFormula && !string.IsNullOrWhiteSpace(formulaText))
						{
							if (!caseSensitive)
							{
								formulaText = formulaText.ToUpperInvariant();
							}
							if (!useWildcards)
							{
								if ((exactMatch && string.Compare(formulaText, searchString) == 0) || (!exactMatch && formulaText.IndexOf(searchString) != -1))
								{
									found = true;
									foundFlags |= KDSEnums.KDSearchFoundFlags.Cell_Formula;
								}
							}
							else
							{
								StringSearch stringSearch = new StringSearch();
								stringSearch.MatchExact = exactMatch;
								stringSearch.SearchPattern = searchString;
								if (stringSearch.Find(formulaText, 0))
								{
									found = true;
									foundFlags |= KDSEnums.KDSearchFoundFlags.Cell_Formula;
								}
							}
						}
						if (includeTags && !string.IsNullOrWhiteSpace(tagText))
						{
							if (!caseSensitive)
							{
								tagText = tagText.ToUpperInvariant();
							}
							if (!useWildcards)
							{
								if ((exactMatch && string.Compare(tagText, searchString) == 0) || (!exactMatch && tagText.IndexOf(searchString) != -1))
								{
									found = true;
									foundFlags |= KDSEnums.KDSearchFoundFlags.Cell_Tag;
								}
							}
							else
							{
								StringSearch stringSearch = new StringSearch();
								stringSearch.MatchExact = exactMatch;
								stringSearch.SearchPattern = searchString;
								if (stringSearch.Find(tagText, 0))
								{
									found = true;
									foundFlags |= KDSEnums.KDSearchFoundFlags.Cell_Tag;
								}
							}
						}
						// On a hit the loop indices are put back in (row, column) order, swapping
						// them when columns were the outer loop.
						if (found)
						{
							if (alternateSearch)
							{
								foundRowIndex = j;
								foundColumnIndex = i;
								return this.GetSearchErrorResult(foundFlags, sheetIndex, foundRowIndex, foundColumnIndex);
							}
							foundRowIndex = i;
							foundColumnIndex = j;
							return this.GetSearchErrorResult(foundFlags, sheetIndex, foundRowIndex, foundColumnIndex);
						}
						else
						{
							// Once an unbounded inner line is finished, later lines start from 0,
							// so only the first line starts at the given column or row.
							if (!isBounded && j == innerEnd)
							{
								innerStart = 0;
							}
						}
					}
				}
			}
			return this.GetSearchErrorResult(foundFlags, sheetIndex, foundRowIndex, foundColumnIndex);
		}

		/// <summary>
		/// Maps the found-flags to the text of the matched field: display text for Value, the
		/// formula, the note, or the tag's string. Where several fields matched, the lowest flag
		/// counts. None returns "".
		/// </summary>
		private string GetSearchErrorResult(KDSEnums.KDSearchFoundFlags error, int sheetIndex, int foundRowIndex, int foundColumnIndex)
		{
			string result = "";
			// Two's-complement masking keeps only the lowest set bit; a flags value of binary 0110
			// gives binary 0010.
			KDSEnums.KDSearchFoundFlags lowestFlag = error & (KDSEnums.KDSearchFoundFlags)(-(int)error);
			switch (lowestFlag)
			{
			case KDSEnums.KDSearchFoundFlags.Value:
				result = this.mKDSCtrl.Sheets[sheetIndex].Cells[foundRowIndex, foundColumnIndex].Text;
				break;
			default:
				if (lowestFlag != KDSEnums.KDSearchFoundFlags.Cell_Formula)
				{
					if (lowestFlag == KDSEnums.KDSearchFoundFlags.Cell_Note)
					{
						result = this.mKDSCtrl.Sheets[sheetIndex].Cells[foundRowIndex, foundColumnIndex].Note;
					}
					else if (lowestFlag == KDSEnums.KDSearchFoundFlags.Cell_Tag)
					{
						// This case is reached only when a tag matched, and the search skips cells
						// with no tag, so Tag is not null here.
						result = this.mKDSCtrl.Sheets[sheetIndex].Cells[foundRowIndex, foundColumnIndex].Tag.ToString();
					}
				}
				else
				{
					result = this.mKDSCtrl.Sheets[sheetIndex].Cells[foundRowIndex, foundColumnIndex].Formula;
				}
				break;
			}
			return result;
		}

		public bool StopCellEditing()
		{
			return this.mKDSCtrl.StopCellEditing();
		}

		public void StartCellEditing(bool formula)
		{
			// Passing true opens the editor on the formula rather than the value; null is passed
			// as the triggering event.
			this.mKDSCtrl.StartCellEditing(null, formula);
		}

		/// <summary>
		/// 设置表页签背景色
		/// </summary>
		public void SetSheetTabBackColor(int sheetIndex, Color color)
		{
			// With the enhanced renderer, the active-tab gradient colors are changed too, so the
			// color also shows on whichever tab is active, not only at sheetIndex.
			SpreadSkin skin = this.mKDSCtrl.Skin;
			if (skin.InterfaceRenderer is EnhancedInterfaceRenderer)
			{
				EnhancedInterfaceRenderer enhancedInterfaceRenderer = (EnhancedInterfaceRenderer)skin.InterfaceRenderer;
				enhancedInterfaceRenderer.SheetTabLowerActiveColor = color;
				enhancedInterfaceRenderer.SheetTabUpperActiveColor = color;
			}
			SheetTab sheetTab = this.mKDSCtrl.TabStrip[sheetIndex];
			sheetTab.BackColor = color;
		}

		public void SetActiveSheetTabBackColor(Color color)
		{
			// Affects the whole control: its interface renderer stays null and visual styles stay
			// off after this call.
			this.mKDSCtrl.InterfaceRenderer = null;
			this.mKDSCtrl.VisualStyles = VisualStyles.Off;
			this.mKDSCtrl.TabStrip.ActiveSheetTab.BackColor = color;
		}

		public Cursor GetCursor()
		{
			return this.mKDSCtrl.GetCursor(CursorType.Normal);
		}

		public void SetCursor(Cursor cursor)
		{
			this.mKDSCtrl.SetCursor(CursorType.Normal, cursor);
		}

		public void AutoNewLine(bool autoNewLine)
		{
			// Each Selection read builds a new range, so the format is read from one range and
			// written to another over the same cells. Row heights are then set to each row's
			// preferred height so that wrapped text becomes visible.
			KDBaseFormat kdbaseFormat = this.Selection.Format;
			kdbaseFormat.WordWrap = autoNewLine;
			this.Selection.Format = kdbaseFormat;
			for (int i = this.Selection.RowIndex; i <= this.Selection.RowIndex2; i++)
			{
				this.ActiveSheet.KDSSheet.Rows[i].Height = this.ActiveSheet.KDSSheet.Rows[i].GetPreferredHeight();
			}
		}

		/// <summary>
		/// Locks the sheets.
		/// </summary>
		public void LockSheets()
		{
			// Every sheet becomes read-only. UnLockSheets sets Normal mode afterwards, not
			// whatever mode a sheet had before.
			for (int i = 0; i != this.KDSCtrl.Sheets.Count; i++)
			{
				this.KDSCtrl.Sheets[i].OperationMode = OperationMode.ReadOnly;
			}
			this.IsLock = true;
		}

		/// <summary>
		/// Unlocks the sheets.
		/// </summary>
		public void UnLockSheets()
		{
			for (int i = 0; i != this.KDSCtrl.Sheets.Count; i++)
			{
				this.KDSCtrl.Sheets[i].OperationMode = OperationMode.Normal;
			}
			this.IsLock = false;
		}

		/// <summary>
		/// Clears the report formula result.
		/// </summary>
		public void ClearReportFormulaResult()
		{
			foreach (KDSWorkSheet kdworkSheet in this.Sheets)
			{
				kdworkSheet.ClearSheetFormulaResult();
			}
		}

		/// <summary>
		/// Clears the report item formula.
		/// </summary>
		public void ClearReportItemFormula()
		{
			foreach (KDSWorkSheet kdworkSheet in this.Sheets)
			{
				kdworkSheet.ClearSheetItemFormula();
			}
		}

		/// <summary>
		/// Focuses this instance.
		/// </summary>
		public void Focus()
		{
			// Declared without override and with a void return, so it hides Control.Focus; a call
			// through a Control reference still runs the base method instead of focusing the inner
			// control.
			this.mKDSCtrl.Focus();
		}

		/// <summary>
		/// Invokes the specified method.
		/// </summary>
		/// <param name="method">The method.</param>
		/// <param name="args">The args.</param>
		public void Invoke(Delegate method, params object[] args)
		{
			// Also hides, rather than overrides, Control.Invoke. It runs the delegate through the
			// inner control and discards the return value.
			this.mKDSCtrl.Invoke(method, args);
		}

		/// <summary>
		/// Gets the column header rectangle.
		/// </summary>
		/// <param name="columnViewportIndex">Index of the column viewport.</param>
		/// <returns>Rectangle.</returns>
		public Rectangle GetColumnHeaderRectangle(int columnViewportIndex)
		{
			return this.mKDSCtrl.GetColumnHeaderRectangle(columnViewportIndex);
		}

		/// <summary>
		/// Gets the row header rectangle.
		/// </summary>
		/// <param name="rowViewportIndex">Index of the row viewport.</param>
		/// <returns>Rectangle.</returns>
		public Rectangle GetRowHeaderRectangle(int rowViewportIndex)
		{
			return this.mKDSCtrl.GetRowHeaderRectangle(rowViewportIndex);
		}

		/// <summary>
		/// Gets the sheet tab rectangle.
		/// </summary>
		/// <param name="sheetIndex">Index of the sheet.</param>
		/// <returns>Rectangle.</returns>
		public Rectangle GetSheetTabRectangle(int sheetIndex)
		{
			return this.mKDSCtrl.GetSheetTabRectangle(sheetIndex);
		}

		/// <summary>
		/// Gets the tab strip rectangle.
		/// </summary>
		/// <returns>Rectangle.</returns>
		public Rectangle GetTabStripRectangle()
		{
			return this.mKDSCtrl.GetTabStripRectangle();
		}

		/// <summary>
		/// Sets the border with border stype.
		/// </summary>
		/// <param name="borderStyle">The border style.</param>
		/// <param name="isSample">if set to <c>true</c> [is sample].</param>
		public void SetBorderWithBorderStype(CellRangeBorderStyle borderStyle, bool isSample)
		{
			// Six dictionaries describe the edge groups: top, horizontal inner lines, bottom,
			// left, vertical inner lines and right. Their keys are the group prefix plus Color,
			// Width, DashStyle, Visible and CompoundArray, and every edge starts black, solid,
			// width 0 and hidden.
			Dictionary<string, object> dicHTop = new Dictionary<string, object>();
			Dictionary<string, object> dicHMid = new Dictionary<string, object>();
			Dictionary<string, object> dicHBottom = new Dictionary<string, object>();
			Dictionary<string, object> dicVLeft = new Dictionary<string, object>();
			Dictionary<string, object> dicVMid = new Dictionary<string, object>();
			Dictionary<string, object> dicVRight = new Dictionary<string, object>();
			dicHMid.Add("HMidColor", Color.Black);
			dicHBottom.Add("HBottomColor", Color.Black);
			dicVLeft.Add("VLeftColor", Color.Black);
			dicVMid.Add("VMidColor", Color.Black);
			dicVRight.Add("VRightColor", Color.Black);
			dicHTop.Add("HTopColor", Color.Black);
			dicHTop.Add("HTopWidth", 0);
			dicHTop.Add("HTopDashStyle", System.Drawing.Drawing2D.DashStyle.Solid);
			dicHTop.Add("HTopVisible", false);
			dicHTop.Add("HTopCompoundArray", null);
			dicHMid.Add("HMidWidth", 0);
			dicHMid.Add("HMidDashStyle", System.Drawing.Drawing2D.DashStyle.Solid);
			dicHMid.Add("HMidVisible", false);
			dicHMid.Add("HMidCompoundArray", null);
			dicHBottom.Add("HBottomWidth", 0);
			dicHBottom.Add("HBottomDashStyle", System.Drawing.Drawing2D.DashStyle.Solid);
			dicHBottom.Add("HBottomVisible", false);
			dicHBottom.Add("HBottomCompoundArray", null);
			dicVLeft.Add("VLeftWidth", 0);
			dicVLeft.Add("VLeftDashStyle", System.Drawing.Drawing2D.DashStyle.Solid);
			dicVLeft.Add("VLeftVisible", false);
			dicVLeft.Add("VLeftCompoundArray", null);
			dicVMid.Add("VMidWidth", 0);
			dicVMid.Add("VMidDashStyle", System.Drawing.Drawing2D.DashStyle.Solid);
			dicVMid.Add("VMidVisible", false);
			dicVMid.Add("VMidCompoundArray", null);
			dicVRight.Add("VRightWidth", 0);
			dicVRight.Add("VRightDashStyle", System.Drawing.Drawing2D.DashStyle.Solid);
			dicVRight.Add("VRightVisible", false);
			dicVRight.Add("VRightCompoundArray", null);
			// Edges that are already uniform across the selection are set to width 1 and visible,
			// so the chosen style adds to existing borders; NoBorder then clears them all again.
			if (this.Selection.IsSameTopOrBottomBorder("HTop"))
			{
				dicHTop["HTopWidth"] = 1;
				dicHTop["HTopVisible"] = true;
			}
			if (this.Selection.IsSameTopOrBottomBorder("HBottom"))
			{
				dicHBottom["HBottomWidth"] = 1;
				dicHBottom["HBottomVisible"] = true;
			}
			if (this.Selection.IsSameLeftOrRigthBorder("VLeft"))
			{
				dicVLeft["VLeftWidth"] = 1;
				dicVLeft["VLeftVisible"] = true;
			}
			if (this.Selection.IsSameLeftOrRigthBorder("VRight"))
			{
				dicVRight["VRightWidth"] = 1;
				dicVRight["VRightVisible"] = true;
			}
			if (this.Selection.IsSameMidBorder("HMid"))
			{
				dicHMid["HMidWidth"] = 1;
				dicHMid["HMidVisible"] = true;
			}
			if (this.Selection.IsSameMidBorder("VMid"))
			{
				dicVMid["VMidWidth"] = 1;
				dicVMid["VMidVisible"] = true;
			}
			// Widths are 1 for thin lines, 2 for the thick box and 3 for thick and double bottom
			// lines. The double styles use the compound array 0, 0.33, 0.66, 1, which draws two
			// bands of a third of the width each with a third left as a gap.
			switch (borderStyle)
			{
			case CellRangeBorderStyle.NoBorder:
				dicHTop["HTopWidth"] = 0;
				dicHTop["HTopVisible"] = false;
				dicHMid["HMidWidth"] = 0;
				dicHMid["HMidVisible"] = false;
				dicHBottom["HBottomWidth"] = 0;
				dicHBottom["HBottomVisible"] = false;
				dicVLeft["VLeftWidth"] = 0;
				dicVLeft["VLeftVisible"] = false;
				dicVMid["VMidWidth"] = 0;
				dicVMid["VMidVisible"] = false;
				dicVRight["VRightWidth"] = 0;
				dicVRight["VRightVisible"] = false;
				break;
			case CellRangeBorderStyle.TopBorer:
				dicHTop["HTopWidth"] = 1;
				dicHTop["HTopVisible"] = true;
				break;
			case CellRangeBorderStyle.BottomBorder:
				dicHBottom["HBottomWidth"] = 1;
				dicHBottom["HBottomVisible"] = true;
				break;
			case CellRangeBorderStyle.LeftBorder:
				dicVLeft["VLeftWidth"] = 1;
				dicVLeft["VLeftVisible"] = true;
				break;
			case CellRangeBorderStyle.RightBorder:
				dicVRight["VRightWidth"] = 1;
				dicVRight["VRightVisible"] = true;
				break;
			case CellRangeBorderStyle.AllBorder:
				dicHTop["HTopWidth"] = 1;
				dicHTop["HTopVisible"] = true;
				dicHMid["HMidWidth"] = 1;
				dicHMid["HMidVisible"] = true;
				dicHBottom["HBottomWidth"] = 1;
				dicHBottom["HBottomVisible"] = true;
				dicVLeft["VLeftWidth"] = 1;
				dicVLeft["VLeftVisible"] = true;
				dicVMid["VMidWidth"] = 1;
				dicVMid["VMidVisible"] = true;
				dicVRight["VRightWidth"] = 1;
				dicVRight["VRightVisible"] = true;
				break;
			case CellRangeBorderStyle.OutsideBorder:
				dicHTop["HTopWidth"] = 1;
				dicHTop["HTopVisible"] = true;
				dicHBottom["HBottomWidth"] = 1;
				dicHBottom["HBottomVisible"] = true;
				dicVLeft["VLeftWidth"] = 1;
				dicVLeft["VLeftVisible"] = true;
				dicVRight["VRightWidth"] = 1;
				dicVRight["VRightVisible"] = true;
				break;
			case CellRangeBorderStyle.ThickBoxBorder:
				dicHTop["HTopWidth"] = 2;
				dicHTop["HTopVisible"] = true;
				dicHBottom["HBottomWidth"] = 2;
				dicHBottom["HBottomVisible"] = true;
				dicVLeft["VLeftWidth"] = 2;
				dicVLeft["VLeftVisible"] = true;
				dicVRight["VRightWidth"] = 2;
				dicVRight["VRightVisible"] = true;
				break;
			case CellRangeBorderStyle.BottomDoubleBorder:
				dicHBottom["HBottomWidth"] = 3;
				dicHBottom["HBottomVisible"] = true;
				dicHBottom["HBottomCompoundArray"] = new float[]
				{
					0f,
					0.33f,
					0.66f,
					1f
				};
				break;
			case CellRangeBorderStyle.ThickBottomBorder:
				dicHBottom["HBottomWidth"] = 3;
				dicHBottom["HBottomVisible"] = true;
				break;
			case CellRangeBorderStyle.TopAndBottomBorder:
				dicHTop["HTopWidth"] = 1;
				dicHTop["HTopVisible"] = true;
				dicHBottom["HBottomWidth"] = 1;
				dicHBottom["HBottomVisible"] = true;
				break;
			case CellRangeBorderStyle.TopAndThickBottomBorder:
				dicHTop["HTopWidth"] = 1;
				dicHTop["HTopVisible"] = true;
				dicHBottom["HBottomWidth"] = 3;
				dicHBottom["HBottomVisible"] = true;
				break;
			case CellRangeBorderStyle.TopAndDoubleBottomBorder:
				dicHTop["HTopWidth"] = 1;
				dicHTop["HTopVisible"] = true;
				dicHBottom["HBottomWidth"] = 3;
				dicHBottom["HBottomVisible"] = true;
				dicHBottom["HBottomCompoundArray"] = new float[]
				{
					0f,
					0.33f,
					0.66f,
					1f
				};
				break;
			}
			// isSample is passed through to the range's SetBorder together with all six edge
			// groups.
			this.Selection.SetBorder(dicHTop, dicHMid, dicHBottom, dicVLeft, dicVMid, dicVRight, isSample);
		}

		/// <summary>
		/// 根据表页的公式参数和锁定状态设置表页签背景色
		/// </summary>
		public void SetSheetTabBackColor(int sheetIndex)
		{
			// Blue means the sheet has formula parameters and is locked, red means parameters
			// only, gray means locked only, and an empty color restores the default look.
			KDSWorkSheet kdworkSheet = this.Sheets[sheetIndex];
			if (kdworkSheet.SheetFormulaDefaultParams != null && kdworkSheet.IsLocked)
			{
				this.mKDSCtrl.TabStrip[sheetIndex].BackColor = Color.Blue;
				return;
			}
			if (kdworkSheet.SheetFormulaDefaultParams != null)
			{
				this.mKDSCtrl.TabStrip[sheetIndex].BackColor = Color.Red;
				return;
			}
			if (kdworkSheet.IsLocked)
			{
				this.mKDSCtrl.TabStrip[sheetIndex].BackColor = Color.Gray;
				return;
			}
			this.mKDSCtrl.TabStrip[sheetIndex].BackColor = Color.Empty;
		}

		/// <summary>
		/// Refreshes the sheet tab back color.
		/// </summary>
		public void RefreshSheetTabBackColor()
		{
			// Applies the same color rule to every sheet, finding the tab through the sheet's
			// SheetIndex.
			foreach (KDSWorkSheet kdworkSheet in this.Sheets)
			{
				if (kdworkSheet.SheetFormulaDefaultParams != null && kdworkSheet.IsLocked)
				{
					this.mKDSCtrl.TabStrip[kdworkSheet.SheetIndex].BackColor = Color.Blue;
				}
				else if (kdworkSheet.SheetFormulaDefaultParams != null)
				{
					this.mKDSCtrl.TabStrip[kdworkSheet.SheetIndex].BackColor = Color.Red;
				}
				else if (kdworkSheet.IsLocked)
				{
					this.mKDSCtrl.TabStrip[kdworkSheet.SheetIndex].BackColor = Color.Gray;
				}
				else
				{
					this.mKDSCtrl.TabStrip[kdworkSheet.SheetIndex].BackColor = Color.Empty;
				}
			}
		}

		/// <summary>
		/// Gets the formula default params.
		/// </summary>
		/// <param name="sheetID">The sheet identifier.</param>
		/// <returns></returns>
		public FormulaDefaultParams GetFormulaDefaultParams(string sheetID = "")
		{
			// A non-blank sheet ID returns that sheet's own parameters when they are set;
			// otherwise the workbook's parameters from the control's Tag are used. Guid.Parse
			// throws on an ID that is not a GUID.
			FormulaDefaultParams formulaDefaultParams = new FormulaDefaultParams();
			if (!string.IsNullOrWhiteSpace(sheetID))
			{
				formulaDefaultParams = this.Sheets[Guid.Parse(sheetID)].SheetFormulaDefaultParams;
				if (formulaDefaultParams != null)
				{
					return formulaDefaultParams;
				}
			}
			// KDSCtrlExtProperty never returns null, so this always replaces the value with the
			// Tag's parameters, which can themselves be null.
			if (this.KDSCtrlExtProperty != null)
			{
				formulaDefaultParams = this.KDSCtrlExtProperty.FormulaDefaultParams;
			}
			// Removes the first LastEmptySheet entry from the order dictionary in place. The
			// cleanup applies only to the workbook-level parameters, not to those returned for a
			// sheet ID above.
			if (formulaDefaultParams != null && formulaDefaultParams.RecalSheetOrder != null && formulaDefaultParams.RecalSheetOrder.Any((KeyValuePair<int, string> p) => StringUtils.EqualsIgnoreCase(p.Value, "LastEmptySheet")))
			{
				formulaDefaultParams.RecalSheetOrder.Remove(formulaDefaultParams.RecalSheetOrder.First((KeyValuePair<int, string> p) => StringUtils.EqualsIgnoreCase(p.Value, "LastEmptySheet")).Key);
			}
			return formulaDefaultParams;
		}

		/// <summary>
		/// 设置滚动条右键菜单文本
		/// </summary>
		private void SetScrollBarContextMenuText()
		{
			// Menu items are addressed by fixed position, so each scroll-bar menu must have at
			// least ten items; the positions not listed here keep their text.
			this.KDSCtrl.VerticalScrollBar.ContextMenu.MenuItems[0].Text = ResManager.LoadKDString("滚动至此", "002414030020969", SubSystemType.BOS, new object[0]);
			this.KDSCtrl.VerticalScrollBar.ContextMenu.MenuItems[2].Text = ResManager.LoadKDString("顶部", "002414030020970", SubSystemType.BOS, new object[0]);
			this.KDSCtrl.VerticalScrollBar.ContextMenu.MenuItems[3].Text = ResManager.LoadKDString("底部", "002414030020971", SubSystemType.BOS, new object[0]);
			this.KDSCtrl.VerticalScrollBar.ContextMenu.MenuItems[5].Text = ResManager.LoadKDString("向上翻页", "002414030020972", SubSystemType.BOS, new object[0]);
			this.KDSCtrl.VerticalScrollBar.ContextMenu.MenuItems[6].Text = ResManager.LoadKDString("向下翻页", "002414030020973", SubSystemType.BOS, new object[0]);
			this.KDSCtrl.VerticalScrollBar.ContextMenu.MenuItems[8].Text = ResManager.LoadKDString("向上滚动", "002414030020974", SubSystemType.BOS, new object[0]);
			this.KDSCtrl.VerticalScrollBar.ContextMenu.MenuItems[9].Text = ResManager.LoadKDString("向下滚动", "002414030020975", SubSystemType.BOS, new object[0]);
			this.KDSCtrl.HorizontalScrollBar.ContextMenu.MenuItems[0].Text = ResManager.LoadKDString("滚动至此", "002414030020969", SubSystemType.BOS, new object[0]);
			this.KDSCtrl.HorizontalScrollBar.ContextMenu.MenuItems[2].Text = ResManager.LoadKDString("左边缘", "002414030020976", SubSystemType.BOS, new object[0]);
			this.KDSCtrl.HorizontalScrollBar.ContextMenu.MenuItems[3].Text = ResManager.LoadKDString("右边缘", "002414030020977", SubSystemType.BOS, new object[0]);
			this.KDSCtrl.HorizontalScrollBar.ContextMenu.MenuItems[5].Text = ResManager.LoadKDString("向左翻页", "002414030020978", SubSystemType.BOS, new object[0]);
			this.KDSCtrl.HorizontalScrollBar.ContextMenu.MenuItems[6].Text = ResManager.LoadKDString("向右翻页", "002414030020979", SubSystemType.BOS, new object[0]);
			this.KDSCtrl.HorizontalScrollBar.ContextMenu.MenuItems[8].Text = ResManager.LoadKDString("向左滚动", "002414030020980", SubSystemType.BOS, new object[0]);
			this.KDSCtrl.HorizontalScrollBar.ContextMenu.MenuItems[9].Text = ResManager.LoadKDString("向右滚动", "002414030020981", SubSystemType.BOS, new object[0]);
		}

		public void FillSheetByEKDReport(EKDReport ekdReoprt, List<string> lstSelectSheetName)
		{
			// Parses the report's XML blob into sheet views and keeps, in key order, those whose
			// names appear in lstSelectSheetName.
			MemoryStream stream = new MemoryStream(ekdReoprt.Blob);
			XmlDocument xmlDoc = XmlUtil.LoadXmlSafely(stream);
			Dictionary<int, SheetView> svs = new Xml2Sheet().GetSheetViews(xmlDoc);
			List<SheetView> lstSelSv = new List<SheetView>();
			// Reads svs[i] for 0 to Count-1, so the keys must run without gaps or the dictionary
			// lookup throws.
			for (int i = 0; i < svs.Count; i++)
			{
				SheetView sv = svs[i];
				if (lstSelectSheetName.Contains(sv.SheetName))
				{
					lstSelSv.Add(sv);
				}
			}
			int activeSheetIndex = this.ActiveSheet.FIndex;
			int count = this.Sheets.Count;
			// Removes the sheet at the active index once per selected view, but never more times
			// than there are sheets from the active one on. With 5 sheets, active index 3 and 4
			// selected views, 2 sheets are removed, the ones at indices 3 and 4.
			for (int j = 0; j < lstSelSv.Count; j++)
			{
				if (count - activeSheetIndex > j)
				{
					this.Sheets.Remove(activeSheetIndex);
				}
			}
			// Each view is renamed if its name is taken, added at the end, then moved to the
			// insertion point, which advances by one each time so the views keep their order.
			foreach (SheetView csv in lstSelSv)
			{
				if (this.Sheets[csv.SheetName] != null)
				{
					csv.SheetName = this.GetSheetViewName(csv.SheetName);
				}
				int curSheetIndex = this.mKDSCtrl.Sheets.Add(csv);
				this.mKDSCtrl.Sheets.Move(curSheetIndex, activeSheetIndex);
				activeSheetIndex++;
			}
			this.BindingEventForSpread();
			this.NamedStyles = new KDNamedStyles(this);
		}

		/// <summary>
		/// Makes a name not yet in use by appending " (n)". A trailing "(n)" in the input is
		/// removed and n becomes the first number tried; otherwise counting starts at 2. For
		/// example, "Report (3)" tries "Report (3)" and then "Report (4)".
		/// </summary>
		private string GetSheetViewName(string sheetViewName)
		{
			string result = "";
			int startNumber = 2;
			int openIndex = sheetViewName.LastIndexOf("(");
			int closeIndex = sheetViewName.LastIndexOf(")");
			// openIndex must be above 0, so a name that starts with "(" is not treated as carrying
			// a number.
			if (openIndex > 0 && closeIndex > 0)
			{
				string numberText = sheetViewName.Substring(openIndex + 1, closeIndex - openIndex - 1);
				// If the text in brackets is not a number, TryParse sets startNumber to 0 and
				// counting starts at 0.
				int.TryParse(numberText, out startNumber);
				sheetViewName = sheetViewName.Remove(openIndex, closeIndex - openIndex + 1).Trim();
			}
			else
			{
				startNumber = 2;
			}
			// A start of 30000 or more returns the empty string without trying any name.
			if (startNumber < 30000)
			{
				for (int i = startNumber; i != 30001; i++)
				{
					result = sheetViewName + " (" + i + ")";
					// Names longer than 20 characters have the base cut to keep the suffix: an
					// 18-character base with " (2)" is 22 long, the suffix "(2)" is 3 long, and
					// the base is cut to 16 characters, giving exactly 20.
					if (result.Length > 20)
					{
						openIndex = result.LastIndexOf("(");
						closeIndex = result.LastIndexOf(")");
						int suffixLength = closeIndex - openIndex + 1;
						int baseLength = 20 - suffixLength - 1;
						string suffix = result.Substring(openIndex, suffixLength);
						result = result.Substring(0, baseLength) + " " + suffix;
						if (this.Sheets[result] == null)
						{
							return result;
						}
					}
					else if (this.Sheets[result] == null)
					{
						return result;
					}
				}
			}
			else
			{
				return result;
			}
			return result;
		}

		/// <summary>
		/// 是否当前表页是否存在冻结区域
		/// </summary>
		/// <returns></returns>
		public bool HasFreezed()
		{
			// True when either frozen rows or frozen columns exist on the active sheet.
			return this.KDSCtrl.ActiveSheet.FrozenRowCount + this.KDSCtrl.ActiveSheet.FrozenColumnCount > 0;
		}

		public void UnFreeze()
		{
			this.KDSCtrl.ActiveSheet.FrozenRowCount = 0;
			this.KDSCtrl.ActiveSheet.FrozenColumnCount = 0;
		}

		/// <summary>
		/// 当前表页冻结选择区域上方和左侧。
		/// </summary>
		public void FreezeSplitWindow()
		{
			if (this.Selection != null)
			{
				// Freezes the rows above and the columns left of the selection's top-left cell: a
				// selection starting at row index 4 and column index 2 freezes 4 rows and 2
				// columns.
				this.KDSCtrl.ActiveSheet.FrozenRowCount = this.Selection.RowIndex;
				this.KDSCtrl.ActiveSheet.FrozenColumnCount = this.Selection.ColumnIndex;
				return;
			}
			this.KDSCtrl.ActiveSheet.FrozenRowCount = 1;
			this.KDSCtrl.ActiveSheet.FrozenColumnCount = 1;
		}

		public void FreezeFirstRow()
		{
			this.KDSCtrl.ActiveSheet.FrozenRowCount = 1;
			this.KDSCtrl.ActiveSheet.FrozenColumnCount = 0;
		}

		public void FreezeFirstColumn()
		{
			this.KDSCtrl.ActiveSheet.FrozenRowCount = 0;
			this.KDSCtrl.ActiveSheet.FrozenColumnCount = 1;
		}

		internal virtual void mKDSCtrl_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Saves the formula of the newly active cell before notifying subscribers, so
			// KDSActiveCellOldFormula already holds it when they run.
			this.strActiveCellOldFormula = this.mKDSCtrl.ActiveSheet.ActiveCell.Formula;
			if (this.abKDSSelectionChanged != null)
			{
				this.abKDSSelectionChanged(this, new KDSelectionChangedEventArgs(e));
			}
		}

		internal virtual void mKDSCtrl_MouseUp(object sender, MouseEventArgs e)
		{
			if (this.abKDSMouseUp != null)
			{
				this.abKDSMouseUp(this, e);
			}
		}

		internal virtual void mKDSCtrl_EditModeOff(object sender, System.EventArgs e)
		{
			if (this.abKDSEditModeOff != null)
			{
				this.abKDSEditModeOff(this, e);
			}
		}

		internal virtual void mKDSCtrl_EditModeOn(object sender, System.EventArgs e)
		{
			if (this.abKDSEditModeOn != null)
			{
				this.abKDSEditModeOn(this, e);
			}
		}

		internal virtual void mKDSCtrl_CellClick(object sender, CellClickEventArgs e)
		{
			if (this.abKDSRangeClicked != null)
			{
				this.abKDSRangeClicked(this, new KDCellClickEventArgs(e));
			}
		}

		internal virtual void mKDSCtrl_CellDoubleClick(object sender, CellClickEventArgs e)
		{
			if (this.abKDSRangeDoubleClicked != null)
			{
				this.abKDSRangeDoubleClicked(this, new KDCellClickEventArgs(e));
			}
		}

		internal virtual void mKDSCtrl_KeyDown(object sender, KeyEventArgs e)
		{
			if (this.abKDSKeyDown != null)
			{
				this.abKDSKeyDown(this, e);
			}
		}

		internal virtual void mKDSCtrl_KeyUp(object sender, KeyEventArgs e)
		{
			if (this.abKDSKeyUp != null)
			{
				this.abKDSKeyUp(this, e);
			}
		}

		private void mKDSCtrl_RowDragMoveCompleted(object sender, DragMoveCompletedEventArgs e)
		{
			if (this.abKDSRowDragMoveCompleted != null)
			{
				this.abKDSRowDragMoveCompleted(this, new KDDragMoveCompletedEventArgs(e));
			}
		}

		private void mKDSCtrl_ColumnDragMoveCompleted(object sender, DragMoveCompletedEventArgs e)
		{
			if (this.abKDSColumnDragMoveCompleted != null)
			{
				this.abKDSColumnDragMoveCompleted(this, new KDDragMoveCompletedEventArgs(e));
			}
		}

		private void mKDSCtrl_EditModeStarting(object sender, EditModeStartingEventArgs e)
		{
			if (this.abKDSEditModeStarting != null)
			{
				this.abKDSEditModeStarting(this, new KDEditModeStartingEventArgs(e));
			}
		}

		private void mKDSCtrl_DragDropBlock(object sender, DragDropBlockEventArgs e)
		{
			if (this.abKDSDragDropBlock != null)
			{
				this.abKDSDragDropBlock(this, new KDDragDropBlockEventArgs(e));
			}
		}

		private void mKDSCtrl_SelectionChanging(object sender, SelectionChangingEventArgs e)
		{
			if (this.abKDSSelectionChanging != null)
			{
				this.abKDSSelectionChanging(this, new KDSelectionChangingEventArgs(e));
			}
		}

		private void mKDSCtrl_LeaveCell(object sender, LeaveCellEventArgs e)
		{
			if (this.abKDSLeaveCell != null)
			{
				this.abKDSLeaveCell(this, new KDLeaveCellEventArgs(e));
			}
		}

		private void mKDSCtrl_EnterCell(object sender, EnterCellEventArgs e)
		{
			if (this.abKDSEnterCell != null)
			{
				this.abKDSEnterCell(this, new KDEnterCellEventArgs(e));
			}
		}

		private void mKDSCtrl_MouseHover(object sender, System.EventArgs e)
		{
			if (this.abKDSMouseHover != null)
			{
				this.abKDSMouseHover(this, e);
			}
		}

		internal virtual void mKDSCtrl_ActiveSheetChanged(object sender, System.EventArgs e)
		{
			if (this.abKDSActiveSheetChanged != null)
			{
				this.abKDSActiveSheetChanged(this, e);
			}
		}

		/// <summary>
		/// 处理应重新添加工作薄的表页事件
		/// </summary>
		private void Sheets_Changed(object sender, CollectionChangeEventArgs e)
		{
			// On Add: subscribes to the sheet's PropertyChanged for rename handling, registers a
			// wrapper under its name, raises SheetInsertedHandler with its index when the sheet is
			// found, and resyncs the recalculation order. On Remove: drops the wrapper by name and
			// does the same with SheetDeletedHandler, giving the index the sheet had before.
			SheetView sheetView = null;
			int sheetIndex = -1;
			switch (e.Action)
			{
			case CollectionChangeAction.Add:
				{
					sheetView = (e.Element as SheetView);
					// New sheets get the rename subscription here; sheets that are loaded in bulk
					// get it from BindingEventForSpread.
					sheetView.PropertyChanged += this.shView_PropertyChanged;
					// The new sheet is registered in the wrapper cache under its name, so
					// ActiveSheet can find it.
					this.Sheets.putSheet(sheetView.SheetName, new KDSWorkSheet(this, sheetView));
					if (this.abKDSSheetInsertedHandler != null)
					{
						// The inserted handler runs only when the sheet is found in the
						// collection, with its position after the add.
						sheetIndex = this.mKDSCtrl.Sheets.IndexOf(sheetView);
						if (sheetIndex > -1)
						{
							ReportCtlEventArgs ev = new ReportCtlEventArgs(this, sheetView.SheetName, sheetIndex);
							this.abKDSSheetInsertedHandler(sender, ev);
						}
					}
					this.UpdateRecalSheetOrder(this);
					break;
				}
			case CollectionChangeAction.Remove:
				sheetView = (e.Element as SheetView);
				// The wrapper is removed by the sheet's current name.
				this.Sheets.Remove(sheetView.SheetName);
				if (this.abKDSSheetDeletedHandler != null)
				{
					// Uses the index saved by Sheets_Changing, because the sheet is no longer in
					// the collection at this point.
					sheetIndex = this.removingSheetIndex;
					if (sheetIndex > -1)
					{
						ReportCtlEventArgs ev2 = new ReportCtlEventArgs(this, sheetView.SheetName, sheetIndex);
						this.abKDSSheetDeletedHandler(sender, ev2);
					}
				}
				this.UpdateRecalSheetOrder(this);
				break;
			}
			sheetView = null;
		}

		//表页删除或新增时，更新重算表页顺序字典。
		private void UpdateRecalSheetOrder(KDSWorkBook kdsWorkBook)
		{
			// Skipped during a load and before the first completed Open(byte[]), because
			// IsOpenCompleted is false then.
			if (!this.IsOpenCompleted)
			{
				return;
			}

			if (kdsWorkBook.Sheets.Count == 0)
			{
				//KDSWorkBook实例表页为空的时候不更新
				return;
			}
			// GetFormulaDefaultParams also drops any LastEmptySheet entry from the stored order
			// before it is checked here.
			FormulaDefaultParams formulaDefaultParams = this.GetFormulaDefaultParams();
			if (formulaDefaultParams == null)
			{
				return;
			}
			Dictionary<int, string> recalSheetOrder = formulaDefaultParams.RecalSheetOrder;
			if (recalSheetOrder == null)
			{
				return;
			}
			// When the order no longer matches the sheets, it is rebuilt as position + 1 mapped to
			// sheet name, so sheets A and B become {1: A, 2: B}.
			if (this.isNeedUpdateSheetOrder(recalSheetOrder, kdsWorkBook))
			{
				recalSheetOrder.Clear();
				foreach (KDSWorkSheet sheet in kdsWorkBook.Sheets)
				{
					recalSheetOrder.Add(sheet.FIndex + 1, sheet.FName);
				}
			}
			// The parameters are written back through the extended property object read from the
			// Tag.
			formulaDefaultParams.RecalSheetOrder = recalSheetOrder;
			kdsWorkBook.KDSCtrlExtProperty.FormulaDefaultParams = formulaDefaultParams;
		}

		/// <summary>
		/// Compares names ignoring case and position. It returns true when the counts differ or
		/// when an order entry has no unused matching sheet name, and LastEmptySheet is left out of
		/// the sheet side. Order {1: A, 2: B} with sheets B, A gives false; {1: A, 2: C} with
		/// sheets A, B gives true.
		/// </summary>
		private bool isNeedUpdateSheetOrder(Dictionary<int, string> dctSheetOrder, KDSWorkBook kdsWorkBook)
		{
			List<string> lstSheetName = new List<string>();
			for (int i = 0; i < kdsWorkBook.Sheets.Count; i++)
			{
				if (!StringUtils.EqualsIgnoreCase(kdsWorkBook.Sheets[i].Name, "LastEmptySheet"))
				{
					lstSheetName.Add(kdsWorkBook.Sheets[i].Name);
				}
			}

			if (dctSheetOrder.Count != lstSheetName.Count)
			{
				return true;
			}
			else
			{
				if (lstSheetName.Count > 0)
				{
					for (int j = 0; j < dctSheetOrder.Count; j++)
					{
						string sheetOrderValue = dctSheetOrder.Values.ElementAt(j);
						for (int i = lstSheetName.Count - 1; i >= 0; i--)
						{
							if (StringUtils.EqualsIgnoreCase(lstSheetName[i], sheetOrderValue))
							{
								// A matched name is removed, so each sheet name can match only one
								// order entry and duplicate names in the order are caught.
								lstSheetName.Remove(lstSheetName[i]);
								break;
							}
							else if (i == 0)
							{
								return true;
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// 点击新增表页签时设置新表页的默认行列数
		/// </summary>
		private void mKDSCtrl_SheetTabClick(object sender, SheetTabClickEventArgs e)
		{
			// Index -1 is the insert tab. The last sheet is then set to 50 rows and 50 columns,
			// the same size as the default sheet.
			if (e.SheetTabIndex == -1)
			{
				int sheetCount = this.mKDSCtrl.Sheets.Count;
				this.mKDSCtrl.Sheets[sheetCount - 1].RowCount = 50;
				this.mKDSCtrl.Sheets[sheetCount - 1].ColumnCount = 50;
			}
		}

		private void mKDSCtrl_DragFillBlock(object sender, DragFillBlockEventArgs e)
		{
			// Item formulas in the selection are taken out before the fill and put back when it
			// completes, so the fill does not spread them. DataOnly is forced to false so that
			// formatting is filled as well as data.
			this.CollectSectionItemFormula();
			e.DataOnly = false;
			if (this.abKDSDragFillBlock != null)
			{
				this.abKDSDragFillBlock(this, new KDDragFillBlockEventArgs(e));
			}
		}

		private void CollectSectionItemFormula()
		{
			for (int i = this.Selection.RowIndex; i <= this.Selection.RowIndex2; i++)
			{
				for (int j = this.Selection.ColumnIndex; j <= this.Selection.ColumnIndex2; j++)
				{
					string itemFormula = this.ActiveSheet.GetItemFormula(i, j);
					if (!string.IsNullOrWhiteSpace(itemFormula))
					{
						// Dictionary.Add throws if a position is already stored, so the store must
						// be empty when a fill starts; SetSectionItemFormula leaves it empty.
						this._sectionItemFormula.Add(new Tuple<int, int>(i, j), itemFormula);
						this.ActiveSheet.SetItemFormula(i, j, "");
					}
				}
			}
		}

		private void SetSectionItemFormula()
		{
			// Writes each saved formula back to the same row and column on the active sheet, then
			// empties the store for the next fill.
			foreach (KeyValuePair<Tuple<int, int>, string> keyValuePair in this._sectionItemFormula)
			{
				this.ActiveSheet.SetItemFormula(keyValuePair.Key.Item1, keyValuePair.Key.Item2, keyValuePair.Value);
			}
			this._sectionItemFormula.Clear();
		}

		private void mKDSCtrl_DragFillBlockCompleted(object sender, DragFillBlockCompletedEventArgs e)
		{
			this.SetSectionItemFormula();
			if (this.abKDSDragFillBlockCompleted != null)
			{
				this.abKDSDragFillBlockCompleted(this, new KDDragFillBlockCompletedEventArgs(e));
			}
		}

		/// <summary>
		/// 处理应重新添加工作薄的表页事件
		/// </summary>
		private void Sheets_Changing(object sender, CollectionChangeEventArgs e)
		{
			// Raised before the collection changes. A sheet being added gets the index at the end
			// of the collection, where the add puts it; a sheet being removed has its current
			// index, which is kept for the deleted handler.
			SheetView sheetView = null;
			int sheetIndex = -1;
			switch (e.Action)
			{
			case CollectionChangeAction.Add:
				if (this.abKDSSheetInsertingHandler != null)
				{
					sheetView = (e.Element as SheetView);
					// For an add, the index is the count before the add, so with 3 sheets the new
					// one is reported at index 3.
					sheetIndex = this.mKDSCtrl.Sheets.Count;
					if (sheetIndex > -1)
					{
						ReportCtlEventArgs ev = new ReportCtlEventArgs(this, sheetView.SheetName, sheetIndex);
						this.abKDSSheetInsertingHandler(sender, ev);
					}
				}
				break;
			case CollectionChangeAction.Remove:
				// Saved even when no one subscribes to the deleting event, because Sheets_Changed
				// reads it to report the deletion.
				this.removingSheetIndex = this.mKDSCtrl.Sheets.IndexOf(e.Element as SheetView);
				if (this.abKDSSheetDeletingHandler != null)
				{
					sheetView = (e.Element as SheetView);
					sheetIndex = this.removingSheetIndex;
					if (sheetIndex > -1)
					{
						ReportCtlEventArgs ev2 = new ReportCtlEventArgs(this, sheetView.SheetName, sheetIndex);
						this.abKDSSheetDeletingHandler(sender, ev2);
					}
				}
				break;
			}
			sheetView = null;
		}

		/// <summary>
		/// sheet改名
		/// </summary>
		private void shView_PropertyChanged(object sender, SheetViewPropertyChangeEventArgs e)
		{
			SheetView sheetView = null;
			// Only a SheetName change, compared ignoring case, is handled; other property changes
			// are ignored.
			if (e.PropertyName.ToUpperInvariant() == "SHEETNAME")
			{
				sheetView = (sender as SheetView);
				// The cache is rekeyed first, so lookups by the new name, such as ActiveSheet,
				// work during the steps below.
				this.mSheets?.RekeySheet(sheetView);
				// A rejected rename is reverted by applying a rename action back to oldSheetName;
				// an accepted rename notifies the active-sheet-property subscribers.
				if (!this.ReNameSheetByKds(this.oldSheetName, sheetView.SheetName))
				{
					SheetRenameUndoAction action = new SheetRenameUndoAction(sheetView, this.oldSheetName);
					action.PerformUndoAction(sheetView);
				}
				else if (this.abKDSKDSActiveSheetPropertyChanged != null)
				{
					this.abKDSKDSActiveSheetPropertyChanged(this, new KDSheetPropertyChangeEventArgs(e));
				}
				//添加修改表页名称时，重算表页顺序字典应更新。
				Dictionary<int, string> recalSheetOrder = this.KDSCtrlExtProperty.FormulaDefaultParams.RecalSheetOrder;
				// The first order entry equal to the old name is pointed at the new name, and the
				// loop breaks right after the write, so the enumeration is not resumed after the
				// dictionary changes.
				foreach (KeyValuePair<int, string> pair in recalSheetOrder)
				{
					if (StringUtils.EqualsIgnoreCase(pair.Value, this.oldSheetName))
					{
						this.KDSCtrlExtProperty.FormulaDefaultParams.RecalSheetOrder[pair.Key] = sheetView.SheetName;
						break;
					}
				}
				// Afterwards the whole order is checked against the current sheet names and
				// rebuilt if it does not match them.
				this.UpdateRecalSheetOrder(this);
			}
		}

		/// <summary>
		/// 双击表页签时记录原表页名
		/// </summary>
		private void mKDSCtrl_SheetTabDoubleClick(object sender, SheetTabDoubleClickEventArgs e)
		{
			// Double-clicking a tab starts in-place renaming, so the current name is saved for
			// shView_PropertyChanged to compare against.
			this.oldSheetName = this.mKDSCtrl.Sheets[e.SheetTabIndex].SheetName;
		}

		/// <summary>
		/// CellDataChanged事件绑定
		/// </summary>
		public void CellDataChanged(object sender, ChangeEventArgs e)
		{
			if (this.abKDSCellDataChanged != null)
			{
				this.abKDSCellDataChanged(this, new KDCellChangedEventArgs(e));
			}
		}

		/// <summary>
		/// 剪切时，记录当前单元格区域并固化命名样式
		/// </summary>
		private void mKDSCtrl_ClipboardChanging(object sender, System.EventArgs e)
		{
			// Captures the selection, then replaces each named-style reference in it with a copy
			// of that style's settings, so copied or cut cells carry their formatting directly.
			// Whole rows or columns, given as -1, are stretched to the sheet size.
			CellRange selection = this.mKDSCtrl.ActiveSheet.GetSelection(0);
			this.itemFormulaRange = new KDCellRange(selection);
			var styleInfos = new Dictionary<string, StyleInfo>();
			foreach (NamedStyle style in this.mKDSCtrl.NamedStyles)
			{
				// Add throws if two named styles share a name.
				styleInfos.Add(style.Name, new StyleInfo(style));
			}
			if (selection != null)
			{
				int row = selection.Row;
				if (row == -1)
				{
					row = 0;
				}
				int column = selection.Column;
				if (column == -1)
				{
					column = 0;
				}
				int rowCount = selection.RowCount;
				if (rowCount == -1)
				{
					rowCount = this.mKDSCtrl.ActiveSheet.RowCount;
				}
				int columnCount = selection.ColumnCount;
				if (columnCount == -1)
				{
					columnCount = this.mKDSCtrl.ActiveSheet.ColumnCount;
				}
				for (int r = row; r < row + rowCount; r++)
				{
					for (int col = column; col < column + columnCount; col++)
					{
						string styleName = this.mKDSCtrl.ActiveSheet.Cells[r, col].StyleName;
						StyleInfo style = null;
						// Cells whose style name is not one of the control's named styles are left
						// as they are.
						if (styleInfos.TryGetValue(styleName, out style) && style != null)
						{
							this.mKDSCtrl.ActiveSheet.SetStyleInfo(r, col, style);
						}
					}
				}
			}
		}

		/// <summary>
		/// 反关联各事件绑定
		/// </summary>
		public void EditingCellInRelation(object sender, System.EventArgs e)
		{
			if (this.abKDSEditingCellInRealtion != null)
			{
				this.abKDSEditingCellInRealtion(this, e);
			}
		}

		public void StopEditCellInRelation(object sender, System.EventArgs e)
		{
			if (this.abKDSStopEditCellInRelation != null)
			{
				// Passes the caller's sender on, unlike EditingCellInRelation, which passes this
				// workbook.
				this.abKDSStopEditCellInRelation(sender, e);
			}
		}

		/// <summary>
		/// Redoes this instance.
		/// </summary>
		public bool Redo()
		{
			// When the next redo is a sheet rename, whose ToString is "Sheet Name", its stored old
			// name goes into oldSheetName first, because the rename raises shView_PropertyChanged,
			// which compares against that field. The return value tells whether more redo steps
			// remain.
			string strUndoActionName = this.GetPendingRedoActionName();
			if (strUndoActionName == "Sheet Name")
			{
				SheetRenameUndoAction undoAction = this.GetPendingRedoAction() as SheetRenameUndoAction;
				this.oldSheetName = this.GetUndoOldSheetName(undoAction);
			}
			this.KDSCtrl.UndoManager.Redo();
			return this.KDSCtrl.UndoManager.CanRedo;
		}

		/// <summary>
		/// Undoes this instance.
		/// </summary>
		public bool Undo()
		{
			// Same preparation for undoing a sheet rename; the return value tells whether more
			// undo steps remain.
			string strUndoActionName = this.GetPendingUndoActionName();
			if (strUndoActionName == "Sheet Name")
			{
				SheetRenameUndoAction undoAction = this.GetPendingUndoAction() as SheetRenameUndoAction;
				this.oldSheetName = this.GetUndoOldSheetName(undoAction);
			}
			this.KDSCtrl.UndoManager.Undo();
			return this.KDSCtrl.UndoManager.CanUndo;
		}

		/// <summary>
		/// Gets the undo old name of the sheet.
		/// </summary>
		/// <param name="renameUndoAction">The rename undo action.</param>
		/// <returns>System.String.</returns>
		private string GetUndoOldSheetName(SheetRenameUndoAction renameUndoAction)
		{
			string result = "";
			Type type = typeof(SheetRenameUndoAction);
			//获取参数oldname的字段信息
			FieldInfo oldNameField = type.GetField("oldName", BindingFlags.Instance | BindingFlags.NonPublic);
			result = ((oldNameField == null) ? "" : oldNameField.GetValue(renameUndoAction).ToString());
			return result;
		}

		/// <summary>
		/// Gets the pending undo action.
		/// </summary>
		/// <returns>UndoAction.</returns>
		public UndoAction GetPendingUndoAction()
		{
			UndoAction uac = null;
			if (this.KDSCtrl.UndoManager.UndoList != null && this.KDSCtrl.UndoManager.UndoList.Count > 0)
			{
				// The last list entry is the action that the next Undo will reverse.
				uac = (this.KDSCtrl.UndoManager.UndoList[this.KDSCtrl.UndoManager.UndoList.Count - 1] as UndoAction);
			}
			return uac;
		}

		/// <summary>
		/// Gets the name of the pending undo action.
		/// </summary>
		/// <returns>System.String.</returns>
		public string GetPendingUndoActionName()
		{
			string result = "";
			if (this.KDSCtrl.UndoManager.UndoList != null && this.KDSCtrl.UndoManager.UndoList.Count > 0)
			{
				UndoAction uac = this.KDSCtrl.UndoManager.UndoList[this.KDSCtrl.UndoManager.UndoList.Count - 1] as UndoAction;
				result = ((uac == null) ? "" : uac.ToString());
			}
			return result;
		}

		/// <summary>
		/// Gets the pending redo action.
		/// </summary>
		/// <returns>UndoAction.</returns>
		public UndoAction GetPendingRedoAction()
		{
			UndoAction uac = null;
			if (this.KDSCtrl.UndoManager.RedoList != null && this.KDSCtrl.UndoManager.RedoList.Count > 0)
			{
				// The last redo list entry is the action that the next Redo will apply.
				uac = (this.KDSCtrl.UndoManager.RedoList[this.KDSCtrl.UndoManager.RedoList.Count - 1] as UndoAction);
			}
			return uac;
		}

		/// <summary>
		/// Gets the name of the pending redo action.
		/// </summary>
		/// <returns>System.String.</returns>
		public string GetPendingRedoActionName()
		{
			string result = "";
			if (this.KDSCtrl.UndoManager.RedoList != null && this.KDSCtrl.UndoManager.RedoList.Count > 0)
			{
				UndoAction uac = this.KDSCtrl.UndoManager.RedoList[this.KDSCtrl.UndoManager.RedoList.Count - 1] as UndoAction;
				result = ((uac == null) ? "" : uac.ToString());
			}
			return result;
		}

		/// <summary>
		/// Performs the cell range cut undo action.
		/// </summary>
		public void PerformCellRangeCutUndoAction(Dictionary<string, object> newItemFormula, bool issample)
		{
			// Every Perform method below builds an undo action and passes it to the control's
			// UndoManager, which runs it and records it so that Undo and Redo can reverse and
			// repeat it.
			CellRangeCutUndoAction action = new CellRangeCutUndoAction(this.ActiveSheet, newItemFormula, issample);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the values and formats undo action.
		/// </summary>
		/// <param name="issample">if set to <c>true</c> [is sample].</param>
		public void PerformValuesAndFormatsUndoAction(bool issample)
		{
			CellRangePasteSpecialUndoAction action = new CellRangePasteSpecialUndoAction(KDSEnums.enuPasteType.ValuesAndNumberFormats, issample);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the formulas and formats undo action.
		/// </summary>
		/// <param name="issample">if set to <c>true</c> [is sample].</param>
		public void PerofrmFormulasAndFormatsUndoAction(bool issample)
		{
			CellRangePasteSpecialUndoAction action = new CellRangePasteSpecialUndoAction(KDSEnums.enuPasteType.FormulasAndNumberFormats, issample);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the formulas value and formats undo action.
		/// </summary>
		/// <param name="issample">if set to <c>true</c> [is sample].</param>
		public void PerofrmFormulasValueAndFormatsUndoAction(bool issample)
		{
			CellRangePasteSpecialUndoAction action = new CellRangePasteSpecialUndoAction(KDSEnums.enuPasteType.FormulasValueAndNumberFormats, issample);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the paste undo action.
		/// </summary>
		/// <param name="newItemFormula">The new item formula.</param>
		/// <param name="pasteOption">The paste option.</param>
		/// <param name="issample">if set to <c>true</c> [is sample].</param>
		public void PerformPasteIncludeItemFormulaUndoAction(Dictionary<string, object> newItemFormula, KDSEnums.enuPasteType pasteOption, bool issample)
		{
			CellRangePasteSpecialUndoAction action = new CellRangePasteSpecialUndoAction(this.ActiveSheet, newItemFormula, pasteOption, issample, true);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		public void PerformPasteWidthoutItemFormulaUndoAction(Dictionary<string, object> newItemFormula, KDSEnums.enuPasteType pasteOption, bool issample)
		{
			CellRangePasteSpecialUndoAction action = new CellRangePasteSpecialUndoAction(this.ActiveSheet, newItemFormula, pasteOption, issample, false);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the zoom undo action.
		/// </summary>
		/// <param name="zoomFactor">The zoom factor.</param>
		public void PerformZoomUndoAction(float zoomFactor)
		{
			// The zoom action is built for the control's active sheet with the new zoom factor.
			ZoomUndoAction action = new ZoomUndoAction(this.KDSCtrl.ActiveSheet, zoomFactor);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the sheet rename undo action.
		/// </summary>
		/// <param name="strNewName">New name of the string.</param>
		public void PerformSheetRenameUndoAction(string strNewName)
		{
			SheetRenameUndoAction action = new SheetRenameUndoAction(this.KDSCtrl.ActiveSheet, strNewName);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the cell range insert undo action.
		/// </summary>
		/// <param name="activeRow">The active row.</param>
		/// <param name="actinveCol">The actinve col.</param>
		/// <param name="sRow">The s row.</param>
		/// <param name="sColumn">The s column.</param>
		/// <param name="dRow">The d row.</param>
		/// <param name="dColumn">The d column.</param>
		/// <param name="rowCount">The row count.</param>
		/// <param name="columnCount">The column count.</param>
		/// <param name="moveType">Type of the move.</param>
		public void PerformCellRangeInsertUndoAction(int activeRow, int actinveCol, int sRow, int sColumn, int dRow, int dColumn, int rowCount, int columnCount, CellRangeMoveType moveType)
		{
			CellRangeInsertUndoAction action = new CellRangeInsertUndoAction(this.KDSCtrl.ActiveSheet, activeRow, actinveCol, sRow, sColumn, dRow, dColumn, rowCount, columnCount, moveType);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the rows insert undo action.
		/// </summary>
		public void PerformRowsInsertUndoAction()
		{
			if (this.Selection != null)
			{
				int activeRow = this.ActiveCell.RowIndex;
				int activeCol = this.ActiveCell.ColumnIndex;
				int sRow = this.Selection.RowIndex;
				int sColumn = this.Selection.ColumnIndex;
				// The selection start is passed as both source and destination, with the
				// selection's row and column counts.
				int dRow = sRow;
				int dColumn = sColumn;
				int rowCount = this.Selection.RowCount;
				int columnCount = this.Selection.ColumnCount;
				this.PerformCellRangeInsertUndoAction(activeRow, activeCol, sRow, sColumn, dRow, dColumn, rowCount, columnCount, CellRangeMoveType.Rows);
			}
		}

		/// <summary>
		/// Performs the columns insert undo action.
		/// </summary>
		public void PerformColumnsInsertUndoAction()
		{
			if (this.Selection != null)
			{
				int activeRow = this.ActiveCell.RowIndex;
				int activeCol = this.ActiveCell.ColumnIndex;
				int sRow = this.Selection.RowIndex;
				int sColumn = this.Selection.ColumnIndex;
				int dRow = sRow;
				int dColumn = sColumn;
				int rowCount = this.Selection.RowCount;
				int columnCount = this.Selection.ColumnCount;
				this.PerformCellRangeInsertUndoAction(activeRow, activeCol, sRow, sColumn, dRow, dColumn, rowCount, columnCount, CellRangeMoveType.Columns);
			}
		}

		/// <summary>
		/// Performs the cell range delete undo action.
		/// </summary>
		/// <param name="activeRow">The active row.</param>
		/// <param name="actinveCol">The active col.</param>
		/// <param name="sRow">The s row.</param>
		/// <param name="sColumn">The s column.</param>
		/// <param name="dRow">The d row.</param>
		/// <param name="dColumn">The d column.</param>
		/// <param name="rowCount">The row count.</param>
		/// <param name="columnCount">The column count.</param>
		/// <param name="moveType">Type of the move.</param>
		/// <param name="dataOnly">if set to <c>true</c> [data only].</param>
		public void PerformCellRangeDeleteUndoAction(int activeRow, int actinveCol, int sRow, int sColumn, int dRow, int dColumn, int rowCount, int columnCount, CellRangeMoveType moveType, bool dataOnly)
		{
			CellRangeDeleteUndoAction action = new CellRangeDeleteUndoAction(this.KDSCtrl.ActiveSheet, activeRow, actinveCol, sRow, sColumn, dRow, dColumn, rowCount, columnCount, moveType, dataOnly);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the rows delete undo action.
		/// </summary>
		public void PerformRowsDeleteUndoAction()
		{
			if (this.Selection != null)
			{
				int rowCount = this.Selection.RowCount;
				// Refuses to delete every row of the sheet: selecting 50 rows of a 50-row sheet
				// shows a message instead of deleting.
				if (rowCount >= this.ActiveSheet.RowCount)
				{
					this.ShowMessage(ResManager.LoadKDString("工作簿活动表页至少存在一行。", "002414030020982", SubSystemType.BOS, new object[0]));
				}
				else
				{
					int activeRow = this.ActiveCell.RowIndex;
					int activeCol = this.ActiveCell.ColumnIndex;
					int actRow = this.Selection.RowIndex;
					int actCol = this.Selection.ColumnIndex;
					int actColumnCount = this.Selection.ColumnCount;
					// The row just below the block goes in the source slot and the block start in
					// the destination slot, so deleting rows 5 to 7 passes 8 and 5: what follows
					// the block moves up to row 5.
					int dRow = actRow + rowCount;
					int dColumn = actCol;
					this.PerformCellRangeDeleteUndoAction(activeRow, activeCol, dRow, dColumn, actRow, actCol, rowCount, actColumnCount, CellRangeMoveType.Rows, false);
				}
			}
		}

		/// <summary>
		/// Performs the columns delete undo action.
		/// </summary>
		public void PerformColumnsDeleteUndoAction()
		{
			if (this.Selection != null)
			{
				int columnCount = this.Selection.ColumnCount;
				// Refuses to delete every column of the sheet, in the same way as the row check.
				if (columnCount >= this.ActiveSheet.ColumnCount)
				{
					this.ShowMessage(ResManager.LoadKDString("工作簿活动表页至少存在一列。", "002414030020983", SubSystemType.BOS, new object[0]));
				}
				else
				{
					int activeRow = this.ActiveCell.RowIndex;
					int activeCol = this.ActiveCell.ColumnIndex;
					int actRow = this.Selection.RowIndex;
					int actCol = this.Selection.ColumnIndex;
					int actualRowCount = this.Selection.RowCount;
					int dRow = actRow;
					// The column just right of the block is the source and the block start the
					// destination; deleting columns 2 and 3 passes 4 and 2.
					int dColumn = actCol + columnCount;
					this.PerformCellRangeDeleteUndoAction(activeRow, activeCol, dRow, dColumn, actRow, actCol, actualRowCount, columnCount, CellRangeMoveType.Columns, false);
				}
			}
		}

		/// <summary>
		/// Performs the fill range undo action.
		/// </summary>
		/// <param name="fillDirection">The fill direction.</param>
		/// <param name="dataOnly">if set to <c>true</c> [data only].</param>
		public void PerformFillRangeUndoAction(FillDirection fillDirection, bool dataOnly = false)
		{
			CellRangeFillUndoAction action = new CellRangeFillUndoAction(this.ActiveSheet, fillDirection, dataOnly);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the clear range undo action.
		/// </summary>
		/// <param name="sheet">The sheet.</param>
		/// <param name="activeRow">The active row.</param>
		/// <param name="actinveCol">The actinve col.</param>
		/// <param name="row">The row.</param>
		/// <param name="column">The column.</param>
		/// <param name="rowCount">The row count.</param>
		/// <param name="columnCount">The column count.</param>
		/// <param name="clearType">Type of the clear.</param>
		public void PerformClearRangeUndoAction(KDSWorkSheet sheet, int activeRow, int actinveCol, int row, int column, int rowCount, int columnCount, CellRangeClearType clearType)
		{
			CellRangeClearUndoAction action = new CellRangeClearUndoAction(sheet, activeRow, actinveCol, row, column, rowCount, columnCount, clearType);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		public void PerformRowVisibleUndoAction(int rowIndex, int rowIndex2, bool value)
		{
			// A single extent covers rowIndex through rowIndex2 on the control's active sheet.
			RowVisibleChangeExtents[] rowChange = new RowVisibleChangeExtents[1];
			rowChange[0] = new RowVisibleChangeExtents(rowIndex, rowIndex2);
			RowVisibleUndoAction action = new RowVisibleUndoAction(this.KDSCtrl.ActiveSheet, rowChange, value);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		public void PerformRowVisibleUndoAction(KDSWorkSheet activeSheet, int rowIndex, int rowIndex2, bool value)
		{
			// Same as above, but for the given sheet rather than the active one.
			RowVisibleChangeExtents[] rowChange = new RowVisibleChangeExtents[1];
			rowChange[0] = new RowVisibleChangeExtents(rowIndex, rowIndex2);
			RowVisibleUndoAction action = new RowVisibleUndoAction(activeSheet.KDSSheet, rowChange, value);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the row resize undo action.
		/// </summary>
		/// <param name="rowIndex">Index of the row.</param>
		/// <param name="rowIndex2">The row index2.</param>
		/// <param name="value">行高值</param>
		public void PerformRowResizeUndoAction(int rowIndex, int rowIndex2, int value)
		{
			FarPoint.Win.Spread.RowHeightChangeExtents[] rowChange = new RowHeightChangeExtents[1];
			// A single extent covers rowIndex through rowIndex2, and all those rows are set to the
			// given height.
			rowChange[0] = new RowHeightChangeExtents(rowIndex, rowIndex2);
			RowResizeUndoAction action = new RowResizeUndoAction(this.KDSCtrl.ActiveSheet, rowChange, value, false);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the column visible undo action.
		/// </summary>
		/// <param name="colIndex">Index of the col.</param>
		/// <param name="colIndex2">The col index2.</param>
		/// <param name="value">if set to <c>true</c> [value].</param>
		public void PerformColumnVisibleUndoAction(int colIndex, int colIndex2, bool value)
		{
			ColumnVisibleChangeExtents[] columnChange = new ColumnVisibleChangeExtents[1];
			columnChange[0] = new ColumnVisibleChangeExtents(colIndex, colIndex2);
			ColumnVisibleUndoAction action = new ColumnVisibleUndoAction(this.KDSCtrl.ActiveSheet, columnChange, value);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the column visible undo action.
		/// </summary>
		/// <param name="colIndex">Index of the col.</param>
		/// <param name="colIndex2">The col index2.</param>
		/// <param name="value">if set to <c>true</c> [value].</param>
		public void PerformColumnVisibleUndoAction(KDSWorkSheet activeSheet, int colIndex, int colIndex2, bool value)
		{
			ColumnVisibleChangeExtents[] columnChange = new ColumnVisibleChangeExtents[1];
			columnChange[0] = new ColumnVisibleChangeExtents(colIndex, colIndex2);
			ColumnVisibleUndoAction action = new ColumnVisibleUndoAction(activeSheet.KDSSheet, columnChange, value);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the column resize undo action.
		/// </summary>
		/// <param name="colIndex">Index of the col.</param>
		/// <param name="colIndex2">The col index2.</param>
		/// <param name="value">The column width value.</param>
		public void PerformColumnResizeUndoAction(int colIndex, int colIndex2, int value)
		{
			FarPoint.Win.Spread.ColumnWidthChangeExtents[] columnChange = new ColumnWidthChangeExtents[1];
			columnChange[0] = new FarPoint.Win.Spread.ColumnWidthChangeExtents(colIndex, colIndex2);
			ColumnResizeUndoAction action = new ColumnResizeUndoAction(this.KDSCtrl.ActiveSheet, columnChange, value, false);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the cell note edit undo action.
		/// </summary>
		/// <param name="row">The row.</param>
		/// <param name="column">The column.</param>
		/// <param name="value">The value.</param>
		public void PerformCellNoteEditUndoAction(int row, int column, string value)
		{
			CellNoteEditUndoAction action = new CellNoteEditUndoAction(this.KDSCtrl.ActiveSheet, row, column, value);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the hyperlink undo action.
		/// </summary>
		/// <param name="linkText">The link text.</param>
		/// <param name="strSheetName">Name of the string sheet.</param>
		/// <param name="strCellRange">The string cell range.</param>
		/// <param name="blnChangeShowText">if set to <c>true</c> [BLN change show text].</param>
		public void PerforHyperLinkUndoAction(string linkText, string strSheetName, string strCellRange, bool blnChangeShowText)
		{
			KDSHyperLinkUndoAction action = new KDSHyperLinkUndoAction(this, linkText, strSheetName, strCellRange, blnChangeShowText);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the aformula editor undo action.
		/// </summary>
		/// <param name="row">The row.</param>
		/// <param name="column">The column.</param>
		/// <param name="strFormula">The string formula.</param>
		/// <param name="actvieSheet">The actvie sheet.</param>
		public void PerformaFormulaEditorUndoAction(int row, int column, string strFormula, SheetView actvieSheet = null)
		{
			// Defaults to the control's active sheet; the action always covers exactly one cell.
			if (actvieSheet == null)
			{
				actvieSheet = this.KDSCtrl.ActiveSheet;
			}
			FormulaEditorUndoAction action = new FormulaEditorUndoAction(actvieSheet, row, column, 1, 1, strFormula);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the sheet resize undo action.
		/// </summary>
		/// <param name="rowCount">The row count.</param>
		/// <param name="colCount">The col count.</param>
		public void PerformSheetResizeUndoAction(int rowCount, int colCount)
		{
			SheetResizeUndoAction action = new SheetResizeUndoAction(this.KDSCtrl.ActiveSheet, rowCount, colCount);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the sheet visible undo action.
		/// </summary>
		/// <param name="sheet">The sheet.</param>
		/// <param name="newVisible">if set to <c>true</c> [new visible].</param>
		public void PerformSheetVisibleUndoAction(KDSWorkSheet sheet, bool newVisible)
		{
			SheetVisibleUndoAction action = new SheetVisibleUndoAction(sheet.KDSSheet, newVisible);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the cell range merge undo action.
		/// </summary>
		/// <param name="book">The book.</param>
		/// <param name="value">if set to <c>true</c> [value].</param>
		public void PerformCellRangeMergeUndoAction(KDSWorkBook book, bool value)
		{
			CellRangeMergeUndoAction action = new CellRangeMergeUndoAction(book, value);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the cell range new line undo action.
		/// </summary>
		/// <param name="book">The book.</param>
		/// <param name="newLine">if set to <c>true</c> [new line].</param>
		public void PerformCellRangeNewLineUndoAction(KDSWorkBook book, bool newLine)
		{
			CellRangeWordWrapUndoAction action = new CellRangeWordWrapUndoAction(book, newLine);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the cell range note edit undo action.
		/// </summary>
		/// <param name="newNote">The new note.</param>
		/// <param name="isSample">if set to <c>true</c> [is sample].</param>
		public void PerformCellRangeNoteEditUndoAction(Dictionary<string, object> newNote, bool isSample)
		{
			CellRangePropertyUndoAction action = new CellRangePropertyUndoAction(this.ActiveSheet, CellPropertyUndoType.Note, newNote, isSample);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the cell range item formula undo action.
		/// </summary>
		/// <param name="newItemFormula">The new item formula.</param>
		/// <param name="isSample">if set to <c>true</c> [is sample].</param>
		public void PerformCellRangeItemFormulaUndoAction(Dictionary<string, object> newItemFormula, bool isSample)
		{
			CellRangePropertyUndoAction action = new CellRangePropertyUndoAction(this.ActiveSheet, CellPropertyUndoType.ItemFormula, newItemFormula, isSample);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the cell range formula undo action.
		/// </summary>
		/// <param name="newFormula">The new formula.</param>
		/// <param name="isSample">if set to <c>true</c> [is sample].</param>
		public void PerformCellRangeFormulaUndoAction(Dictionary<string, object> newFormula, bool isSample)
		{
			CellRangePropertyUndoAction action = new CellRangePropertyUndoAction(this.ActiveSheet, CellPropertyUndoType.FormulaAndValue, newFormula, isSample);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the cell item formula edit undo action.
		/// </summary>
		/// <param name="row">The row.</param>
		/// <param name="column">The column.</param>
		/// <param name="value">The value.</param>
		public void PerformCellItemFormulaEditUndoAction(int row, int column, string value)
		{
			CellItemFormulaEditUndoAction action = new CellItemFormulaEditUndoAction(this.KDSCtrl.ActiveSheet, row, column, value);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the cell range locked undo action.
		/// </summary>
		/// <param name="newDctLocked">The new DCT locked.</param>
		/// <param name="isSample">if set to <c>true</c> [is sample].</param>
		public void PerformCellRangeLockedUndoAction(Dictionary<string, object> newDctLocked, bool isSample)
		{
			CellRangePropertyUndoAction action = new CellRangePropertyUndoAction(this.ActiveSheet, CellPropertyUndoType.Locked, newDctLocked, isSample);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the cell range formate brush undo action.
		/// </summary>
		/// <param name="newStyleInfo">The new style info.</param>
		/// <param name="isSample">if set to <c>true</c> [is sample].</param>
		public void PerformCellRangeFormateBrushUndoAction(Dictionary<string, object> newStyleInfo, bool isSample)
		{
			CellRangePropertyUndoAction action = new CellRangePropertyUndoAction(this.ActiveSheet, CellPropertyUndoType.StyleInfo, newStyleInfo, isSample);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the calculate cell range undo action.
		/// </summary>
		/// <param name="strOperation">The string operation.</param>
		public void PerformCalculateCellRangeUndoAction(string strOperation)
		{
			CalculateCellRangeUndoAction action = new CalculateCellRangeUndoAction(this, strOperation);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the cell range back color undo action.
		/// </summary>
		/// <param name="newDctBackColor">Color of the new DCT back.</param>
		/// <param name="isSample">if set to <c>true</c> [is sample].</param>
		public void PerformCellRangeBackColorUndoAction(Dictionary<string, object> newDctBackColor, bool isSample)
		{
			CellRangePropertyUndoAction action = new CellRangePropertyUndoAction(this.ActiveSheet, CellPropertyUndoType.BackColor, newDctBackColor, isSample);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the cell range fore color undo action.
		/// </summary>
		/// <param name="newDctForeColor">Color of the new DCT fore.</param>
		/// <param name="isSample">if set to <c>true</c> [is sample].</param>
		public void PerformCellRangeForeColorUndoAction(Dictionary<string, object> newDctForeColor, bool isSample)
		{
			CellRangePropertyUndoAction action = new CellRangePropertyUndoAction(this.ActiveSheet, CellPropertyUndoType.ForeColor, newDctForeColor, isSample);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the cell range font undo action.
		/// </summary>
		/// <param name="newDctFont">The new DCT font.</param>
		/// <param name="isSample">if set to <c>true</c> [is sample].</param>
		public void PerformCellRangeFontUndoAction(Dictionary<string, object> newDctFont, bool isSample)
		{
			CellRangePropertyUndoAction action = new CellRangePropertyUndoAction(this.ActiveSheet, CellPropertyUndoType.Font, newDctFont, isSample);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the cell range h align undo action.
		/// </summary>
		/// <param name="newDctHAlign">The new DCT h align.</param>
		/// <param name="isSample">if set to <c>true</c> [is sample].</param>
		public void PerformCellRangeHAlignUndoAction(Dictionary<string, object> newDctHAlign, bool isSample)
		{
			CellRangePropertyUndoAction action = new CellRangePropertyUndoAction(this.ActiveSheet, CellPropertyUndoType.HAlign, newDctHAlign, isSample);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the cell range v align undo action.
		/// </summary>
		/// <param name="newDctVAlign">The new DCT v align.</param>
		/// <param name="isSample">if set to <c>true</c> [is sample].</param>
		public void PerformCellRangeVAlignUndoAction(Dictionary<string, object> newDctVAlign, bool isSample)
		{
			CellRangePropertyUndoAction action = new CellRangePropertyUndoAction(this.ActiveSheet, CellPropertyUndoType.VAlign, newDctVAlign, isSample);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the cell range border undo action.
		/// </summary>
		/// <param name="newDctBorder">The new DCT border.</param>
		/// <param name="isSample">if set to <c>true</c> [is sample].</param>
		public void PerformCellRangeBorderUndoAction(Dictionary<string, object> newDctBorder, bool isSample)
		{
			CellRangePropertyUndoAction action = new CellRangePropertyUndoAction(this.ActiveSheet, CellPropertyUndoType.Border, newDctBorder, isSample);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the cell range formate undo action.
		/// </summary>
		/// <param name="addHAlignAction">if set to <c>true</c> [add h align action].</param>
		/// <param name="newDctHAlign">The new DCT h align.</param>
		/// <param name="addVAlignAction">if set to <c>true</c> [add v align action].</param>
		/// <param name="newDctVAlign">The new DCT v align.</param>
		/// <param name="autoNewLineAction">if set to <c>true</c> [auto new line action].</param>
		/// <param name="mergeCellAction">if set to <c>true</c> [merge cell action].</param>
		/// <param name="addFontAction">if set to <c>true</c> [add font action].</param>
		/// <param name="newDctFont">The new DCT font.</param>
		/// <param name="addForeColorAction">if set to <c>true</c> [add fore color action].</param>
		/// <param name="newDctForeColor">Color of the new DCT fore.</param>
		/// <param name="addBorderAction">if set to <c>true</c> [add border action].</param>
		/// <param name="newDctBorder">The new DCT border.</param>
		/// <param name="addBackColorAction">if set to <c>true</c> [add back color action].</param>
		/// <param name="newDctBackColor">Color of the new DCT back.</param>
		/// <param name="isSample">if set to <c>true</c> [is sample].</param>
		public void PerformCellRangeFormateUndoAction(bool addHAlignAction, Dictionary<string, object> newDctHAlign, bool addVAlignAction, Dictionary<string, object> newDctVAlign, bool autoNewLineAction, bool mergeCellAction, bool addFontAction, Dictionary<string, object> newDctFont, bool addForeColorAction, Dictionary<string, object> newDctForeColor, bool addBorderAction, Dictionary<string, object> newDctBorder, bool addBackColorAction, Dictionary<string, object> newDctBackColor, bool isSample)
		{
			CellRangeFormateUndoAction action = new CellRangeFormateUndoAction(this, addHAlignAction, newDctHAlign, addVAlignAction, newDctVAlign, autoNewLineAction, mergeCellAction, addFontAction, newDctFont, addForeColorAction, newDctForeColor, addBorderAction, newDctBorder, addBackColorAction, newDctBackColor, isSample);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the replace undo action.
		/// </summary>
		/// <param name="sheetIndex">Index of the sheet.</param>
		/// <param name="row">The row.</param>
		/// <param name="column">The column.</param>
		/// <param name="findText">The find text.</param>
		/// <param name="replaceText">The replace text.</param>
		/// <param name="replaceType">Type of the replace.</param>
		/// <param name="caseSensitive">if set to <c>true</c> [case sensitive].</param>
		public void PerformReplaceUndoAction(int sheetIndex, int row, int column, string findText, string replaceText, KDSReplaceType replaceType, bool caseSensitive)
		{
			KDSReplaceUndoAction action = new KDSReplaceUndoAction(this, sheetIndex, row, column, findText, replaceText, replaceType, caseSensitive);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
		}

		/// <summary>
		/// Performs the replace all undo action.
		/// </summary>
		/// <param name="replaceBySheet">if set to <c>true</c> [replace by sheet].</param>
		/// <param name="findText">The find text.</param>
		/// <param name="replaceText">The replace text.</param>
		/// <param name="caseSensitive">if set to <c>true</c> [case sensitive].</param>
		/// <param name="exactMatch">if set to <c>true</c> [exact match].</param>
		/// <param name="alternateSearch">if set to <c>true</c> [alternate search].</param>
		/// <param name="useWildcards">if set to <c>true</c> [use wildcards].</param>
		/// <param name="includeCellText">if set to <c>true</c> [include cell text].</param>
		/// <param name="includeNotes">if set to <c>true</c> [include notes].</param>
		/// <param name="includeTags">if set to <c>true</c> [include tags].</param>
		/// <param name="includeFormula">if set to <c>true</c> [include formula].</param>
		/// <param name="startRowIndex">Start index of the row.</param>
		/// <param name="startColumnIndex">Start index of the column.</param>
		/// <param name="endRowIndex">End index of the row.</param>
		/// <param name="endColumnIndex">End index of the column.</param>
		/// <param name="foundRowIndex">Index of the found row.</param>
		/// <param name="foundColumnIndex">Index of the found column.</param>
		/// <param name="replaceType">Type of the replace.</param>
		/// <returns>System.Int32.</returns>
		public int PerformReplaceUndoAction(bool replaceBySheet, string findText, string replaceText, bool caseSensitive, bool exactMatch, bool alternateSearch, bool useWildcards, bool includeCellText, bool includeNotes, bool includeTags, bool includeFormula, int startRowIndex, int startColumnIndex, int endRowIndex, int endColumnIndex, int foundRowIndex, int foundColumnIndex, KDSReplaceType replaceType)
		{
			// Runs the replace-all action through the undo manager and returns the count the
			// action recorded.
			KDSReplaceAllUndoAction action = new KDSReplaceAllUndoAction(this, replaceBySheet, findText, replaceText, caseSensitive, exactMatch, alternateSearch, useWildcards, includeCellText, includeNotes, includeTags, includeFormula, startRowIndex, startColumnIndex, endRowIndex, endColumnIndex, foundRowIndex, foundColumnIndex, replaceType);
			this.KDSCtrl.UndoManager.PerformUndoAction(action);
			return action.ReplaceCount;
		}

		/// <summary>
		/// Does the replace.
		/// </summary>
		/// <param name="row">The row.</param>
		/// <param name="column">The column.</param>
		/// <param name="findText">The find text.</param>
		/// <param name="replaceText">The replace text.</param>
		/// <param name="replaceType">Type of the replace.</param>
		/// <param name="caseSensitive">if set to <c>true</c> [case sensitive].</param>
		public void DoReplace(int row, int column, string findText, string replaceText, KDSReplaceType replaceType, bool caseSensitive)
		{
			// Locked cells are skipped. Each case reads the field, replaces every occurrence,
			// resets the field and writes the new value.
			Cell cell = this.ActiveSheet.KDSSheet.Cells[row, column];
			if (cell.Locked)
			{
				return;
			}
			switch (replaceType)
			{
			case KDSReplaceType.Text:
				{
					string cellText = cell.Text;
					string newText = this.GetNewText(cellText, findText, replaceText, caseSensitive);
					cell.ResetValue();
					// The cell tag's item or formula copy is updated before the text is set, so
					// the tag matches the new text.
					this.UpdateTmpCellTag(cell, newText);
					cell.Text = newText;
					break;
				}
			case KDSReplaceType.Formula:
				{
					string cellFormula = cell.Formula;
					string newFormula = this.GetNewText(cellFormula, findText, replaceText, caseSensitive);
					cell.ResetFormula();
					cell.Formula = newFormula;
					break;
				}
			case KDSReplaceType.Note:
				{
					string cellNote = cell.Note;
					string newNote = this.GetNewText(cellNote, findText, replaceText, caseSensitive);
					cell.ResetNote();
					cell.Note = newNote;
					break;
				}
			case KDSReplaceType.ItemFormula:
				{
					// Tag must not be null here. The tag's string form is replaced and stored back
					// as a plain string, replacing any tag object it held.
					string cellItemFormula = cell.Tag.ToString();
					string newItemFormula = this.GetNewText(cellItemFormula, findText, replaceText, caseSensitive);
					cell.ResetTag();
					cell.Tag = newItemFormula;
					break;
				}
			}
		}

		/// <summary>
		/// Case-sensitive replacement uses ordinal String.Replace; otherwise the Visual Basic
		/// Strings.Replace is used with text comparison, starting at position 1 and replacing every
		/// occurrence (count -1).
		/// </summary>
		private string GetNewText(string oldText, string findText, string replaceText, bool caseSensitive)
		{
			string result = "";
			if (caseSensitive)
			{
				result = oldText.Replace(findText, replaceText);
			}
			else
			{
				result = Strings.Replace(oldText, findText, replaceText, 1, -1, CompareMethod.Text);
			}
			return result;
		}

		/// <summary>
		/// Counts matches by removing the first occurrence from a working copy until none is left
		/// or the loop limit is reached, then replaces as the other overload does. For example,
		/// "abab" with "ab" counts 2.
		/// </summary>
		private string GetNewText(string oldText, string findText, string replaceText, ref int replaceCount, bool caseSensitive)
		{
			string result = "";
			string remaining = oldText;
			if (caseSensitive)
			{
				for (int i = 1; i <= oldText.Length; i += findText.Length)
				{
					int matchIndex = remaining.IndexOf(findText, 0);
					if (matchIndex == -1)
					{
						break;
					}
					replaceCount++;
					remaining = remaining.Remove(matchIndex, findText.Length);
				}
				result = oldText.Replace(findText, replaceText);
			}
			else
			{
				// The case-insensitive count works on upper-cased copies; findText stays
				// upper-cased for the replace, which compares as text and so ignores case anyway.
				remaining = remaining.ToUpperInvariant();
				findText = findText.ToUpperInvariant();
				for (int j = 1; j <= oldText.Length; j += findText.Length)
				{
					int matchIndex = remaining.IndexOf(findText, 0);
					if (matchIndex == -1)
					{
						break;
					}
					replaceCount++;
					remaining = remaining.Remove(matchIndex, findText.Length);
				}
				result = Strings.Replace(oldText, findText, replaceText, 1, -1, CompareMethod.Text);
			}
			return result;
		}

		/// <summary>
		/// Replaces all matches.
		/// </summary>
		/// <param name="replaceBySheet">if set to <c>true</c> [replace by sheet].</param>
		/// <param name="findText">The find text.</param>
		/// <param name="replaceText">The replace text.</param>
		/// <param name="caseSensitive">if set to <c>true</c> [case sensitive].</param>
		/// <param name="exactMatch">if set to <c>true</c> [exact match].</param>
		/// <param name="alternateSearch">if set to <c>true</c> [alternate search].</param>
		/// <param name="useWildcards">if set to <c>true</c> [use wildcards].</param>
		/// <param name="includeCellText">if set to <c>true</c> [include cell text].</param>
		/// <param name="includeNotes">if set to <c>true</c> [include notes].</param>
		/// <param name="includeTags">if set to <c>true</c> [include tags].</param>
		/// <param name="includeFormula">if set to <c>true</c> [include formula].</param>
		/// <param name="startRowIndex">Start index of the row.</param>
		/// <param name="startColumnIndex">Start index of the column.</param>
		/// <param name="endRowIndex">End index of the row.</param>
		/// <param name="endColumnIndex">End index of the column.</param>
		/// <param name="foundRowIndex">Index of the found row.</param>
		/// <param name="foundColumnIndex">Index of the found column.</param>
		/// <param name="replaceType">Type of the replace.</param>
		/// <returns>System.Int32.</returns>
		public int ReplaceAll(bool replaceBySheet, string findText, string replaceText, bool caseSensitive, bool exactMatch, bool alternateSearch, bool useWildcards, bool includeCellText, bool includeNotes, bool includeTags, bool includeFormula, int startRowIndex, int startColumnIndex, int endRowIndex, int endColumnIndex, int foundRowIndex, int foundColumnIndex, KDSReplaceType replaceType)
		{
			// Replacing by sheet works on the active sheet within the given bounds. Otherwise
			// every sheet is made active in turn and searched to its end.
			int result = 0;
			if (replaceBySheet)
			{
				int activeSheetIndex = this.ActiveSheet.SheetIndex;
				result = this.ReplaceAllInSheet(activeSheetIndex, findText, replaceText, caseSensitive, exactMatch, alternateSearch, useWildcards, includeCellText, includeNotes, includeTags, includeFormula, startRowIndex, startColumnIndex, endRowIndex, endColumnIndex, foundRowIndex, foundColumnIndex, replaceType);
			}
			else
			{
				result = this.ReplaceAllInWorkBook(findText, replaceText, caseSensitive, exactMatch, alternateSearch, useWildcards, includeCellText, includeNotes, includeTags, includeFormula, startRowIndex, startColumnIndex, foundRowIndex, foundColumnIndex, replaceType);
			}
			return result;
		}

		private int ReplaceAllInWorkBook(string findText, string replaceText, bool caseSensitive, bool exactMatch, bool alternateSearch, bool useWildcards, bool includeCellText, bool includeNotes, bool includeTags, bool includeFormula, int startRowIndex, int startColumnIndex, int foundRowIndex, int foundColumnIndex, KDSReplaceType replaceType)
		{
			int result = 0;
			int sheetIndex = 0;
			for (int count = this.Sheets.Count; sheetIndex != count; sheetIndex++)
			{
				// Each sheet is activated before it is searched because UpdateTmpCellTag reads the
				// active sheet's display model. The sheet count is read once, before the loop.
				this.ActiveSheet = this.Sheets[sheetIndex];
				result += this.ReplaceAllInSheet(sheetIndex, findText, replaceText, caseSensitive, exactMatch, alternateSearch, useWildcards, includeCellText, includeNotes, includeTags, includeFormula, startRowIndex, startColumnIndex, -1, -1, foundRowIndex, foundColumnIndex, replaceType);
			}
			return result;
		}

		/// <summary>
		/// Replaces all matches in the sheet.
		/// </summary>
		/// <param name="sheetIndex">Index of the sheet.</param>
		/// <param name="findText">The find text.</param>
		/// <param name="replaceText">The replace text.</param>
		/// <param name="caseSensitive">if set to <c>true</c> [case sensitive].</param>
		/// <param name="exactMatch">if set to <c>true</c> [exact match].</param>
		/// <param name="alternateSearch">if set to <c>true</c> [alternate search].</param>
		/// <param name="useWildcards">if set to <c>true</c> [use wildcards].</param>
		/// <param name="includeCellText">if set to <c>true</c> [include cell text].</param>
		/// <param name="includeNotes">if set to <c>true</c> [include notes].</param>
		/// <param name="includeTags">if set to <c>true</c> [include tags].</param>
		/// <param name="includeFormula">if set to <c>true</c> [include formula].</param>
		/// <param name="startRowIndex">Start index of the row.</param>
		/// <param name="startColumnIndex">Start index of the column.</param>
		/// <param name="endRowIndex">End index of the row.</param>
		/// <param name="endColumnIndex">End index of the column.</param>
		/// <param name="foundRowIndex">Index of the found row.</param>
		/// <param name="foundColumnIndex">Index of the found column.</param>
		/// <param name="replaceType">Type of the replace.</param>
		/// <returns>System.Int32.</returns>
		private int ReplaceAllInSheet(int sheetIndex, string findText, string replaceText, bool caseSensitive, bool exactMatch, bool alternateSearch, bool useWildcards, bool includeCellText, bool includeNotes, bool includeTags, bool includeFormula, int startRowIndex, int startColumnIndex, int endRowIndex, int endColumnIndex, int foundRowIndex, int foundColumnIndex, KDSReplaceType replaceType)
		{
			int result = 0;
			// End indices of 0 or less mean the last row or last column of the sheet.
			if (endRowIndex <= 0)
			{
				endRowIndex = this.Sheets[sheetIndex].RowCount - 1;
			}
			if (endColumnIndex <= 0)
			{
				endColumnIndex = this.Sheets[sheetIndex].ColumnCount - 1;
			}
			int row = startRowIndex;
			int column = startColumnIndex;
			if (alternateSearch)
			{
				// With alternateSearch, each search covers one row from the current column to the
				// end. After a hit, scanning continues right of the found cell and moves to the
				// next row, at startColumnIndex, when the row is finished.
				while (row <= endRowIndex)
				{
					string foundText = this.Search(sheetIndex, findText, caseSensitive, exactMatch, alternateSearch, useWildcards, includeCellText, includeNotes, includeTags, includeFormula, row, column, row, endColumnIndex, false, ref foundRowIndex, ref foundColumnIndex);
					if (string.IsNullOrWhiteSpace(foundText))
					{
						row++;
						column = startColumnIndex;
					}
					else
					{
						result += this.DoReplaceAllInSheet(sheetIndex, findText, replaceText, foundRowIndex, foundColumnIndex, replaceType, caseSensitive);
						column = foundColumnIndex + 1;
						if (column > endColumnIndex)
						{
							row++;
							column = startColumnIndex;
						}
					}
				}
			}
			else
			{
				// Without alternateSearch, each search covers one column from the current row
				// downward, and after a hit the next search starts below the found cell.
				while (column <= endColumnIndex)
				{
					string foundText = this.Search(sheetIndex, findText, caseSensitive, exactMatch, alternateSearch, useWildcards, includeCellText, includeNotes, includeTags, includeFormula, row, column, endRowIndex, column, false, ref foundRowIndex, ref foundColumnIndex);
					if (string.IsNullOrWhiteSpace(foundText))
					{
						row = startRowIndex;
						column++;
					}
					else
					{
						result += this.DoReplaceAllInSheet(sheetIndex, findText, replaceText, foundRowIndex, foundColumnIndex, replaceType, caseSensitive);
						row = foundRowIndex + 1;
						if (row > endRowIndex)
						{
							row++;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Does the replace all in sheet.
		/// </summary>
		/// <param name="sheetIndex">Index of the sheet.</param>
		/// <param name="findText">The find text.</param>
		/// <param name="replaceText">The replace text.</param>
		/// <param name="foundRowIndex">Index of the found row.</param>
		/// <param name="foundColumnIndex">Index of the found column.</param>
		/// <param name="replaceType">Type of the replace.</param>
		/// <param name="caseSensitive">if set to <c>true</c> [case sensitive].</param>
		/// <returns>System.Int32.</returns>
		private int DoReplaceAllInSheet(int sheetIndex, string findText, string replaceText, int foundRowIndex, int foundColumnIndex, KDSReplaceType replaceType, bool caseSensitive)
		{
			// Works like DoReplace but on the given sheet and counts the replacements; a locked
			// cell returns 0.
			int replaceCount = 0;
			KDSWorkSheet sheet = this.Sheets[sheetIndex];
			Cell cell = sheet.KDSSheet.Cells[foundRowIndex, foundColumnIndex];
			if (cell.Locked)
			{
				return replaceCount;
			}
			// Edit mode is turned on before the cell is changed.
			this.EditMode = true;
			switch (replaceType)
			{
			case KDSReplaceType.Text:
				{
					string cellText = cell.Text;
					string newText = this.GetNewText(cellText, findText, replaceText, ref replaceCount, caseSensitive);
					cell.ResetValue();
					this.UpdateTmpCellTag(cell, newText);
					cell.Text = newText;
					break;
				}
			case KDSReplaceType.Formula:
				{
					string cellFormula = cell.Formula;
					string newFormula = this.GetNewText(cellFormula, findText, replaceText, ref replaceCount, caseSensitive);
					cell.ResetFormula();
					cell.Formula = newFormula;
					break;
				}
			case KDSReplaceType.Note:
				{
					string cellNote = cell.Note;
					string newNote = this.GetNewText(cellNote, findText, replaceText, ref replaceCount, caseSensitive);
					cell.ResetNote();
					cell.Note = newNote;
					break;
				}
			case KDSReplaceType.ItemFormula:
				{
					string cellItemFormula = cell.Tag.ToString();
					string newItemFormula = this.GetNewText(cellItemFormula, findText, replaceText, ref replaceCount, caseSensitive);
					cell.ResetTag();
					cell.Tag = newItemFormula;
					break;
				}
			}
			return replaceCount;
		}

		/// <summary>
		/// Keeps the KDCellTag in step with replaced text. In Item display mode, the tag's Item is
		/// overwritten when it has one; in Formula mode, the tag's Formula gets the new text with
		/// every "=" removed, so "=A1+B1" becomes "A1+B1". Other modes leave the tag alone.
		/// </summary>
		private void UpdateTmpCellTag(Cell cell, string strNewText)
		{
			KDSEnums.enumSheetDisplayModel sheetDisplayModel = this.ActiveSheet.DisplayModel;
			if (sheetDisplayModel != KDSEnums.enumSheetDisplayModel.Formula)
			{
				if (sheetDisplayModel == KDSEnums.enumSheetDisplayModel.Item)
				{
					if (cell.Tag is KDCellTag && !string.IsNullOrWhiteSpace((cell.Tag as KDCellTag).Item))
					{
						(cell.Tag as KDCellTag).Item = strNewText;
					}
				}
			}
			else if (cell.Tag is KDCellTag && !string.IsNullOrWhiteSpace((cell.Tag as KDCellTag).Formula))
			{
				(cell.Tag as KDCellTag).Formula = strNewText.Replace("=", "");
			}
		}

		/// <summary>
		/// Gets the index of the viewport bottom row.
		/// </summary>
		/// <param name="sheetIndex">Index of the sheet.</param>
		/// <param name="rowViewportIndex">Index of the row viewport.</param>
		/// <returns>System.Int32.</returns>
		public int GetViewportBottomRow(int sheetIndex, int rowViewportIndex)
		{
			return this.mKDSCtrl.GetViewportBottomRow(sheetIndex, rowViewportIndex);
		}

		/// <summary>
		/// Gets the index of the viewport right column.
		/// </summary>
		/// <param name="sheetIndex">Index of the sheet.</param>
		/// <param name="columnViewportIndex">Index of the column viewport.</param>
		/// <returns>System.Int32.</returns>
		public int GetViewportRightColumn(int sheetIndex, int columnViewportIndex)
		{
			return this.mKDSCtrl.GetViewportRightColumn(sheetIndex, columnViewportIndex);
		}

		/// <summary>
		/// Gets the viewport row count.
		/// </summary>
		/// <returns>System.Int32.</returns>
		public int GetRowViewportCount()
		{
			return this.mKDSCtrl.GetRowViewportCount();
		}

		/// <summary>
		/// Gets the viewport column count.
		/// </summary>
		/// <returns>System.Int32.</returns>
		public int GetColumnViewportCount()
		{
			return this.mKDSCtrl.GetColumnViewportCount();
		}

		/// <summary>
		/// Removes the viewport.
		/// </summary>
		/// <param name="rowViewportIndex">Index of the row viewport.</param>
		/// <param name="columnViewportIndex">Index of the column viewport.</param>
		public void RemoveViewport(int rowViewportIndex, int columnViewportIndex)
		{
			this.mKDSCtrl.RemoveViewport(rowViewportIndex, columnViewportIndex);
		}

		/// <summary>
		/// Shows the active cell.
		/// </summary>
		/// <param name="verPos">The ver pos.</param>
		/// <param name="horPos">The hor pos.</param>
		public void ShowActiveCell(KDSEnums.enumXlVerticalPosition verPos, KDSEnums.enumXlHorizontalPosition horPos)
		{
			// An unlisted vertical value keeps Nearest, and an unlisted horizontal value keeps
			// Center.
			VerticalPosition mKDSCtrlverPos = VerticalPosition.Nearest;
			switch (verPos)
			{
			case KDSEnums.enumXlVerticalPosition.xlVPCenter:
				mKDSCtrlverPos = VerticalPosition.Center;
				break;
			case KDSEnums.enumXlVerticalPosition.xlVPNearest:
				mKDSCtrlverPos = VerticalPosition.Nearest;
				break;
			case KDSEnums.enumXlVerticalPosition.xlVPBottom:
				mKDSCtrlverPos = VerticalPosition.Bottom;
				break;
			case KDSEnums.enumXlVerticalPosition.xlVPTop:
				mKDSCtrlverPos = VerticalPosition.Top;
				break;
			}
			HorizontalPosition mKDSCtrlHorPos = HorizontalPosition.Center;
			switch (horPos)
			{
			case KDSEnums.enumXlHorizontalPosition.xlHPCenter:
				mKDSCtrlHorPos = HorizontalPosition.Center;
				break;
			case KDSEnums.enumXlHorizontalPosition.xlHPLeft:
				mKDSCtrlHorPos = HorizontalPosition.Left;
				break;
			case KDSEnums.enumXlHorizontalPosition.xlHPRight:
				mKDSCtrlHorPos = HorizontalPosition.Right;
				break;
			case KDSEnums.enumXlHorizontalPosition.xlHPNearest:
				mKDSCtrlHorPos = HorizontalPosition.Nearest;
				break;
			}
			this.KDSCtrl.ShowActiveCell(mKDSCtrlverPos, mKDSCtrlHorPos);
		}

		/// <summary>
		/// Clears the sheets.
		/// </summary>
		public void ClearSheets()
		{
			// Clears the control's sheets directly; the collection change runs the sheet handlers
			// above.
			this.KDSCtrl.Sheets.Clear();
		}

		/// <summary>
		/// Insert SampleSheet from file
		/// </summary>
		/// <param name="strFileName"></param>
		public string InsertSampleSheet(Context ctx, string strFileName)
		{
			string sheetName = null;
			// Opens one sheet from the file and refuses a name already present, compared exactly
			// and with case. The new wrapper is inserted through Sheets.Add next to the active
			// sheet.
			using (Stream fStream = new FileStream(strFileName, FileMode.Open, FileAccess.Read))
			{
				using (SheetView sheetView = new SheetView())
				{
					var opened = sheetView.Open(fStream);
					if (!opened)
						throw (new Exception(ResManager.LoadKDString("报表模板内容错误,插入报表模板失败。", "002417030020543", SubSystemType.BOS, new object[0])));
					sheetName = sheetView.SheetName;
					foreach (KDSWorkSheet sheet in Sheets)
					{
						if (sheet.Name == sheetView.SheetName)
							throw new Exception(ResManager.LoadKDString("表页名重复。", "002414000005011", SubSystemType.BOS, new object[0]));
					}
					var newSheet = new KDSWorkSheet(this, sheetView);
					Sheets.Add(ActiveSheet, newSheet, null);
					return sheetName;
				}
			}
		}

		public string InsertSampleSheet(byte[] sheetContent)
		{
			string sheetName;
			using (Stream stream = new MemoryStream(sheetContent))
			{
				using (SheetView sheetView = new SheetView())
				{
					// Same steps as the file overload, but the sheet is read from a byte array.
					bool opened = sheetView.Open(stream);
					if (!opened)
					{
						throw new Exception(ResManager.LoadKDString("报表模板内容错误,插入报表模板失败。", "002417030020543", SubSystemType.BOS, new object[0]));
					}
					foreach (KDSWorkSheet item in this.Sheets)
					{
						if (item.Name == sheetView.SheetName)
						{
							throw new Exception(ResManager.LoadKDString("表页名重复。", "002414000005011", SubSystemType.BOS, new object[0]));
						}
					}
					sheetName = sheetView.SheetName;
					KDSWorkSheet newSheet = new KDSWorkSheet(this, sheetView);
					this.Sheets.Add(this.ActiveSheet, newSheet, null);
				}
			}
			return sheetName;
		}

		public void InsertEmptySheet()
		{
			// Falls back to the first sheet when none is active. After the insert, the sheet at
			// the old active index is selected again.
			if (ActiveSheet == null) ActiveSheet = Sheets[0];
			var activeIndex = ActiveSheet.FIndex;
			Sheets.Add(ActiveSheet, null, null);
			ActiveSheet = Sheets[activeIndex];
		}

		/// <summary>
		/// 打印预览
		/// </summary>
		public virtual void Preview()
		{
			// showColor holds PrintInfo.ShowColor. Colors are forced before PrintSheet and
			// restored after it, in that order.
			bool showColor = this.KDSCtrl.ActiveSheet.PrintInfo.ShowColor;
			this.ClearLockedCellStyle(this.KDSCtrl.ActiveSheet, showColor);
			this.KDSCtrl.ActiveSheet.PrintInfo.PrintType = PrintType.PageRange;
			this.KDSCtrl.ActiveSheet.PrintInfo.ShowPrintDialog = true;
			this.KDSCtrl.ActiveSheet.PrintInfo.Preview = true;
			this.KDSCtrl.ActiveSheet.PrintInfo.JobName = "document";
			// Trims the repeated rows and columns to what fits on the paper before printing.
			this.ResetRepeatRowCol();
			this.KDSCtrl.PrintSheet(this.KDSCtrl.ActiveSheet);
			this.ResetLockedCellStyle(this.KDSCtrl.ActiveSheet, showColor);
		}

		/// <summary>
		/// 直接打印
		/// </summary>
		public virtual void Print()
		{
			// The same steps as Preview, except that the sheet is printed without a preview; the
			// print dialog is still shown.
			bool showColor = this.KDSCtrl.ActiveSheet.PrintInfo.ShowColor;
			this.ClearLockedCellStyle(this.KDSCtrl.ActiveSheet, showColor);
			this.KDSCtrl.ActiveSheet.PrintInfo.PrintType = PrintType.PageRange;
			this.KDSCtrl.ActiveSheet.PrintInfo.ShowPrintDialog = true;
			this.KDSCtrl.ActiveSheet.PrintInfo.Preview = false;
			this.KDSCtrl.ActiveSheet.PrintInfo.JobName = "document";
			this.ResetRepeatRowCol();
			this.KDSCtrl.PrintSheet(this.KDSCtrl.ActiveSheet);
			this.ResetLockedCellStyle(this.KDSCtrl.ActiveSheet, showColor);
		}

		/// <summary>
		/// 预览打印选择区域
		/// </summary>
		public virtual void PrintRange()
		{
			// Prints the current selection as a cell range; unlike Preview and Print it does not
			// call ResetRepeatRowCol.
			bool showColor = this.KDSCtrl.ActiveSheet.PrintInfo.ShowColor;
			this.ClearLockedCellStyle(this.KDSCtrl.ActiveSheet, showColor);
			this.KDSCtrl.ActiveSheet.PrintInfo.ShowPrintDialog = true;
			this.KDSCtrl.ActiveSheet.PrintInfo.PrintType = PrintType.CellRange;
			this.KDSCtrl.ActiveSheet.PrintInfo.Preview = true;
			this.KDSCtrl.ActiveSheet.PrintInfo.ColStart = this.Selection.ColumnIndex;
			this.KDSCtrl.ActiveSheet.PrintInfo.ColEnd = this.Selection.ColumnIndex2;
			this.KDSCtrl.ActiveSheet.PrintInfo.RowStart = this.Selection.RowIndex;
			this.KDSCtrl.ActiveSheet.PrintInfo.RowEnd = this.Selection.RowIndex2;
			this.KDSCtrl.ActiveSheet.PrintInfo.JobName = "document";
			this.KDSCtrl.PrintSheet(this.KDSCtrl.ActiveSheet);
			this.ResetLockedCellStyle(this.KDSCtrl.ActiveSheet, showColor);
		}

		/// <summary>
		/// If a repeat end column is set, column widths are summed from the left. When the paper
		/// width is reached the repeat end becomes two columns before that column; when the set end
		/// is passed it is kept; and it becomes -1 if neither happens. With widths of 100, paper
		/// 250 and end 5, the sum reaches 300 at column 2, giving 0. Rows are handled the same way
		/// with heights.
		/// </summary>
		private void ResetRepeatRowCol()
		{
			if (this.KDSCtrl.ActiveSheet.PrintInfo.RepeatColEnd > 0)
			{
				int repeatColEnd = -1;
				float paperWidth = (float)this.KDSCtrl.ActiveSheet.PrintInfo.PaperSize.Width;
				float columnsWidth = 0f;
				for (int columnIndex = 0; columnIndex < this.KDSCtrl.ActiveSheet.ColumnCount - 1; columnIndex++)
				{
					columnsWidth += (float)this.KDSCtrl.ActiveSheet.GetColumnWidth(columnIndex);
					if (paperWidth <= columnsWidth)
					{
						repeatColEnd = columnIndex - 2;
						break;
					}
					if (this.KDSCtrl.ActiveSheet.PrintInfo.RepeatColEnd <= columnIndex)
					{
						repeatColEnd = this.KDSCtrl.ActiveSheet.PrintInfo.RepeatColEnd;
						break;
					}
				}
				this.KDSCtrl.ActiveSheet.PrintInfo.RepeatColEnd = repeatColEnd;
			}
			if (this.KDSCtrl.ActiveSheet.PrintInfo.RepeatRowEnd > 0)
			{
				int repeatRowEnd = -1;
				float paperHeight = (float)this.KDSCtrl.ActiveSheet.PrintInfo.PaperSize.Height;
				float rowsHeight = 0f;
				for (int rowIndex = 0; rowIndex < this.KDSCtrl.ActiveSheet.RowCount - 1; rowIndex++)
				{
					rowsHeight += (float)this.KDSCtrl.ActiveSheet.GetRowHeight(rowIndex);
					if (paperHeight <= rowsHeight)
					{
						repeatRowEnd = rowIndex - 2;
						break;
					}
					if (this.KDSCtrl.ActiveSheet.PrintInfo.RepeatRowEnd <= rowIndex)
					{
						repeatRowEnd = this.KDSCtrl.ActiveSheet.PrintInfo.RepeatRowEnd;
						break;
					}
				}
				this.KDSCtrl.ActiveSheet.PrintInfo.RepeatRowEnd = repeatRowEnd;
			}
		}

		/// <summary>
		/// Saves every non-empty back color and fore color in the used area. When colors are
		/// printed, it then paints the whole used area white with black text so the printout shows
		/// no cell colors.
		/// </summary>
		public void ClearLockedCellStyle(SheetView sheetView, bool isShowColor)
		{
			for (int r = 0; r < sheetView.NonEmptyRowCount; r++)
			{
				for (int c = 0; c < sheetView.NonEmptyColumnCount; c++)
				{
					Cell cell = sheetView.Cells[r, c];
					if (cell.BackColor != Color.Empty)
					{
						Tuple<int, int> cellKey = new Tuple<int, int>(r, c);
						this.dctCellBackColor[cellKey] = cell.BackColor;
					}
					if (cell.ForeColor != Color.Empty)
					{
						Tuple<int, int> cellKey2 = new Tuple<int, int>(r, c);
						this.dctCellForeColor[cellKey2] = cell.ForeColor;
					}
				}
			}
			if (isShowColor)
			{
				sheetView.Cells[0, 0, sheetView.NonEmptyRowCount - 1, sheetView.NonEmptyColumnCount - 1].BackColor = Color.White;
				sheetView.Cells[0, 0, sheetView.NonEmptyRowCount - 1, sheetView.NonEmptyColumnCount - 1].ForeColor = Color.Black;
			}
		}

		/// <summary>
		/// 重置样式
		/// </summary>
		/// <param name="sheetView"></param>
		public void ResetLockedCellStyle(SheetView sheetView, bool isShowColor)
		{
			// Resets the forced colors, then restores the saved ones by position and empties both
			// stores. It must run on the same sheet and the same used area as
			// ClearLockedCellStyle, because entries are keyed only by row and column.
			if (isShowColor)
			{
				sheetView.Cells[0, 0, sheetView.NonEmptyRowCount - 1, sheetView.NonEmptyColumnCount - 1].ResetBackColor();
				sheetView.Cells[0, 0, sheetView.NonEmptyRowCount - 1, sheetView.NonEmptyColumnCount - 1].ResetForeColor();
			}
			for (int r = 0; r < sheetView.NonEmptyRowCount; r++)
			{
				for (int c = 0; c < sheetView.NonEmptyColumnCount; c++)
				{
					Cell cell = sheetView.Cells[r, c];
					Tuple<int, int> cellKey = new Tuple<int, int>(r, c);
					Color tmpColor;
					if (this.dctCellBackColor.TryGetValue(cellKey, out tmpColor))
					{
						cell.BackColor = tmpColor;
					}
					if (this.dctCellForeColor.TryGetValue(cellKey, out tmpColor))
					{
						cell.ForeColor = tmpColor;
					}
				}
			}
			this.dctCellBackColor.Clear();
			this.dctCellForeColor.Clear();
		}

		//内存报表以及打印
		public KDPrintInfo PrintInfo
		{
			// Reads and writes the active sheet's print settings.
			get
			{
				return this.ActiveSheet.PrintInfo;
			}
			set
			{
				this.ActiveSheet.PrintInfo = value;
			}
		}

		//内存报表
		public void InitKDSStyle(byte[] styledata)
		{
			// The style data is zipped UTF-8 JSON holding two parts: named styles, then
			// assignments of styles to cells. An array of any other length is left alone. Any
			// failure shows a message and is logged.
			try
			{
				if (styledata == null || styledata.Length == 0)
				{
					return;
				}
				KDZipLib zip = new KDZipLib();
				string styleJson = System.Text.Encoding.UTF8.GetString(zip.UnZip(styledata));
				JSONArray lstStyle = KDObjectConverter.DeserializeObject<JSONArray>(styleJson);
				if (lstStyle.Count != 2)
				{
					//兼容3.0的模板样式
					return;
				}
				// The named styles are replaced completely. Each entry is a JSON array whose
				// second element is XML holding a Style node, which is deserialized into a
				// NamedStyle.
				this.mKDSCtrl.NamedStyles.Clear();
				JSONArray namedStyles = KDObjectConverter.DeserializeObject<JSONArray>(lstStyle[0].ToString());
				for (int i = 0; i < namedStyles.Count; i++)
				{
					JSONArray jsStyle = KDObjectConverter.DeserializeObject<JSONArray>(namedStyles[i].ToString());
					XmlDocument xmlDoc = XmlUtil.LoadXmlSafely(jsStyle[1].ToString());
					XmlNode childNode = xmlDoc.FirstChild;
					// Siblings are skipped until the Style element is reached; a document without
					// one reaches null and throws into the outer catch.
					while (!childNode.Name.Equals("Style"))
					{
						childNode = childNode.NextSibling;
					}
					XmlNodeReader xmltextReader = new XmlNodeReader(childNode);
					xmltextReader.Read();
					NamedStyle style = new NamedStyle();
					bool deserialized = style.Deserialize(xmltextReader);
					if (deserialized)
					{
						KDAccountCellType cellType = style.CellType as KDAccountCellType;
						// An account cell type with no format string gets the one returned by its
						// GetFormatString method.
						if (cellType != null && string.IsNullOrWhiteSpace(cellType.FormatString))
						{
							cellType.FormatString = cellType.GetFormatString();
						}
						this.mKDSCtrl.NamedStyles.Add(style);
					}
				}
				this.NamedStyles = new KDNamedStyles(this);
				// The second part is tried in two shapes, each parse on its own with failures
				// ignored: a list of [sheet, row, column, style name] entries, or a map from style
				// name to sheet index to cell rectangles.
				JSONArray cellStyles = null;
				try
				{
					cellStyles = KDObjectConverter.DeserializeObject<JSONArray>(lstStyle[1].ToString());
				}
				catch (Exception)
				{
				}
				if (cellStyles != null)
				{
					for (int i = 0; i < cellStyles.Count; i++)
					{
						JSONArray cellStyle = KDObjectConverter.DeserializeObject<JSONArray>(cellStyles[i].ToString());
						int sheetIndex = Convert.ToInt32(cellStyle[0]);
						int row = Convert.ToInt32(cellStyle[1]);
						int column = Convert.ToInt32(cellStyle[2]);
						// Entries outside the sheet's size are skipped; row 60 on a 50-row sheet
						// is ignored.
						if (this.mKDSCtrl.Sheets[sheetIndex].RowCount > row && this.mKDSCtrl.Sheets[sheetIndex].ColumnCount > column)
						{
							string styleName = cellStyle[3].ToString();
							this.mKDSCtrl.Sheets[sheetIndex].Cells[row, column].StyleName = styleName;
						}
					}
				}
				Dictionary<string, Dictionary<int, List<EKDSelection>>> styleDict = null;
				try
				{
					styleDict = KDObjectConverter.DeserializeObject<Dictionary<string, Dictionary<int, List<EKDSelection>>>>(lstStyle[1].ToString());
				}
				catch (Exception)
				{
				}
				if (styleDict != null)
				{
					foreach (KeyValuePair<string,Dictionary<int,List<EKDSelection>>> pair in styleDict)
					{
						string styleName = pair.Key;
						foreach (KeyValuePair<int,List<EKDSelection>> sheetRanges in pair.Value)
						{
							int sheetIndex = sheetRanges.Key;
							foreach (EKDSelection ekdSelection in sheetRanges.Value)
							{
								// Every cell in each rectangle gets the style name, with start and
								// end rows and columns inclusive.
								for (int row = ekdSelection.StartRow; row <= ekdSelection.EndRow; row++)
								{
									for (int column = ekdSelection.StartColumn; column <= ekdSelection.EndColumn; column++)
									{
										this.mKDSCtrl.Sheets[sheetIndex].Cells[row, column].StyleName = styleName;
									}
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				this.ShowMessage(ResManager.LoadKDString("遇到无法加载的样式，请重新设置后保存", "002410030032126", SubSystemType.BOS, new object[0]));
				Logger.Error("KDS", "Exception happened in Kingdee.BOS.KDSReportEntity.Entity.InitKDSStyle(FpSpread ctrl)", ex);
			}
		}

		private void ShowMessage(string strMsg)
		{
			// Shows an information box with only an OK button and a localized caption.
			DevExpress.XtraEditors.XtraMessageBox.Show(strMsg, ResManager.LoadKDString("金蝶提示", "002416030020844", SubSystemType.BOS, new object[0]), 
				MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private List<Tuple<int, int, int, string>> GetNeedUpdateMult(bool isPreset, SheetView sheet)
		{
			// Returns a new empty list for any input.
			return new List<Tuple<int, int, int, string>>();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container when it exists and the call comes from Dispose(),
			// then lets the base class release the inner control.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mKDSCtrl = new FpSpread();
			using (Graphics graphics = base.CreateGraphics())
			{
				if (graphics.DpiX != 96f)
				{
					this.mKDSCtrl.SpreadScaleMode = ScaleMode.None;
					this.AutoScaleDimensions = new SizeF(96f, 96f);
					this.AutoScaleMode = AutoScaleMode.Dpi;
				}
			}
			this.mKDSCtrl_Sheet1 = new SheetView();
			((ISupportInitialize)this.mKDSCtrl).BeginInit();
			((ISupportInitialize)this.mKDSCtrl_Sheet1).BeginInit();
			base.SuspendLayout();
			this.mKDSCtrl.AccessibleDescription = "";
			this.mKDSCtrl.Dock = DockStyle.Fill;
			this.mKDSCtrl.Location = new System.Drawing.Point(0, 0);
			this.mKDSCtrl.Name = "mKDSCtrl";
			this.mKDSCtrl.Sheets.AddRange(new SheetView[]
			{
				this.mKDSCtrl_Sheet1
			});
			this.mKDSCtrl.Size = new System.Drawing.Size(10, 210);
			this.mKDSCtrl.TabIndex = 0;
			this.mKDSCtrl.SelectionChanged += this.mKDSCtrl_SelectionChanged;
			this.mKDSCtrl.MouseUp += this.mKDSCtrl_MouseUp;
			this.mKDSCtrl.CellClick += this.mKDSCtrl_CellClick;
			this.mKDSCtrl.EditModeOff += this.mKDSCtrl_EditModeOff;
			this.mKDSCtrl.EditModeOn += this.mKDSCtrl_EditModeOn;
			this.mKDSCtrl.SheetTabDoubleClick += this.mKDSCtrl_SheetTabDoubleClick;
			this.mKDSCtrl.Sheets.Changed += this.Sheets_Changed;
			this.mKDSCtrl.Sheets.Changing += this.Sheets_Changing;
			this.mKDSCtrl.KeyDown += this.mKDSCtrl_KeyDown;
			this.mKDSCtrl.KeyUp += this.mKDSCtrl_KeyUp;
			this.mKDSCtrl.ActiveSheetChanged += this.mKDSCtrl_ActiveSheetChanged;
			this.mKDSCtrl.RowDragMoveCompleted += this.mKDSCtrl_RowDragMoveCompleted;
			this.mKDSCtrl.ColumnDragMoveCompleted += this.mKDSCtrl_ColumnDragMoveCompleted;
			this.mKDSCtrl.EditModeStarting += this.mKDSCtrl_EditModeStarting;
			this.mKDSCtrl.DragDropBlock += this.mKDSCtrl_DragDropBlock;
			this.mKDSCtrl.SelectionChanging += this.mKDSCtrl_SelectionChanging;
			this.mKDSCtrl.CellDoubleClick += this.mKDSCtrl_CellDoubleClick;
			this.mKDSCtrl.LeaveCell += this.mKDSCtrl_LeaveCell;
			this.mKDSCtrl.EnterCell += this.mKDSCtrl_EnterCell;
			this.mKDSCtrl.MouseHover += this.mKDSCtrl_MouseHover;
			this.mKDSCtrl.Change += this.CellDataChanged;
			this.mKDSCtrl.ClipboardChanging += this.mKDSCtrl_ClipboardChanging;
			this.mKDSCtrl.SheetTabClick += this.mKDSCtrl_SheetTabClick;
			this.mKDSCtrl.DragFillBlock += this.mKDSCtrl_DragFillBlock;
			this.mKDSCtrl.DragFillBlockCompleted += this.mKDSCtrl_DragFillBlockCompleted;
			this.mKDSCtrl.BorderCollapse = 0;
			this.mKDSCtrl_Sheet1.Reset();
			this.mKDSCtrl_Sheet1.SheetName = "Sheet1";
			this.mKDSCtrl_Sheet1.RowCount = 50;
			this.mKDSCtrl_Sheet1.ColumnCount = 50;
			this.mKDSCtrl_Sheet1.PropertyChanged += this.shView_PropertyChanged;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.mKDSCtrl);
			base.Name = "KDSWorkBook";
			base.Size = new System.Drawing.Size(10, 10);
			((ISupportInitialize)this.mKDSCtrl).EndInit();
			((ISupportInitialize)this.mKDSCtrl_Sheet1).EndInit();
			base.ResumeLayout(false);
		}
	}
}
