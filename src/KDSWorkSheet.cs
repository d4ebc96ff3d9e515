/*
 * Wraps one FarPoint Spread SheetView as a report worksheet: it forwards sheet properties and cell
 * access, keeps report settings as named values, builds report formulas from item templates, and
 * can recalculate an edited cell itself. The constructor hooks CellDataChanged to the sheet's data
 * model and turns the model's own automatic calculation off, so data changes are reported to
 * CellDataChanged, which acts by the CalculationMode property. Code that swaps the data model
 * (DataBlob, DataModel) moves that hook to the new model. Clipboard, fill and resize commands go
 * through the owning KDSWorkBook or the control's UndoManager so they can be undone. Settings such
 * as year, period and report IDs live as strings in the KDNames list, and other per-sheet objects
 * live in a dictionary kept in the sheet's Tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Kingdee.BOS.KDSReportCommon.Enums;
using System.IO;
using System.Xml.Linq;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.Model;
using Kingdee.BOS.Util;
using Kingdee.BOS.Resource;
using Kingdee.BOS.KDSReportCommon.Util;
using Kingdee.BOS.KDSReportCommon.Const;
using System.Text.RegularExpressions;
using Kingdee.BOS.KDSReportEntity.Expressions;
using System.Drawing;
using Kingdee.BOS.KDSReportCommon.Command;
using FarPoint.Win.Spread.UndoRedo;
using Kingdee.BOS.KDSReportCommon;
using Kingdee.BOS.KDSReportEntity.Model;
using Kingdee.BOS.Log;
using FarPoint.Win.Spread.CellType;
using Kingdee.BOS.JSON;
using FarPoint.Excel;
using System.Data;
using System.Windows.Forms;
using Kingdee.BOS.WinForm.KDS20Lib.EventArgs;
using DevExpress.XtraEditors;
using Kingdee.BOS.KDSReportCommon.BusinessEntity;
using Kingdee.BOS.KDSReportEntity.BusinessClass;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    /// <summary>
    /// Each instance stays bound to one SheetView; only the data model under it can be replaced.
    /// The constructor is internal, and CopySheet is the one caller shown here.
    /// </summary>
    public class KDSWorkSheet
    {
        /// <summary>
        /// Owning workbook; supplies the current selection, the active cell, the undo helpers and
        /// the Spread control.
        /// </summary>
        private KDSWorkBook mWorkBook;
        /// <summary>
        /// The wrapped sheet; nearly every property and method reads or writes through it.
        /// </summary>
        private SheetView mKDSSheet;
        /// <summary>
        /// Created lazily by the Names getter; holds the F and KW settings as name and RefersTo
        /// pairs.
        /// </summary>
        private KDNames sheetNames = null;
        private int mYear;
        private int mPeriod;
        /// <summary>
        /// Backs FDay, the one report setting kept in a field instead of in Names.
        /// </summary>
        private DateTime mDay;
        /// <summary>
        /// Cached data model that CellDataChanged reads and writes; it must be the same object as
        /// mKDSSheet.Models.Data, so every model swap updates it.
        /// </summary>
        private DefaultSheetDataModel _sheetDataModel;
        /// <summary>
        /// The row and column wrappers are rebuilt with every model swap.
        /// </summary>
        private KDRows _rows;
        private KDColumns _columns;
        /// <summary>
        /// Raised from sheet_PropertyChanged with the Spread event wrapped in
        /// KDSheetPropertyChangeEventArgs.
        /// </summary>
        public event KDSSheetPropertyChanged KDSSheetPropertyChangedHandler;
        /// <summary>
        /// Raised from CellChanged after the workbook has been flagged as changed.
        /// </summary>
        public event KDSCellChanged KDSCellChangedHandler;

        private KDSEnums.enuCycle mCycleId = KDSEnums.enuCycle.OBJECT_NULL;    //周期ID

        /// <summary>
        /// The new FSheetID is written into Names first, which creates the name list.
        /// CalculationMode starts as the workbook's value. Calculation on the data model is
        /// switched off so that recalculation is left to CellDataChanged. Finally the row header is
        /// sized for the current row count and edit overflow is enabled on the control.
        /// </summary>
        internal KDSWorkSheet(KDSWorkBook kds, SheetView sheet)
        {
            FSheetID = System.Guid.NewGuid();
            mWorkBook = kds;
            mKDSSheet = sheet;
            CalculationMode = kds.CalculationMode;
            // The cast requires the sheet's data model to be a DefaultSheetDataModel; any other
            // model type throws here.
            _sheetDataModel = (DefaultSheetDataModel)sheet.Models.Data;
            _sheetDataModel.AutoCalculation = false;

            // The handler is hooked on the model, not on the sheet, so DataBlob, DataModel and
            // CancelCellDataChanged must unhook it from whichever model is current and, where
            // needed, rehook it.
            mKDSSheet.Models.Data.Changed += new SheetDataModelEventHandler(this.CellDataChanged);
            mKDSSheet.PropertyChanged += new SheetViewPropertyChangeEventHandler(this.sheet_PropertyChanged);
            mKDSSheet.CellChanged += this.CellChanged;
            _columns = new KDColumns(sheet);
            _rows = new KDRows(sheet);
            mKDSSheet.DefaultStyle.VerticalAlignment = FarPoint.Win.Spread.CellVerticalAlignment.General;
            mKDSSheet.RowHeader.Columns[0].Resizable = true;
            this.ResetRowHeaderColWidth();
            KDSWorkBook.KDSCtrl.AllowEditOverflow = true;
        }
        public KDSWorkBook KDSWorkBook
        {
            get { return mWorkBook; }
        }
        public SheetView KDSSheet
        {
            get { return mKDSSheet; }
        }
        public KDRows Rows
        {
            get { return _rows; }
        }
        public KDColumns Columns
        {
            get { return _columns; }
        }
        /// <summary>
        /// Serializes the current data model to indented UTF-8 XML under a DataModel root element,
        /// the form the setter reads back; the getter gives null only when no sheet is wrapped.
        /// </summary>
        public byte[] DataBlob
        {
            get
            {
                if (mKDSSheet != null)
                {
                    // The writer and the stream are flushed before ToArray so the returned bytes
                    // hold the whole document.
                    MemoryStream docStream = new MemoryStream();
                    var writer = new System.Xml.XmlTextWriter(docStream, Encoding.UTF8);
                    writer.Formatting = System.Xml.Formatting.Indented;
                    writer.Indentation = 2;
                    writer.WriteStartDocument();
                    writer.WriteStartElement("DataModel");

                    ((DefaultSheetDataModel)KDSSheet.Models.Data).Serialize(writer, false);

                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                    writer.Flush();
                    docStream.Flush();
                    byte[] result = docStream.ToArray();
                    writer.Close();
                    docStream.Close();

                    return result;
                }
                return null;
            }
            set
            {
                // Loads a blob produced by the getter. If Deserialize fails, the current model
                // stays in place. On success, formulas are loaded again, automatic calculation
                // is switched off on the new model, because the CellDataChanged rules expect it to
                // be off, and CellDataChanged and the row and column lists move to the new model.
                DefaultSheetDataModel newModel = new DefaultSheetDataModel();

                using (MemoryStream stream = new MemoryStream(value))
                {
                    stream.Position = 0;
                    // The blob is parsed as XML and its DataModel root element is selected,
                    // matching what the getter writes.
                    System.Xml.XmlDocument xmlDocument = Kingdee.BOS.KDSReportCommon.Util.XmlUtil.LoadXmlSafely(stream);
                    System.Xml.XmlNode node = xmlDocument.SelectSingleNode("DataModel");
                    var reader = new System.Xml.XmlNodeReader(node);
                    // Read moves the node reader onto the DataModel element so Deserialize starts
                    // there.
                    reader.Read();
                    bool ok = newModel.Deserialize(reader);
                    if (ok)
                    {
                        // The handler comes off the old model before the swap; left on, the old
                        // model would keep a reference to CellDataChanged.
                        KDSSheet.Models.Data.Changed -= new SheetDataModelEventHandler(this.CellDataChanged);
                        KDSSheet.Models.Data = newModel;
                        KDSSheet.LoadFormulas(false);
                        _sheetDataModel = (DefaultSheetDataModel)KDSSheet.Models.Data;
                        _sheetDataModel.AutoCalculation = false;
                        _sheetDataModel.Changed += new SheetDataModelEventHandler(this.CellDataChanged);
                        _columns = new KDColumns(mKDSSheet);
                        _rows = new KDRows(mKDSSheet);
                    }
                }
            }
        }

        /// <summary>
        /// The sheet's Tag is used as a string-keyed dictionary shared by ZoomFactor,
        /// DynamicRangeSchemeList and SheetFormulaDefaultParams. When Tag is null the getter
        /// returns a fresh empty dictionary that is not stored on the sheet, so changes made to
        /// that result are lost; write through the setter.
        /// </summary>
        public Dictionary<string, object> KDSSheetTag
        {
            get
            {
                Dictionary<string, object> tag = new Dictionary<string, object>();
                if (mKDSSheet.Tag != null)
                {
                    tag = mKDSSheet.Tag as Dictionary<string, object>;
                }
                return tag;
            }
            set
            {
                Dictionary<string, object> tag = new Dictionary<string, object>();
                if (mKDSSheet.Tag != null)
                {
                    tag = mKDSSheet.Tag as Dictionary<string, object>;
                }
                // Only the first entry of value is merged: an existing entry under that key is
                // replaced and all other keys already in Tag are kept, so value must hold at least
                // one entry. Example: Tag {ZoomFactor: 1} and value {DynamicRangeSchemes: g} give
                // {ZoomFactor: 1, DynamicRangeSchemes: g}. A null value changes no entries but
                // still stores the dictionary, creating one when Tag was null.
                if (value != null)
                {
                    var keys = value.Keys.ToList();
                    if (tag.ContainsKey(keys[0]))
                    {
                        tag.Remove(keys[0]);
                    }
                    tag.Add(keys[0], value.Values.ToList()[0]);
                }
                mKDSSheet.Tag = tag;
            }
        }
        /// <summary>
        /// The KD enums are cast straight to and from the Spread enums, here and in SelectionUnit
        /// and SelectionPolicy, so their numeric values must match member by member.
        /// </summary>
        public KDSEnums.KDOperationMode OperationMode
        {
            get
            {
                return (KDSEnums.KDOperationMode)mKDSSheet.OperationMode;
            }
            set
            {
                mKDSSheet.OperationMode = (OperationMode)value;
            }
        }

        public KDSEnums.KDSelectionUnit SelectionUnit
        {
            get
            {
                return (KDSEnums.KDSelectionUnit)mKDSSheet.SelectionUnit;
            }
            set
            {
                mKDSSheet.SelectionUnit = (SelectionUnit)value;
            }
        }
        public KDSEnums.KDSelectionPolicy SelectionPolicy
        {
            get
            {
                return (KDSEnums.KDSelectionPolicy)mKDSSheet.SelectionPolicy;
            }
            set
            {
                mKDSSheet.SelectionPolicy = (SelectionPolicy)value;
            }

        }
        /// <summary>
        /// Decides what CellDataChanged does. Manual skips recalculation, Automatic turns model
        /// calculation on around Calculate, and any other value evaluates the changed cell in the
        /// handler. Several methods switch it to Manual for a while so that a batch of writes is
        /// not evaluated cell by cell.
        /// </summary>
        public KDSEnums.CalculationMode CalculationMode
        {
            get;set;
        }

        /// <summary>
        /// Each read makes a new KDRange around the sheet's current active cell.
        /// </summary>
        public KDRange ActiveCell
        {
            get
            {
                KDRange range = new KDRange(this.KDSWorkBook, this, KDSSheet.ActiveCell);
                return range;
            }
        }
        /// <summary>
        /// Empty string when the active cell has no cell type of its own, otherwise the text of the
        /// cell type's ToString.
        /// </summary>
        public string ActiveCellTypeName
        {
            get
            {
                if (KDSSheet.ActiveCell.CellType == null)
                {
                    return "";
                }

                return KDSSheet.ActiveCell.CellType.ToString();
            }
        }

        #region 属性&事件
        /// <summary>
        /// Also read by FName, and by FIndex, which finds this sheet in the workbook by this name.
        /// </summary>
        public string Name
        {
            get
            {
                return mKDSSheet.SheetName;
            }
            set
            {
                mKDSSheet.SheetName = value;
            }
        }
        public bool ShowPageBreak
        {
            get
            {
                return false;
            }
            set
            {

            }
        }
        public string CodeName
        {
            get
            {
                return "";
            }
        }
        public bool Visible
        {
            get
            {
                return mKDSSheet.Visible;
            }
            set
            {
                mKDSSheet.Visible = value;
            }
        }
        /// <summary>
        /// Only ReadOnly counts as locked. Setting false always gives Normal, so any other
        /// operation mode that was in use is lost.
        /// </summary>
        public bool IsLocked
        {
            get
            {
                return mKDSSheet.OperationMode == FarPoint.Win.Spread.OperationMode.ReadOnly;
            }
            set
            {
                if (value)
                {
                    mKDSSheet.OperationMode = FarPoint.Win.Spread.OperationMode.ReadOnly;
                }
                else
                {
                    mKDSSheet.OperationMode = FarPoint.Win.Spread.OperationMode.Normal;

                }
            }
        }


        /// <summary>
        /// Reads Locked from the sheet's active row.
        /// </summary>
        public bool ActiveRowLocked
        {
            get
            {

                return this.KDSSheet.ActiveRow.Locked;
            }
        }

        public int ColumnCount
        {
            get
            {
                return mKDSSheet.ColumnCount;
            }
            set
            {
                mKDSSheet.ColumnCount = value;
            }
        }
        /// <summary>
        /// One more than the index of the last column that holds data, e.g. data as far as column
        /// index 7 gives 8; unlike ColumnCount it ignores empty trailing columns.
        /// </summary>
        public int ValidColumnCount
        {
            get
            {
                return mKDSSheet.GetLastNonEmptyColumn(NonEmptyItemFlag.Data) + 1;
            }
        }

        public int RowCount
        {
            get
            {
                return mKDSSheet.RowCount;
            }
            set
            {
                mKDSSheet.RowCount = value;
            }
        }
        /// <summary>
        /// Same rule for rows, e.g. last data in row index 41 gives 42.
        /// </summary>
        public int ValidRowCount
        {
            get
            {
                return mKDSSheet.GetLastNonEmptyRow(NonEmptyItemFlag.Data) + 1;
            }
        }
        public bool IsProtect
        {
            get
            {
                return mKDSSheet.Protect;
            }
            set
            {
                mKDSSheet.Protect = value;
            }
        }
        public int FrozenRowCount
        {
            get
            {
                return mKDSSheet.FrozenRowCount;
            }
            set
            {
                mKDSSheet.FrozenRowCount = value;
            }
        }
        public int FrozenColumnCount
        {
            get
            {
                return mKDSSheet.FrozenColumnCount;
            }
            set
            {
                mKDSSheet.FrozenColumnCount = value;
            }
        }
        /// <summary>
        /// Kept in the sheet Tag under ZoomFactor, not on the Spread sheet, and the getter returns
        /// 1 when the entry is absent. A stored value that float.TryParse cannot read gives 0,
        /// because TryParse sets its output to 0 on failure. The setter goes through KDSSheetTag,
        /// so other Tag entries stay.
        /// </summary>
        public float ZoomFactor
        {
            get
            {
                float zoomFactor = 1;
                if (this.KDSSheetTag.ContainsKey("ZoomFactor"))
                {
                    float.TryParse(this.KDSSheetTag["ZoomFactor"].ToString(), out zoomFactor);
                }
                return zoomFactor;
            }
            set
            {
                var tag = new Dictionary<string, object>();
                tag.Add("ZoomFactor", value);
                this.KDSSheetTag = tag;
            }
        }
        public bool DisplayZero
        {
            get { return this.mKDSSheet.DisplayZero; }
            set { this.mKDSSheet.DisplayZero = value; }
        }
        public bool RowHeaderVisible
        {
            get
            {
                return mKDSSheet.RowHeaderVisible;
            }
            set
            {
                mKDSSheet.RowHeaderVisible = value;
            }
        }
        /// <summary>
        /// Width of the single row-header column; ResetRowHeaderColWidth also sets it.
        /// </summary>
        public float RowHeaderColWidth
        {
            get { return this.mKDSSheet.RowHeader.Columns[0].Width; }
            set { this.mKDSSheet.RowHeader.Columns[0].Width = value; }
        }
        public bool ColumnHeaderVisible
        {
            get
            {
                return mKDSSheet.ColumnHeaderVisible;
            }
            set
            {
                mKDSSheet.ColumnHeaderVisible = value;
            }
        }
        /// <summary>
        /// A KDRange over every existing cell. The starting row and column numbers are reduced by 1
        /// to form indices, so when they are 1 the range begins at cell 0,0. The end values are
        /// Count - 1 because this four-argument indexer takes the last row and column, not counts.
        /// </summary>
        public KDRange Cells
        {
            get
            {
                KDRange range = new KDRange(mWorkBook, this, mKDSSheet.Cells[mKDSSheet.StartingRowNumber - 1, mKDSSheet.StartingColumnNumber - 1, mKDSSheet.Rows.Count - 1, mKDSSheet.Columns.Count - 1]);//选择所有存在的单元格，默认case为KDCellRange；
                return range;
            }
        }

        /// <summary>
        /// Created on first read with an empty dictionary, so every F and KW property works on a
        /// new sheet; the setter can replace the whole list, and those properties then read the new
        /// one.
        /// </summary>
        public KDNames Names
        {
            get
            {
                if (sheetNames == null)
                {
                    sheetNames = new KDNames(mWorkBook, new Dictionary<string, Dictionary<string, object>>());
                }
                return sheetNames;
            }
            set
            {
                sheetNames = value;
            }
        }

        public bool AutoUpdateNotes
        {
            get { return mKDSSheet.AutoUpdateNotes; }
            set { mKDSSheet.AutoUpdateNotes = value; }
        }
        public bool AllowNoteEdit
        {
            get { return mKDSSheet.AllowNoteEdit; }
            set
            {
                mKDSSheet.AllowNoteEdit = value;
            }
        }

        /// <summary>
        /// The getter wraps the sheet's PrintInfo in a new KDPrintInfo on each read; the setter
        /// stores the Spread PrintInfo held by the wrapper.
        /// </summary>
        public KDPrintInfo PrintInfo
        {
            get { 
                return new KDPrintInfo( mKDSSheet.PrintInfo); 
            }
            set { mKDSSheet.PrintInfo = value.PrintInfo; }
        }

        /// <summary>
        /// Each read returns a new KDDefaultSheetDataModel wrapper around the current model, so a
        /// loop should read it once, as ClearSheetFormulaResult does.
        /// </summary>
        public KDDefaultSheetDataModel DataModel
        {
            get {
                return new KDDefaultSheetDataModel(mKDSSheet.Models.Data);
            }
            set
            {
                // Like the DataBlob setter: the new model does not calculate by itself, and
                // CellDataChanged and the row and column lists move to it.
                mKDSSheet.Models.Data.Changed -= new SheetDataModelEventHandler(this.CellDataChanged);
                mKDSSheet.Models.Data = value.DataModel;
                mKDSSheet.AutoCalculation = false;
                _sheetDataModel = value.DataModel;
                _sheetDataModel.Changed += new SheetDataModelEventHandler(this.CellDataChanged);
                _columns = new KDColumns(mKDSSheet);
                _rows = new KDRows(mKDSSheet);
            }
        }

        /// <summary>
        /// Unknown Spread values read as SelectionRenderer, and an unknown KD value in the setter
        /// changes nothing.
        /// </summary>
        public KDSelectionStyle SelectionStyle
        {
            get
            {
                switch (mKDSSheet.SelectionStyle)
                {
                    case SelectionStyles.None:
                        return KDSelectionStyle.None;
                    case SelectionStyles.Both:
                        return KDSelectionStyle.Both;
                    case SelectionStyles.SelectionColors:
                        return KDSelectionStyle.SelectionColors;
                    case SelectionStyles.SelectionRenderer:
                        return KDSelectionStyle.SelectionRenderer;
                    default:
                        return KDSelectionStyle.SelectionRenderer;
                }
            }
            set
            {
                switch (value)
                {
                    case KDSelectionStyle.None:
                        mKDSSheet.SelectionStyle = SelectionStyles.None;
                        break;
                    case KDSelectionStyle.Both:
                        mKDSSheet.SelectionStyle = SelectionStyles.Both;
                        break;
                    case KDSelectionStyle.SelectionColors:
                        mKDSSheet.SelectionStyle = SelectionStyles.SelectionColors;
                        break;
                    case KDSelectionStyle.SelectionRenderer:
                        mKDSSheet.SelectionStyle = SelectionStyles.SelectionRenderer;
                        break;
                    default:
                        break;
                }
            }
        }

        public System.Drawing.Color SelectionBackColor
        {
            get { return mKDSSheet.SelectionBackColor; }
            set { this.mKDSSheet.SelectionBackColor = value; }
        }
        public System.Drawing.Color SelectionForeColor
        {
            get { return mKDSSheet.SelectionForeColor; }
            set { this.mKDSSheet.SelectionForeColor = value; }
        }

        /// <summary>
        /// Position of the first workbook sheet whose Name equals this sheet's name. It returns 0
        /// when none matches, the same value as for the first sheet, and two sheets sharing one
        /// name both get the index of the first.
        /// </summary>
        public int FIndex
        {
            get
            {
                for (int i = 0; i < this.mWorkBook.Sheets.Count; i++)
                {
                    if (this.mWorkBook.Sheets[i].Name == this.Name)
                    {
                        return i;
                    }
                }
                return 0;
            }
        }

        #region KDRoot固带属性实现
        /// <summary>
        /// 周期ID
        /// </summary>
        public KDSEnums.enuCycle FCycleID
        {
            // Every setting in this region is stored as a string in Names under the property's own
            // name. An empty RefersTo means not set and yields a default, here OBJECT_NULL; stored
            // text that Convert cannot parse throws.
            get
            {
                if (this.Names["FCycleID", true].RefersTo == "")
                {
                    return KDSEnums.enuCycle.OBJECT_NULL;
                }

                return (KDSEnums.enuCycle)System.Convert.ToInt32(this.Names["FCycleID", true].RefersTo);
            }
            set
            {
                // The enum is written as its integer text, which the getter parses back.
                this.Names["FCycleID", true].RefersTo = ((int)value).ToString();
            }
        }

        /// <summary>
        /// 年度
        /// </summary>
        public int FYear
        {
            // Reads 1899 when unset.
            get
            {
                if (this.Names["FYear", true].RefersTo == "")
                {
                    return 1899;
                }

                return System.Convert.ToInt32(this.Names["FYear", true].RefersTo);
            }
            set
            {
                this.Names["FYear", true].RefersTo = value.ToString();
            }
        }

        /// <summary>
        /// 期间
        /// </summary>
        public int FPeriod
        {
            // Reads -1 when unset; KWBeginPeriod and KWEndPeriod fall back to this value only when
            // it is above 0.
            get
            {
                if (this.Names["FPeriod", true].RefersTo == "")
                {
                    return -1;
                }

                return System.Convert.ToInt32(this.Names["FPeriod", true].RefersTo);
            }
            set
            {
                this.Names["FPeriod", true].RefersTo = value.ToString();
            }
        }

        /// <summary>
        /// 日期
        /// </summary>
        public DateTime FDay
        {
            // Held only in mDay, so unlike the other settings it is not part of Names.
            get
            {
                return mDay;
            }
            set
            {
                mDay = value;
            }
        }

        /// <summary>
        /// 报表ID
        /// </summary>
        public Guid FRptID
        {
            // Guid.Empty and the empty string stand for each other: the setter writes "" for
            // Guid.Empty and the getter returns Guid.Empty for "". Any other stored text must
            // parse as a Guid, or the Guid constructor throws.
            get
            {
                if (this.Names["FRptID", true].RefersTo != "")
                {
                    return new Guid(this.Names["FRptID"].RefersTo);
                }
                else
                {
                    return System.Guid.Empty;
                }
            }
            set
            {
                if (value == System.Guid.Empty)
                {
                    this.Names["FRptID", true].RefersTo = "";
                }
                else
                {
                    this.Names["FRptID", true].RefersTo = value.ToString();
                }
            }
        }

        /// <summary>
        /// 報表表ID
        /// </summary>
        public Guid FSheetID
        {
            // Same Guid rule as FRptID. The constructor gives every new wrapper a fresh value,
            // including a copy made by CopySheet.
            get
            {
                if (this.Names["FSheetID", true].RefersTo != "")
                {
                    return new Guid(this.Names["FSheetID"].RefersTo);
                }
                else
                {
                    return System.Guid.Empty;
                }
            }
            set
            {
                if (value == System.Guid.Empty)
                {
                    this.Names["FSheetID", true].RefersTo = "";
                }
                else
                {
                    this.Names["FSheetID", true].RefersTo = value.ToString();
                }
            }
        }

        /// <summary>
        ///  表类型名称
        /// </summary>
        public string FName
        {
            // Another name for Name, the Spread sheet name.
            get
            {
                return this.Name;
            }
            set
            {
                this.Name = value;
            }
        }
        /// <summary>
        /// Position of this SheetView in the control's sheet collection, found by reference, unlike
        /// FIndex, which matches by name.
        /// </summary>
        public int SheetIndex
        {
            get
            {
                return KDSWorkBook.KDSCtrl.Sheets.IndexOf(this.KDSSheet);
            }
        }
        /// <summary>
        /// Index of the sheet the control shows as active, which need not be this sheet.
        /// </summary>
        public int ActiveSheetIndex {
            get
            {
                return KDSWorkBook.KDSCtrl.ActiveSheetIndex;
            }
        }
        /// <summary>
        /// 币别
        /// </summary>
        public int FCurrencyID
        {
            // Reads -1 when unset.
            get
            {
                if (this.Names["FCurrencyID", true].RefersTo == "")
                {
                    return -1;
                }
                else
                {
                    return System.Convert.ToInt32(this.Names["FCurrencyID", true].RefersTo);
                }
            }
            set
            {
                this.Names["FCurrencyID", true].RefersTo = value.ToString();
            }
        }

        /// <summary>
        /// 表类型
        /// </summary>
        public Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuSheetType FSheetType
        {
            // Unset reads as KDS_SHEETTYPE_EFFORT; values are stored as integer text.
            get
            {
                if (this.Names["FSheetType", true].RefersTo == "")
                {
                    return Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuSheetType.KDS_SHEETTYPE_EFFORT;
                }

                return (Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enuSheetType)System.Convert.ToInt32(this.Names["FSheetType", true].RefersTo);
            }
            set
            {
                this.Names["FSheetType", true].RefersTo = ((int)value).ToString();
            }
        }

        /// <summary>
        /// 报表范本ID
        /// </summary>
        public Guid FSampleID
        {
            // Same Guid rule as FRptID.
            get
            {
                if (this.Names["FSampleID", true].RefersTo != "")
                {
                    return new Guid(this.Names["FSampleID"].RefersTo);
                }
                else
                {
                    return System.Guid.Empty;
                }
            }
            set
            {
                if (value == System.Guid.Empty)
                {
                    this.Names["FSampleID", true].RefersTo = "";
                }
                else
                {
                    this.Names["FSampleID", true].RefersTo = value.ToString();
                }
            }
        }

        /// <summary>
        /// 引用表ID
        /// </summary>
        public Guid FSampleSheetID
        {
            get
            {
                if (this.Names["FSampleSheetID", true].RefersTo != "")
                {
                    return new Guid(this.Names["FSampleSheetID"].RefersTo);
                }
                else
                {
                    return System.Guid.Empty;
                }
            }
            set
            {
                if (value == System.Guid.Empty)
                {
                    this.Names["FSampleSheetID", true].RefersTo = "";
                }
                else
                {
                    this.Names["FSampleSheetID", true].RefersTo = value.ToString();
                }
            }
        }


        /// <summary>
        /// 小计汇总表
        /// </summary>
        public bool FIsSummaryTSheet
        {
            // Stored as bool.ToString text, "True" or "False", which Convert.ToBoolean reads back;
            // unset reads false.
            get
            {
                if (this.Names["FIsSummaryTSheet", true].RefersTo == "")
                {
                    return false;
                }
                else
                {
                    return System.Convert.ToBoolean(this.Names["FIsSummaryTSheet", true].RefersTo);
                }
            }
            set
            {
                this.Names["FIsSummaryTSheet", true].RefersTo = value.ToString();
            }
        }

        /// <summary>
        /// 单位：元为基础单位
        /// </summary>
        public int FCurrUnit
        {
            // Unset reads 1; GetCurrUnitName turns this code into a display name.
            get
            {
                if (this.Names["FCurrUnit", true].RefersTo == "")
                {
                    return 1;
                }
                else
                {
                    return System.Convert.ToInt32(this.Names["FCurrUnit", true].RefersTo);
                }
            }
            set
            {
                this.Names["FCurrUnit", true].RefersTo = value.ToString();
            }
        }
        #endregion

        #region 用于重算公式任务 2012-12-26

        /// <summary>
        /// 取表内公式结果
        /// </summary>
        public bool KWReCalc
        {
            // The KW settings follow the same storage rule as the F settings; this one reads false
            // when unset.
            get
            {
                if (this.Names["KWReCalc", true].RefersTo == "")
                {
                    return false;
                }

                return System.Convert.ToBoolean(this.Names["KWReCalc", true].RefersTo);
            }
            set
            {
                this.Names["KWReCalc", true].RefersTo = value.ToString();
            }
        }

        /// <summary>
        /// 待转换
        /// </summary>
        public bool KWConvert
        {
            get
            {
                if (this.Names["KWConvert", true].RefersTo == "")
                {
                    return false;
                }

                return System.Convert.ToBoolean(this.Names["KWConvert", true].RefersTo);
            }
            set
            {
                this.Names["KWConvert", true].RefersTo = value.ToString();
            }
        }

        /// <summary>
        ///待转换运算符
        /// </summary>
        public string KWConvertOper
        {
            // Empty text reads as "MUL". The setter stores value as given, so storing "" also
            // reads back as "MUL".
            get
            {
                if (this.Names["KWConvertOper", true].RefersTo.Length == 0)
                {
                    return "MUL";
                }
                return this.Names["KWConvertOper", true].RefersTo;
            }
            set
            {
                this.Names["KWConvertOper", true].RefersTo = value;
            }
        }

        /// <summary>
        /// 待转换系数
        /// </summary>
        public decimal KWConvertFactor
        {
            // Unset reads 1. The value is stored with decimal.ToString and read with
            // Convert.ToDecimal, both using the current culture.
            get
            {
                if (this.Names["KWConvertFactor", true].RefersTo == "")
                {
                    return System.Convert.ToDecimal(1);
                }

                return System.Convert.ToDecimal(this.Names["KWConvertFactor", true].RefersTo);
            }
            set
            {
                this.Names["KWConvertFactor", true].RefersTo = value.ToString();
            }
        }

        /// <summary>
        /// 科目余额控制位
        /// </summary>
        public bool KWControlBit
        {
            get
            {
                if (this.Names["KWControlBit", true].RefersTo == "")
                {
                    return false;
                }

                return System.Convert.ToBoolean(this.Names["KWControlBit", true].RefersTo);
            }
            set
            {
                this.Names["KWControlBit", true].RefersTo = value.ToString();
            }
        }

        /// <summary>
        /// 小数位ID
        /// </summary>
        public int KWRoundBit
        {
            // Reads 2 when unset.
            get
            {
                if (this.Names["KWRoundBit", true].RefersTo == "")
                {
                    return 2;
                }
                return System.Convert.ToInt32(this.Names["KWRoundBit", true].RefersTo);
            }
            set
            {
                this.Names["KWRoundBit", true].RefersTo = value.ToString();
            }
        }

        /// <summary>
        /// 包含未过帐凭证取数
        /// </summary>
        public bool KWIncludeVoucher
        {
            get
            {
                if (this.Names["KWIncludeVoucher", true].RefersTo == "")
                {
                    return false;
                }

                return System.Convert.ToBoolean(this.Names["KWIncludeVoucher", true].RefersTo);
            }
            set
            {
                this.Names["KWIncludeVoucher", true].RefersTo = value.ToString();
            }
        }

        /// <summary>
        /// 币别名称窗口串
        /// </summary>
        public string KWCurrency
        {
            // No default: unset reads as the empty RefersTo text.
            get
            {
                return this.Names["KWCurrency", true].RefersTo;
            }
            set
            {
                this.Names["KWCurrency", true].RefersTo = value;
            }
        }


        /// <summary>
        /// 期初
        /// </summary>
        public int KWBeginPeriod
        {
            // When unset, falls back to FPeriod if that is above 0, otherwise to the current
            // month. Example: FPeriod 6 gives 6, while FPeriod unset reads -1 and gives
            // DateTime.Now.Month.
            get
            {
                if (this.Names["KWBeginPeriod", true].RefersTo == "")
                {
                    if (FPeriod > 0)
                    {
                        return FPeriod;
                    }

                    return DateTime.Now.Month;
                }

                return System.Convert.ToInt32(this.Names["KWBeginPeriod", true].RefersTo);
            }
            set
            {
                this.Names["KWBeginPeriod", true].RefersTo = value.ToString();
            }
        }

        /// <summary>
        /// 截至
        /// </summary>
        public int KWEndPeriod
        {
            // Same fallback as KWBeginPeriod: FPeriod when above 0, otherwise the current month.
            get
            {
                if (this.Names["KWEndPeriod", true].RefersTo == "")
                {
                    if (FPeriod > 0)
                    {
                        return FPeriod;
                    }
                    return DateTime.Now.Month;
                }

                return System.Convert.ToInt32(this.Names["KWEndPeriod", true].RefersTo);
            }
            set
            {
                this.Names["KWEndPeriod", true].RefersTo = value.ToString();
            }
        }

        /// <summary>
        /// 年度
        /// </summary>
        public int KWYear
        {
            // When unset, falls back to FYear if that is above 0, otherwise to the current year.
            get
            {
                if (this.Names["KWYear", true].RefersTo == "")
                {
                    if (FYear > 0)
                    {
                        return FYear;
                    }
                    return DateTime.Now.Year;
                }

                return System.Convert.ToInt32(this.Names["KWYear", true].RefersTo);
            }
            set
            {
                this.Names["KWYear", true].RefersTo = value.ToString();
            }
        }

        /// <summary>
        /// 账套数据源ID
        /// </summary>
        public string KWDsn
        {
            // Raw text, empty when unset; KWServer below works the same way.
            get
            {
                return this.Names["KWDsn", true].RefersTo;
            }
            set
            {
                this.Names["KWDsn", true].RefersTo = value;
            }
        }

        /// <summary>
        /// 服务器名称,取数工具使用
        /// </summary>
        public string KWServer
        {
            get
            {
                return this.Names["KWServer", true].RefersTo;
            }
            set
            {
                this.Names["KWServer", true].RefersTo = value;
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// 重置行头宽度、一般情况下是在加载数据后调用该方法。避免出现整行宽度问题，以及行数不断增加导致行头宽度不够显示等问题。
        /// </summary>
        public void ResetRowHeaderColWidth()
        {
            // The width grows by 6 for each digit of the row count, over a base of 20: 500 rows
            // has 3 digits, giving 20 + 18 = 38. The constructor calls this; call it again when
            // the row count gains a digit.
            mKDSSheet.RowHeader.Columns[0].Width = 20 + mKDSSheet.RowCount.ToString().Length * 6;
        }

        /// <summary>
        /// PDF预览。
        /// </summary>
        public void PreviewInPDF()
        {
            // Builds a PrintInfo that writes a PDF straight into a new MemoryStream and assigns it
            // to the control's active sheet, which need not be this one; nothing is printed in
            // this method.
            PrintInfo printInfo = new PrintInfo();
            printInfo.PdfStream = new MemoryStream();
            printInfo.PrintToPdf = true;
            printInfo.PdfWriteTo = FarPoint.Win.Spread.PdfWriteTo.StreamDirectly;
            this.mWorkBook.KDSCtrl.ActiveSheet.PrintInfo = printInfo;
        }

        /// <summary>
        /// Recalculate and RecalculateAll hand straight to the Spread methods of the same names.
        /// </summary>
        public void Recalculate()
        {
            mKDSSheet.Recalculate();
        }

        public void RecalculateAll()
        {
            mKDSSheet.RecalculateAll();
        }

        /// <summary>
        /// 激活
        /// </summary>
        public bool Active()
        {
            return true;
        }
        /// <summary>
        /// 复制
        /// </summary>
        public bool Copy()
        {
            // Copies the current selection to the clipboard through Spread with
            // ClipboardCopyOptions.All; always returns true.
            mKDSSheet.ClipboardCopy(FarPoint.Win.Spread.ClipboardCopyOptions.All);
            return true;
        }
        /// <summary>
        /// 剪切
        /// </summary>
        public bool Cut(bool issample)
        {
            // The whole workbook selection is checked first: any locked cell makes Cut return
            // false before anything changes. Each cell with a Tag is recorded under a "row:col"
            // key counted from the active cell. Example: active cell 5,2 and selection rows 5 to
            // 6, columns 2 to 3, with a tag at 6,3, gives the key "6:3".
            int rowIndex = mWorkBook.ActiveCell.RowIndex;
            int columnIndex = mWorkBook.ActiveCell.ColumnIndex;
            int rowStart = mWorkBook.Selection.RowIndex;
            int rowEnd = mWorkBook.Selection.RowIndex2;
            int colStart = mWorkBook.Selection.ColumnIndex;
            int colEnd = mWorkBook.Selection.ColumnIndex2;

            var dctItemFormula = new Dictionary<string, object>();

            //判断选中区域是否被锁定或者存在报表公式
            for (int i = rowStart; i <= rowEnd; i++)
            {
                for (int j = colStart; j <= colEnd; j++)
                {
                    if (mKDSSheet.Cells[i, j].Locked)
                    {
                        return false;
                    }
                    if (mKDSSheet.Cells[i, j].Tag != null)
                    {
                        var currPos = string.Format("{0}:{1}", rowIndex + (i - rowStart), columnIndex + (j - colStart));
                        dctItemFormula[currPos] = string.Empty;
                    }
                }
            }

            //存储报表公式，撤销需要恢复
            mWorkBook.PerformCellRangeCutUndoAction(dctItemFormula, issample);

            // Preferred sizes are measured after the undo action; widths under 60 and heights
            // under 20 are raised to those minimums, e.g. a preferred width of 45 becomes 60 while
            // 72 stays 72.
            float prefcolwidth = mWorkBook.Selection.GetPreferredColumnWidth();
            float prefrowheight = mWorkBook.Selection.GetPreferredRowHeight();

            if (prefcolwidth > 60f)
            {
                mWorkBook.Selection.ColumnWidth = prefcolwidth;
            }
            else
            {
                mWorkBook.Selection.ColumnWidth = 60f;
            }
            if (prefrowheight > 20f)
            {
                mWorkBook.Selection.RowHeight = prefrowheight;
            }
            else
            {
                mWorkBook.Selection.RowHeight = 20f;
            }
            return true;
        }
        /// <summary>
        /// 粘贴 1、选择性粘贴(填充公式和格式、粘贴数值和格式、仅粘贴文本和样式) 2、通过粘贴框的粘贴 3、普通粘贴
        /// </summary>
        public bool Paste(KDSEnums.enuPasteType pasteOption, bool issample)
        {
            // Formulas, Formatting, Values and the default path use Spread's
            // ClipboardPasteUndoAction through the control's UndoManager, so the paste can be
            // undone. FormatBrush and PasteFormatAndFormula go to workbook helpers, and PasteAll
            // uses PasteIncludeItemFormula without item formulas. Always returns true.
            FarPoint.Win.Spread.UndoRedo.ClipboardPasteUndoAction paste;
            switch (pasteOption)
            {
                case KDSEnums.enuPasteType.PasteFormula:
                    {
                        //粘貼公式
                        paste = new FarPoint.Win.Spread.UndoRedo.ClipboardPasteUndoAction(FarPoint.Win.Spread.ClipboardPasteOptions.Formulas);
                        mWorkBook.KDSCtrl.UndoManager.PerformUndoAction(paste);

                        break;
                    }
                case KDSEnums.enuPasteType.PasteFormat:
                    {
                        //粘贴样式
                        paste = new FarPoint.Win.Spread.UndoRedo.ClipboardPasteUndoAction(FarPoint.Win.Spread.ClipboardPasteOptions.Formatting);
                        mWorkBook.KDSCtrl.UndoManager.PerformUndoAction(paste);

                        break;
                    }
                case KDSEnums.enuPasteType.PasteValue:
                    {
                        //粘贴数值
                        paste = new FarPoint.Win.Spread.UndoRedo.ClipboardPasteUndoAction(FarPoint.Win.Spread.ClipboardPasteOptions.Values);
                        mWorkBook.KDSCtrl.UndoManager.PerformUndoAction(paste);

                        break;
                    }
                case KDSEnums.enuPasteType.FormatBrush:
                    {
                        //粘贴数值和格式
                        mWorkBook.PerformValuesAndFormatsUndoAction(issample);
                        break;
                    }
                case KDSEnums.enuPasteType.PasteFormatAndFormula:
                    {
                        //粘貼公式和格式
                        mWorkBook.PerofrmFormulasAndFormatsUndoAction(issample);
                        break;
                    }
                case KDSEnums.enuPasteType.PasteAll:
                    {
                        //全部粘贴，不包含取数公式
                        PasteIncludeItemFormula(KDSEnums.enuPasteType.PasteAll, issample, false);
                        break;
                    }
                default:
                    {
                        //普通粘贴
                        paste = new FarPoint.Win.Spread.UndoRedo.ClipboardPasteUndoAction(FarPoint.Win.Spread.ClipboardPasteOptions.All);
                        mWorkBook.KDSCtrl.UndoManager.PerformUndoAction(paste);

                        break;
                    }
            }
            return true;
        }

        /// <summary>
        /// 重置选定区域的背景色
        /// </summary>
        private void ResetBackColor()
        {
            // Reads the workbook's DctItemFormula keys as "row:col" offsets and resets the back
            // color of each cell at the active cell plus that offset; e.g. active cell 3,1 and key
            // "2:0" reset cell 5,1. A key that is not two integers makes Convert throw.
            int rowIndex = mWorkBook.ActiveCell.RowIndex;
            int columnIndex = mWorkBook.ActiveCell.ColumnIndex;
            var dctItemFormula = mWorkBook.DctItemFormula;
            if (dctItemFormula.Count > 0)
            {
                foreach (var kvp in dctItemFormula)
                {
                    var offset = kvp.Key.Split(':');
                    int row = Convert.ToInt32(offset[0]);
                    int col = Convert.ToInt32(offset[1]);
                    mKDSSheet.Cells[rowIndex + row, columnIndex + col].ResetBackColor();
                }
            }
        }

        /// <summary>
        /// 指定粘贴选项，是否包含公式
        /// </summary>
        /// <returns></returns>
        public bool PasteIncludeItemFormula(KDSEnums.enuPasteType pasteOption, bool isSample, bool includeItemFormula = true)
        {
            // Switches to Manual so that each cell the paste writes returns early in
            // CellDataChanged, runs the paste-special undo action, then restores the previous
            // mode. includeItemFormula is passed to the action, and the result is always true.
            KDSEnums.CalculationMode tmpFormulaMode = this.CalculationMode;
            this.CalculationMode = KDSEnums.CalculationMode.Manual;

            //进行pastespecial
            KDSUndoAction.CellRangePasteSpecialUndoAction act = new KDSUndoAction.CellRangePasteSpecialUndoAction(includeItemFormula);
            mWorkBook.KDSCtrl.UndoManager.PerformUndoAction(act);

            //驳回到原始的公式计算方式
            this.CalculationMode = tmpFormulaMode;
            return true;
        }

        /// <summary>
        /// 填充 向上，向下，向左，向右
        /// </summary>
        /// <param name="sFillDirection"></param>
        public void FillRange(string sFillDirection)
        {
            // Fills only when no cell in the selection is merged. The direction must be exactly
            // "Down", "Right", "Up" or "Left"; any other text does nothing. A partly or fully
            // merged selection shows a localized message instead.
            if (this.SelectionMergedStatus == KDSEnums.SelectionMergedStatus.NoMerged)
            {
                switch (sFillDirection)
                {
                    case "Down":
                        mWorkBook.PerformFillRangeUndoAction(FarPoint.Win.Spread.FillDirection.Down);
                        break;
                    case "Right":
                        mWorkBook.PerformFillRangeUndoAction(FarPoint.Win.Spread.FillDirection.Right);
                        break;
                    case "Up":
                        mWorkBook.PerformFillRangeUndoAction(FarPoint.Win.Spread.FillDirection.Up);
                        break;
                    case "Left":
                        mWorkBook.PerformFillRangeUndoAction(FarPoint.Win.Spread.FillDirection.Left);
                        break;
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(ResManager.LoadKDString("选择区域存在合并的单元格，不允许进行填充。", "002414030020985", SubSystemType.WinForm), ResManager.LoadKDString("金蝶提示", "002414030003082", SubSystemType.WinForm));
            }
        }


        #region 插入/删除行/列
        /// <summary>
        /// 插入行
        /// </summary>
        public void InsertRow()
        {
            // Adds a row through the active Row object; DeletRow removes the active row the same
            // way.
            Row currRow = KDSSheet.ActiveRow;
            currRow.Add();
        }

        /// <summary>
        /// 删除行
        /// </summary>
        public void DeletRow()
        {
            Row currRow = KDSSheet.ActiveRow;
            currRow.Remove();
        }

        /// <summary>
        /// 删除行
        /// </summary>
        /// <param name="rowIndex"></param>
        public void DeleteRow(int rowIndex)
        {
            // Removes one row at rowIndex; the overload below removes rowCount rows starting
            // there.
            Row currRow = KDSSheet.Rows[rowIndex];
            KDSSheet.RemoveRows(rowIndex, 1);
        }

        public void DeleteRow(int rowIndex, int rowCount)
        {
            Row currRow = KDSSheet.Rows[rowIndex];
            KDSSheet.RemoveRows(rowIndex, rowCount);
        }

        /// <summary>
        /// 插入列
        /// </summary>
        public void InsertCol()
        {
            // Adds a column through the active Column object; DeleteCol removes the active column
            // the same way.
            Column currColumn = KDSSheet.ActiveColumn;
            currColumn.Add();
        }

        /// <summary>
        /// 删除列
        /// </summary>
        public void DeleteCol()
        {
            Column currColumn = KDSSheet.ActiveColumn;
            currColumn.Remove();

        }

        /// <summary>
        /// 删除列
        /// </summary>
        /// <param name="colIndex"></param>
        public void DeleteCol(int colIndex, int colCount)
        {
            KDSSheet.RemoveColumns(colIndex, colCount);
        }
        #endregion

        /// <summary>
        /// 计算
        /// </summary>
        public void Calculate()
        {
        }

        #region 保护与解锁
        public bool Protect(string Password,
            object DrawingObjects,
            object Contents,
            object Scenarios,
            object UserInterfaceOnly,
            bool AllowFormattingCells,
            bool AllowFormattingColumns,
            bool AllowFormattingRows,
            bool AllowInsertingColumns,
            bool AllowInsertingRows,
            bool AllowInsertingHyperlinks,
            bool AllowDeletingColumns,
            bool AllowDeletingRows,
            bool AllowSorting,
            bool AllowFiltering,
            bool AllowUsingPivotTables)
        {
            return true;
        }
        public bool Unprotect(String Password)
        {
            return true;
        }
        #endregion

        #region 打印和预览
        /// <summary>
        /// 打印
        /// </summary>
        public void Print(bool isShowColor)
        {
            // A separate KDSWorkBook instance is used only for its locked-cell style helpers. The
            // locked style is cleared before printing and put back afterwards, both with
            // isShowColor, so PrintSheet runs between the two calls. The whole sheet is printed
            // with the print dialog shown.
            KDSWorkBook workBook = new KDSWorkBook();
            workBook.ClearLockedCellStyle(mKDSSheet, isShowColor);

            mKDSSheet.PrintInfo.PrintType = FarPoint.Win.Spread.PrintType.All;
            mKDSSheet.PrintInfo.Preview = false;
            mKDSSheet.PrintInfo.ShowPrintDialog = true;
            mKDSSheet.FpSpread.PrintSheet(mKDSSheet);
            workBook.ResetLockedCellStyle(mKDSSheet, isShowColor);
        }
        /// <summary>
        /// 打印预览
        /// </summary>
        public void PrintPreview(bool isShowColor)
        {
            // Same steps as Print, with Preview set to true.
            KDSWorkBook workBook = new KDSWorkBook();
            workBook.ClearLockedCellStyle(mKDSSheet, isShowColor);

            mKDSSheet.PrintInfo.PrintType = FarPoint.Win.Spread.PrintType.All;
            mKDSSheet.PrintInfo.Preview = true;
            mKDSSheet.PrintInfo.ShowPrintDialog = true;
            mKDSSheet.FpSpread.PrintSheet(mKDSSheet);
            workBook.ResetLockedCellStyle(mKDSSheet, isShowColor);
        }
        #endregion
        public override string ToString()
        {
            // Returns the Tag only when it is a string; when Tag holds the settings dictionary
            // this gives null.
            return mKDSSheet.Tag as string;
        }

        /// <summary>
        /// 获取报表表格的货币单位
        /// </summary>
        /// <returns></returns>
        public string GetCurrUnitName()
        {
            string currUnitName = "";
            // Maps the FCurrUnit codes 1, 3, 4 and 6 to localized unit names loaded from
            // resources; any other code gets the same name as code 1.
            switch (FCurrUnit)
            {
                case 1:
                    currUnitName = ResManager.LoadKDString("元", "002414030022493", SubSystemType.WinForm);
                    break;
                case 3:
                    currUnitName = ResManager.LoadKDString("千元", "002414030020986", SubSystemType.WinForm);
                    break;
                case 4:
                    currUnitName = ResManager.LoadKDString("万元", "002414030020987", SubSystemType.WinForm);
                    break;
                case 6:
                    currUnitName = ResManager.LoadKDString("百万元", "002414030020988", SubSystemType.WinForm);
                    break;
                default:
                    currUnitName = ResManager.LoadKDString("元", "002414030022493", SubSystemType.WinForm);
                    break;
            }
            return currUnitName;
        }


        #region 锁定区域功能相关（冻结行列）

        public void LockSplitLine(int row, int column)
        {
            // Freezes the first row rows and column columns and paints them silver. Rows[0, row -
            // 1] takes first and last indices, so row 2 paints rows 0 and 1.
            mKDSSheet.FrozenRowCount = row;
            mKDSSheet.FrozenColumnCount = column;

            mKDSSheet.Rows[0, row - 1].BackColor = System.Drawing.Color.Silver;
            mKDSSheet.Columns[0, column - 1].BackColor = System.Drawing.Color.Silver;
        }

        public void UnLockSplitLine()
        {
            // The colors are reset while FrozenRowCount and FrozenColumnCount still hold the old
            // counts; zeroing the counts first would lose which rows and columns to repaint. They
            // go back to white, not to any earlier color.
            mKDSSheet.Rows[0, this.FrozenRowCount - 1].BackColor = Color.White;
            mKDSSheet.Columns[0, this.FrozenColumnCount - 1].BackColor = Color.White;

            mKDSSheet.FrozenRowCount = 0;
            mKDSSheet.FrozenColumnCount = 0;

        }

        #endregion


        #region 设置行高列宽功能、行显示、列显示、移动数据位置、插入行列、复制数据到其他单元格、清除单元格格式和数据等

        /// <summary>
        /// 设置选中列的宽度
        /// </summary>
        /// <param name="value"></param>
        public void SetColumnWidth(int value)
        {
            // Applies the width to every column from the first to the last selected one through a
            // workbook undo action.
            int beginCol = mWorkBook.Selection.ColumnIndex;
            int endCol = mWorkBook.Selection.ColumnIndex2;
            mWorkBook.PerformColumnResizeUndoAction(beginCol, endCol, value);
        }

        /// <summary>
        /// 设置选中行的高度
        /// </summary>
        /// <param name="value"></param>
        public void SetRowHeight(int value)
        {
            // Same as SetColumnWidth, for the heights of the selected rows.
            int beginRow = mWorkBook.Selection.RowIndex;
            int endRow = mWorkBook.Selection.RowIndex2;
            mWorkBook.PerformRowResizeUndoAction(beginRow, endRow, value);
        }

        public void SetRowVisible(int rowIndex, int rowIndex2, bool value)
        {

            // Both indices are inclusive, e.g. 3 and 5 hide or show rows 3, 4 and 5;
            // SetColumnVisible works the same way for columns.
            mKDSSheet.Rows[rowIndex, rowIndex2].Visible = value;
        }
        public void SetColumnVisible(int colIndex, int colIndex2, bool value)
        {
            mKDSSheet.Columns[colIndex, colIndex2].Visible = value;
        }

        public void MoveRange(int fromRow, int fromColumn, int toRow, int toColumn, int rowCount, int columnCount, bool dataOnly)
        {
            // MoveRange, InsertRows, CopyRange and the row and column helpers further on hand
            // their arguments unchanged to the Spread methods they call.
            mKDSSheet.MoveRange(fromRow, fromColumn, toRow, toColumn, rowCount, columnCount, dataOnly);
        }
        public void InsertRows(int row, int count)
        {
            mKDSSheet.AddRows(row, count);
        }


        public void CopyRange(int fromRow, int fromColumn, int toRow, int toColumn, int rowCount, int columnCount, bool dataOnly)
        {
            mKDSSheet.CopyRange(fromRow, fromColumn, toRow, toColumn, rowCount, columnCount, dataOnly);
        }


        //拼取公式字符串
        #region 单元格公式操作
        /// <summary>
        /// 向单元格填充公式，需要拼接参数
        /// </summary>
        public void FillCellFormula(int row, int col, string strSelectFormula, string strFormulaExpress, string strFormulaParams)
        {
            // Three steps: the expression is split into tokens, each bracketed item is replaced by
            // a call to the selected formula built from strFormulaParams, and the joined text is
            // set on the cell. SetFormula clears the cell's formula if Spread rejects the result.
            var exprDetails = GetFormulaExprDetail(strFormulaExpress);
            string formula = BuildCellFormula(strSelectFormula, exprDetails, strFormulaParams);
            SetFormula(row, col, formula);
        }

        /// <summary>
        /// 根据公式内容，构建公式字符串
        /// </summary>
        /// <param name="strSelectFormula"></param>
        /// <param name="strFormulaParams"></param>
        /// <returns></returns>
        private string BuildCellFormula(string strSelectFormula, List<string> exprDetails, string strFormulaParams)
        {
            // The template from GetOneCellFormula has a "$$" slot for the item; each "[x]" token
            // adds a copy with x in the slot, and every other token is copied as is. Example: Acct
            // with parameters a,b,c,d,e,f and expression "[1001]+[1002]" gives
            // Acct("a","1001","b","c",d,e,f)+Acct("a","1002","b","c",d,e,f). An unknown formula
            // name gives an empty template, so only operators and numbers remain.
            string[] paramValues = strFormulaParams.Split(',');
            string tempFormula = GetOneCellFormula(strSelectFormula, paramValues);
            StringBuilder cellFormula = new StringBuilder();
            foreach (string item in exprDetails)
            {
                if (item.StartsWith("["))
                {
                    var param = item.Trim('[', ']');
                    cellFormula.Append(tempFormula.Replace("$$", param));
                }
                else
                {
                    cellFormula.Append(item);
                }
            }
            return cellFormula.ToString();
        }

        /// <summary>
        /// 根据公式单条公式内容，构建公式字符串，该处逻辑缺少范围的指定
        /// </summary>
        /// <param name="strSelectFormula"></param>
        /// <param name="paramValues"></param>
        /// <returns></returns>
        private string GetOneCellFormula(string strSelectFormula, string[] paramValues)
        {
            // Builds one call with "$$" where the item goes. Parameters are picked by index, so
            // strFormulaParams must hold at least six values for Acct and AcctCash and at least
            // ten for the item formulas. CR_AcctItem, AcctItemHzs and AcctItemHbs also add the
            // last value, and the Hzs and Hbs forms end with a fixed "N". Any other name returns
            // "".
            string result = "";
            string itemPlaceholder = "$$";
            switch (strSelectFormula)
            {
                case "Acct":   //table中含有BalanceType
                case "AcctCash":
                    //=Acct("1403.01",$$,"BM000171","1","2","1") 目前多一个梯度深度
                    result = string.Format("{0}(\"{1}\",\"{2}\",\"{3}\",\"{4}\",{5},{6},{7})", strSelectFormula, paramValues[0], itemPlaceholder, paramValues[1], paramValues[2], paramValues[3], paramValues[4], paramValues[5]);
                    break;
                case "AcctItem":
                    // Argument order here: values 6 and 7, an empty argument, the item, values 8,
                    // 2, 9 and 1 quoted, then values 3, 4 and 5 unquoted.
                    result = string.Format("{0}(\"{1}\",\"{2}\",\"\",\"{3}\",\"{4}\",\"{5}\",\"{6}\",\"{7}\",{8},{9},{10})", strSelectFormula, paramValues[6], paramValues[7], itemPlaceholder, paramValues[8], paramValues[2], paramValues[9], paramValues[1], paramValues[3], paramValues[4], paramValues[5]);
                    break;
                case "AMBItem":
                    result = string.Format("{0}(\"{1}\",\"{2}\",\"\",\"\",\"False\",\"{3}\",\"{4}\",\"{5}\",\"{6}\",\"{7}\",{8},{9},{10})", strSelectFormula, paramValues[6], paramValues[7], itemPlaceholder, paramValues[8], paramValues[2], paramValues[9], paramValues[1], paramValues[3], paramValues[4], paramValues[5]);
                    break;
                case "CR_AcctItem":
                    result = string.Format("{0}(\"{1}\",\"{2}\",\"{3}\",\"{4}\",\"{5}\",\"{6}\",\"{7}\",{8},{9},{10},\"{11}\")", strSelectFormula, paramValues[6], paramValues[7], itemPlaceholder, paramValues[8], paramValues[2], paramValues[9], paramValues[1], paramValues[3], paramValues[4], paramValues[5], paramValues[paramValues.Length - 1]);
                    break;
                case "AcctItemHzs":
                    result = string.Format("{0}(\"{1}\",\"{2}\",\"{3}\",\"{4}\",\"{5}\",\"{6}\",\"{7}\",{8},{9},\"{10}\",\"{11}\")", strSelectFormula, paramValues[6], paramValues[7], itemPlaceholder, paramValues[8], paramValues[2], paramValues[9], paramValues[1], paramValues[3], paramValues[4], paramValues[paramValues.Length - 1], "N");
                    break;
                case "AcctItemHbs":
                    result = string.Format("{0}(\"{1}\",\"{2}\",\"{3}\",\"{4}\",\"{5}\",\"{6}\",\"{7}\",{8},{9},\"{10}\",\"{11}\")", strSelectFormula, paramValues[6], paramValues[7], itemPlaceholder, paramValues[8], paramValues[2], paramValues[9], paramValues[1], paramValues[3], paramValues[4], paramValues[paramValues.Length - 1], "N");
                    break;
                default:
                    break;
            }
            return result;
        }
        /// <summary>
        /// 公式解析
        /// </summary>
        /// <param name="itemExpression"></param>
        /// <returns></returns>
        private List<string> GetFormulaExprDetail(string itemExpression)
        {
            // Keeps only three kinds of token: a bracketed item taken whole, any single character
            // among : , + - * / ( ), and runs of digits. Everything else, such as letters or
            // spaces outside brackets, is dropped. Example: "[1001] + 2*([1002])" gives "[1001]",
            // "+", "2", "*", "(", "[1002]", ")".
            MatchCollection matches = Regex.Matches(itemExpression, @"(\[(?<param>.+?)\])|[:,+,\-,*,/,\(,\)]|\d+");
            var tokens = new List<string>();
            foreach (Match item in matches)
            {
                tokens.Add(item.Value);
            }
            return tokens;
        }

        /// <summary>
        /// True only for + - * /; parentheses, ":" and "," and numbers are not operators.
        /// </summary>
        private bool IsOperatorSymbol(string token)
        {
            //运算符包括加、减、乘、除
            if (token.Equals("+") || token.Equals("-") || token.Equals("*") || token.Equals("/"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 自动填充合计公式
        /// </summary>
        /// <param name="dctSumFormula"></param>
        /// <param name="itemFormulaName"></param>
        /// <param name="batchFillDirection">对行还是对列批量</param>
        public void FillSumFormula(Dictionary<string, string> dctSumFormula, string itemFormulaName, KDSEnums.KDBatchFillDirection batchFillDirection = KDSEnums.KDBatchFillDirection.ByRow)
        {
            // Each key is "row|col|options": the target cell's position and a comma-separated
            // option string used to build item-formula text; the value is the sum expression. Each
            // bracketed item becomes the address of a cell whose Tag holds the matching item
            // formula, and the rebuilt formula is set on the target. An item without a match is
            // dropped together with a neighbouring operator.
            foreach (var item in dctSumFormula)
            {
                var positions = item.Key.Split('|');
                var row = Convert.ToInt32(positions[0]);
                var col = Convert.ToInt32(positions[1]);
                var strSelectFormulaMerge = positions[2];

                var exprDetails = GetFormulaExprDetail(item.Value);
                List<string> itemFormulas = new List<string>();
                //区分+()的情况，不要末尾为(的或者例如,,,或++或者()这样的
                foreach (string expr in exprDetails)
                {
                    // When an operator or ")" arrives, a trailing operator is dropped first; the
                    // token is then added unless the list is empty or ends with "(", and a ")"
                    // right after "(" removes that "(". Example "[A]+[B]+[C]" with B unmatched and
                    // A, C found at C5 and C7: C5, +, B skipped, the second + replaces the first,
                    // C7, giving C5+C7. "([B])" with B unmatched leaves nothing.
                    if (IsOperatorSymbol(expr) || expr == ")")
                    {
                        if (itemFormulas.Count > 0 && IsOperatorSymbol(itemFormulas[itemFormulas.Count - 1]))
                        {
                            itemFormulas.RemoveAt(itemFormulas.Count - 1);
                        }
                        if (itemFormulas.Count > 0)
                        {
                            if (itemFormulas.Last() == "(")
                            {
                                if (expr == ")")
                                {
                                    itemFormulas.RemoveAt(itemFormulas.Count - 1);
                                }
                            }
                            else
                            {
                                itemFormulas.Add(expr);
                            }
                        }
                    }
                    else if (expr.StartsWith("["))
                    {
                        string pos = string.Empty;
                        var itemNumber = expr.Trim('[', ']');

                        // The name is compared upper-cased, but the search text uses
                        // itemFormulaName as passed.
                        switch (itemFormulaName.ToUpperInvariant())
                        {
                            // The item number replaces the fifth option value, index 4, and the
                            // search text is name(options). strSelectFormulaMerge keeps the
                            // change, but each later item overwrites the same slot. The option
                            // string needs at least five values.
                            case "SDITEM":
                                var paramValues = strSelectFormulaMerge.Split(',');
                                paramValues[4] = itemNumber;
                                strSelectFormulaMerge = string.Join(",", paramValues);
                                pos = this.GetCellAddressByItemFormula(itemFormulaName + "(" + strSelectFormulaMerge + ")", "");
                                break;
                            // The search text is name(itemNumber,options), looked for in tags
                            // across the whole sheet.
                            case "ITEM":
                            case "SFITEM":
                            case "GZDGITEM":
                                pos = this.GetCellAddressByItemFormula(itemFormulaName + "(" + itemNumber + "," + strSelectFormulaMerge + ")", "");
                                break;
                            case "DITEM":
                                // Uses the target cell's own Tag, split on "$" into formula text
                                // and JSON options, so it must have a part after the "$". The
                                // first argument is swapped for the item number, e.g.
                                // "DItem(100,A)" with item 200 becomes "DItem(200,A)". The search
                                // stays on the target's row for ByRow, or on its column otherwise,
                                // and also requires DimensionValueIds when the options have them.
                                // A target with no Tag adds nothing.
                                FarPoint.Win.Spread.Cell cell = this.KDSSheet.Cells[row, col];
                                if (cell.Tag != null)
                                {
                                    var tag = Convert.ToString(cell.Tag);
                                    var tagsplit = tag.Split(new string[] { "$" }, StringSplitOptions.RemoveEmptyEntries);
                                    var currFormula = tagsplit[0];
                                    var bracketIndex = currFormula.IndexOf("(");
                                    if (bracketIndex > 0)
                                    {
                                        var commaIndex = currFormula.IndexOf(",");
                                        if (commaIndex > 0)
                                        {
                                            currFormula = currFormula.Remove(bracketIndex + 1, commaIndex - bracketIndex - 1).Insert(bracketIndex + 1, itemNumber);
                                        }
                                    }
                                    var currOption = KDObjectConverter.DeserializeObject<JSONObject>(tagsplit[1].ToString());
                                    string dimensionValueIds = string.Empty;
                                    if (currOption.ContainsKey("DimensionValueIds"))
                                    {
                                        dimensionValueIds = currOption["DimensionValueIds"].ToString();
                                    }
                                    if (batchFillDirection == KDSEnums.KDBatchFillDirection.ByRow)
                                    {
                                        pos = this.GetCellAddressByItemFormulaOnRow(currFormula, dimensionValueIds, row);
                                    }
                                    else
                                    {
                                        pos = this.GetCellAddressByItemFormulaOnColumn(currFormula, dimensionValueIds, col);
                                    }
                                }
                                break;
                        }
                        // Other names, and items with no matching cell, leave pos empty, so the
                        // token is skipped.
                        if (!string.IsNullOrWhiteSpace(pos))
                        {
                            itemFormulas.Add(pos);
                        }
                    }
                    else
                    {
                        itemFormulas.Add(expr);
                    }
                }
                string strFormula = string.Empty;
                // Only one trailing operator or "(" is removed. An empty list gives "", which
                // clears the target's formula.
                if (itemFormulas.Count > 0)
                {
                    //移除最后一个运算符
                    if (IsOperatorSymbol(itemFormulas.Last()) || itemFormulas.Last() == "(")
                    {
                        itemFormulas.RemoveAt(itemFormulas.Count - 1);
                    }
                    itemFormulas.ForEach(delegate (string s)
                    {
                        strFormula += s;
                    });
                }
                this.SetFormula(row, col, strFormula);
            }
        }

        /// <summary>
        /// 根据取数公式在整张表中查找单元格，返回对应的单元格地址
        /// </summary>
        /// <param name="strItemFormula"></param>
        /// <returns></returns>
        private string GetCellAddressByItemFormula(string strItemFormula, string dimensionValueIds)
        {
            // Scans from the last row and column backwards, so when several tags match, the match
            // in the lowest row, rightmost within that row, wins. A match is a plain,
            // case-sensitive substring test on string tags; when dimensionValueIds is given the
            // tag must contain it as well. Returns "" with no match.
            for (int row = (RowCount - 1); row >= 0; row--)
            {
                for (int col = (ColumnCount - 1); col >= 0; col--)
                {
                    String findTag = KDSSheet.Cells[row, col].Tag as String;
                    if (!string.IsNullOrWhiteSpace(findTag))
                    {
                        if (!string.IsNullOrEmpty(dimensionValueIds))
                        {
                            if (findTag.Contains(strItemFormula) && findTag.Contains(dimensionValueIds))
                            {
                                return GetCellAddress(row, col);
                            }
                        }
                        else
                        {
                            if (findTag.Contains(strItemFormula))
                            {
                                return GetCellAddress(row, col);
                            }
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// 根据指定列的取数公式查找那些列的公式是对其进行合计的，返回对应的单元格地址
        /// </summary>
        /// <param name="strItemFormula"></param>
        /// <returns></returns>
        private string GetCellAddressByItemFormulaOnColumn(string strItemFormula, string dimensionValueIds, int colIndex)
        {
            // Same matching as GetCellAddressByItemFormula, limited to column colIndex, bottom row
            // first.
            for (int row = (RowCount - 1); row >= 0; row--)
            {
                String findTag = KDSSheet.Cells[row, colIndex].Tag as String;
                if (!string.IsNullOrWhiteSpace(findTag))
                {
                    if (!string.IsNullOrEmpty(dimensionValueIds))
                    {
                        if (findTag.Contains(strItemFormula) && findTag.Contains(dimensionValueIds))
                        {
                            return GetCellAddress(row, colIndex);
                        }
                    }
                    else
                    {
                        if (findTag.Contains(strItemFormula))
                        {
                            return GetCellAddress(row, colIndex);
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// 根据指定行的取数公式查找那些行的公式是对其进行合计的，返回对应的单元格地址
        /// </summary>
        /// <param name="strItemFormula"></param>
        /// <returns></returns>
        private string GetCellAddressByItemFormulaOnRow(string strItemFormula, string dimensionValueIds, int rowIndex)
        {
            // Same matching, limited to row rowIndex, rightmost column first.
            for (int col = (ColumnCount - 1); col >= 0; col--)
            {
                String findTag = KDSSheet.Cells[rowIndex, col].Tag as String;
                if (!string.IsNullOrWhiteSpace(findTag))
                {
                    if (!string.IsNullOrEmpty(dimensionValueIds))
                    {
                        if (findTag.Contains(strItemFormula) && findTag.Contains(dimensionValueIds))
                        {
                            return GetCellAddress(rowIndex, col);
                        }
                    }
                    else
                    {
                        if (findTag.Contains(strItemFormula))
                        {
                            return GetCellAddress(rowIndex, col);
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// 判断单元格是否需要公式自动填充
        /// </summary>
        /// <param name="strItemDataSource"></param>
        /// <param name="selectFormula"></param>
        ///  <param name="cellFormula"></param>
        /// <returns></returns>
        public bool IsNeddFillCellFormula(string strItemDataSource, string selectFormula, string cellFormula)
        {
            // A blank cellFormula never needs filling. Otherwise the item data source code must
            // match the formula family: "1" for Acct, "2" for AcctCash, "3" for the item-based
            // formulas; any other formula name counts as needing a fill.
            bool isNeddFillCellFormula = true;
            if (string.IsNullOrWhiteSpace(cellFormula))
            {
                return false;
            }
            switch (selectFormula)
            {
                case "Acct":
                    isNeddFillCellFormula = strItemDataSource == "1";
                    break;
                case "AcctCash":
                    isNeddFillCellFormula = strItemDataSource == "2";
                    break;
                case "AcctItem":
                case "AMBItem":
                case "CR_AcctItem":   //向客户取数
                case "AcctItemHzs":
                case "AcctItemHbs":
                    isNeddFillCellFormula = strItemDataSource == "3";
                    break;
                default:
                    break;
            }
            return isNeddFillCellFormula;
        }
        #endregion

        public void RemoveRows(int row, int count)
        {
            mKDSSheet.RemoveRows(row, count);
        }
        public void InsertColumns(int column, int count)
        {
            mKDSSheet.AddColumns(column, count);
        }
        public void RemoveColumns(int column, int count)
        {
            mKDSSheet.RemoveColumns(column, count);
        }

        /// <summary>
        /// Like the other single-cell accessors below, checks with KDCellRange.IsValidRange that
        /// the cell lies inside the sheet; getters return "" outside it, and setters ignore
        /// out-of-range cells.
        /// </summary>
        public string GetText(int row, int column)
        {
            KDCellRange range = new KDCellRange(row, column, 1, 1);
            if (range.KDSCellRange.IsValidRange(mKDSSheet))
            {
                return mKDSSheet.GetText(row, column);
            }
            return "";
        }
        public void SetText(int rowIndex, int colIndex, string value)
        {
            KDCellRange range = new KDCellRange(rowIndex, colIndex, 1, 1);
            if (range.KDSCellRange.IsValidRange(mKDSSheet))
            {
                mKDSSheet.SetText(rowIndex, colIndex, value);
            }
        }

        /// <summary>
        /// 判断指定坐标的单元格是否有合法公式
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        public bool IsValidFormula(int row, int column)
        {
            // Valid means a non-blank formula whose value text does not start with "#", the mark
            // of error results such as the "#VALUE!" that CellDataChanged stores for array
            // results. An out-of-range cell reads "" for both and so is not valid.
            bool isValid = false;
            string currFormula = GetFormula(row, column);
            object currvalue = GetValue(row, column);
            string strvalue = currvalue == null ? "" : currvalue.ToString();
            if (!string.IsNullOrWhiteSpace(currFormula) && !strvalue.StartsWith("#"))
            {
                isValid = true;
            }
            return isValid;
        }

        /// <summary>
        /// Returns "" rather than null for a cell outside the sheet; the drag-fill methods skip
        /// such a neighbour because "" does not parse as a number.
        /// </summary>
        public object GetValue(int row, int column)
        {
            KDCellRange range = new KDCellRange(row, column, 1, 1);
            if (range.KDSCellRange.IsValidRange(mKDSSheet))
            {
                return mKDSSheet.GetValue(row, column);
            }
            return "";
        }
        /// <summary>
        /// Unlike GetValue, no range check is made here.
        /// </summary>
        public object[,] GetArray(int row, int column, int rowCount, int columnCount)
        {
            return mKDSSheet.GetArray(row, column, rowCount, columnCount);
        }
        public void SetValue(int rowIndex, int colIndex, object value)
        {
            var range = new KDCellRange(rowIndex, colIndex, 1, 1);
            if (range.KDSCellRange.IsValidRange(mKDSSheet))
            {
                // When the cell has a cell type, its editor's IsValid checks the value first. A
                // rejected value throws KDException naming the cell, whose row part is rowIndex +
                // 1 after the column text from Tools.ConvertFrom26, and the cell is left
                // unchanged.
                var cellType = mKDSSheet.Cells[rowIndex, colIndex].CellType;
                //如果值和单元格格式不兼容，则提示
                if (cellType != null)
                {
                    if (!((IEditor)cellType).IsValid(value))
                    {
                        string colName = Tools.ConvertFrom26(colIndex);
                        string cellAddr = string.Format("{0}{1}", colName, rowIndex + 1);
                        throw new KDException("", string.Format(ResManager.LoadKDString("{0}单元格内容与单元格格式不兼容。", "002414030033159", SubSystemType.WinForm), cellAddr));
                    }
                }

                mKDSSheet.SetValue(rowIndex, colIndex, value);
            }
        }

        public string GetFormula(int row, int column)
        {
            KDCellRange range = new KDCellRange(row, column, 1, 1);
            if (range.KDSCellRange.IsValidRange(mKDSSheet))
            {
                return mKDSSheet.GetFormula(row, column);
            }
            return "";
        }
        public void SetFormula(int rowIndex, int colIndex, string formula)
        {
            // A formula that Spread rejects with an exception is replaced by an empty formula, so
            // the cell ends with no formula; an exception from that second call is not caught.
            try
            {
                mKDSSheet.SetFormula(rowIndex, colIndex, formula);
            }
            catch (Exception err)
            {
                //公式语法正确，但函数内容错误
                mKDSSheet.SetFormula(rowIndex, colIndex, "");

            }
        }
        /// <summary>
        /// 清除sheet表的公式结果集 2013-01-09
        /// </summary>
        public void ClearSheetFormulaResult()
        {
            // Runs in Manual mode so the writes below are not evaluated in CellDataChanged, then
            // restores the mode. Only cells with a formula change: a null or text result becomes
            // "", any other result becomes 0, and the formulas stay.
            var tempCalculationMode = this.CalculationMode;
            this.CalculationMode = KDSEnums.CalculationMode.Manual;
            // DataModel builds a new wrapper on each read, so it is read once here.
            var dataModel = DataModel;
            for (int rowIndex = 0; rowIndex < dataModel.RowCount; rowIndex++)
            {
                for (int colIndex = 0; colIndex < dataModel.ColumnCount; colIndex++)
                {
                    var formula = dataModel.GetFormula(rowIndex, colIndex);
                    if (!string.IsNullOrWhiteSpace(formula))
                    {
                        var value = dataModel.GetValue(rowIndex, colIndex);
                        if (value == null || value.GetType() == typeof(string))
                        {
                            dataModel.SetValue(rowIndex, colIndex, "");
                        }
                        else
                        {
                            //如果公式的值不为null，或者不为string,全部显示为0（与K/3一致） #260902
                            dataModel.SetValue(rowIndex, colIndex, 0);
                        }
                    }
                }
            }
            this.CalculationMode = tempCalculationMode;
        }

        /// <summary>
        /// 清除当前报表中的取数公式 2013-01-09
        /// </summary>
        public void ClearSheetItemFormula()
        {
            // An item formula here is any tag whose text contains "Item(", case-sensitive, which
            // also matches names such as AcctItem( or DItem(; those tags are set to "" and other
            // tags are kept.
            object currTag = null;
            for (var rowIndex = 0; rowIndex < DataModel.RowCount; rowIndex++)
            {
                for (var colIndex = 0; colIndex < DataModel.ColumnCount; colIndex++)
                {
                    currTag = DataModel.DataModel.GetTag(rowIndex, colIndex);
                    string strCurrTag = currTag == null ? "" : currTag.ToString();
                    if (!string.IsNullOrWhiteSpace(strCurrTag) && strCurrTag.Contains("Item("))
                    {
                        DataModel.DataModel.SetTag(rowIndex, colIndex, "");
                    }

                }
            }
        }

        /// <summary>
        /// Returns the tag text only when it contains "Item("; any other tag, a null tag or an
        /// out-of-range cell gives "". SetItemFormula stores its text without that check.
        /// </summary>
        public string GetItemFormula(int row, int column)
        {
            KDCellRange range = new KDCellRange(row, column, 1, 1);
            if (range.KDSCellRange.IsValidRange(mKDSSheet))
            {
                if (mKDSSheet.GetTag(row, column) != null && Convert.ToString(mKDSSheet.GetTag(row, column)).Contains("Item("))
                {
                    return mKDSSheet.GetTag(row, column).ToString();
                }
                else
                {
                    return "";
                }
            }
            return "";
        }
        public void SetItemFormula(int rowIndex, int colIndex, string itemFormula)
        {
            KDCellRange range = new KDCellRange(rowIndex, colIndex, 1, 1);
            if (range.KDSCellRange.IsValidRange(mKDSSheet))
            {
                mKDSSheet.SetTag(rowIndex, colIndex, itemFormula);
            }
        }
        public object GetTag(int row, int column)
        {
            KDCellRange range = new KDCellRange(row, column, 1, 1);
            if (range.KDSCellRange.IsValidRange(mKDSSheet))
            {
                return mKDSSheet.GetTag(row, column);
            }
            return "";
        }

        /// <summary>
        /// In NoteModel display, a KDCellTag also becomes the shown value: its Item text, or Value
        /// when Item is blank. Other tag objects are only stored.
        /// </summary>
        public void SetTag(int row, int column, object newTag)
        {
            KDCellRange range = new KDCellRange(row, column, 1, 1);
            if (range.KDSCellRange.IsValidRange(mKDSSheet))
            {
                mKDSSheet.SetTag(row, column, newTag);
                if (newTag is KDCellTag && DisplayModel == KDSEnums.enumSheetDisplayModel.NoteModel)
                {
                    var tag = newTag as KDCellTag;
                    mKDSSheet.SetValue(row, column, string.IsNullOrWhiteSpace(tag.Item) ? tag.Value : tag.Item);
                }
            }
        }

        public string GetNote(int row, int column)
        {
            KDCellRange range = new KDCellRange(row, column, 1, 1);
            if (range.KDSCellRange.IsValidRange(mKDSSheet))
            {
                return mKDSSheet.GetNote(row, column);
            }
            return "";

        }
        public void SetNote(int rowIndex, int colIndex, string value)
        {
            KDCellRange range = new KDCellRange(rowIndex, colIndex, 1, 1);
            if (range.KDSCellRange.IsValidRange(mKDSSheet))
            {
                mKDSSheet.SetNote(rowIndex, colIndex, value);
            }
        }
        public void ClearRange(int row, int column, int rowCount, int columnCount, bool dataOnly)
        {
            mKDSSheet.ClearRange(row, column, rowCount, columnCount, dataOnly);
        }
        /// <summary>
        /// Clears every row and column; dataOnly is passed through to Spread's ClearRange.
        /// </summary>
        public void ClearSheet(bool dataOnly)
        {
            this.mKDSSheet.ClearRange(0, 0, this.mKDSSheet.RowCount, this.mKDSSheet.ColumnCount, dataOnly);
        }

        /// <summary>
        /// 获取单元格区域的属性集
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="strPerName"></param>
        /// <returns></returns>
        public Dictionary<string, object> GetCellRangProperty(int row, int column, int rowCount, int columnCount, string strPerName)
        {
            // Reads one public property, chosen by exact name, from each Cell in the block by
            // reflection, keyed "row:col" with absolute indices, e.g. row 2, column 3 gives "2:3".
            // A name that no Cell property has gives an empty dictionary. The result has the shape
            // SetCellRangePerperty expects, so the pair can save and restore one property.
            Dictionary<string, object> dctproperties = new Dictionary<string, object>();
            for (int i = row; i < row + rowCount; i++)
            {
                for (int j = column; j < column + columnCount; j++)
                {
                    FarPoint.Win.Spread.Cell cell = this.mKDSSheet.Cells[i, j];
                    System.Reflection.PropertyInfo[] properties = cell.GetType().GetProperties();
                    foreach (System.Reflection.PropertyInfo property in properties)
                    {
                        if (property.Name == strPerName)
                        {
                            dctproperties.Add(string.Format("{0}:{1}", i, j), property.GetValue(cell, null));
                            break;
                        }
                    }
                }
            }
            return dctproperties;
        }

        /// <summary>
        /// 为单元格设置属性集 批量
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="strPerName"></param>
        public void SetCellRangePerperty(int row, int column, int rowCount, int columnCount, string strPerName, Dictionary<string, object> dctProperties)
        {
            // Writes back values in the shape GetCellRangProperty returns. When the property
            // exists, dctProperties must hold a "row:col" key for every cell of the block, or the
            // lookup throws KeyNotFoundException; a value of the wrong type makes SetValue throw.
            for (int i = row; i < row + rowCount; i++)
            {
                for (int j = column; j < column + columnCount; j++)
                {
                    FarPoint.Win.Spread.Cell cell = this.mKDSSheet.Cells[i, j];
                    System.Reflection.PropertyInfo[] properties = cell.GetType().GetProperties();
                    foreach (System.Reflection.PropertyInfo property in properties)
                    {
                        if (property.Name == strPerName)
                        {
                            var setValue = dctProperties[string.Format("{0}:{1}", i, j)];
                            property.SetValue(cell, setValue, null);
                            break;
                        }
                    }

                }
            }

        }

        /// <summary>
        /// 清除公式
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <param name="rowCount"></param>
        /// <param name="columnCount"></param>
        /// <param name="clearValueToo">是否连同值一起清除</param>
        public void ClearFormulas(int row, int column, int rowCount, int columnCount, bool clearValueToo = false)
        {
            // Clears formulas in the block on the data model; ClearData runs on the same block
            // only when clearValueToo is true.
            DefaultSheetDataModel sheetDataModel = (DefaultSheetDataModel)mKDSSheet.Models.Data;
            sheetDataModel.ClearFormulas(row, column, rowCount, columnCount);
            if (clearValueToo)
            {
                sheetDataModel.ClearData(row, column, rowCount, columnCount);
            }
        }
        /// <summary>
        /// 清除样式
        /// </summary>
        public void ClearFormat(int row, int column, int rowCount, int columnCount)
        {
            // Clears style data for the block on the sheet's style model, which must be a
            // DefaultSheetStyleModel for the cast.
            DefaultSheetStyleModel sheetStyleModel = new DefaultSheetStyleModel();
            sheetStyleModel = (DefaultSheetStyleModel)mKDSSheet.Models.Style;
            sheetStyleModel.Clear(row, column, rowCount, columnCount);
        }
        /// <summary>
        /// 复制报表表
        /// </summary>
        public KDSWorkSheet CopySheet()
        {
            // Copies the sheet through Spread's XML serializer under the name CopySheet and wraps
            // the result in a new KDSWorkSheet on the same workbook; the constructor gives the
            // copy its own FSheetID and handlers. The copy is not added to any sheet collection
            // here.
            SheetView sheet = null;
            sheet = (SheetView)FarPoint.Win.Serializer.LoadObjectXml(mKDSSheet.GetType(), FarPoint.Win.Serializer.GetObjectXml(mKDSSheet, "CopySheet"), "CopySheet");
            return new KDSWorkSheet(this.mWorkBook, sheet);
        }
        public void SetActiveCell(int rowIndex, int colIndex)
        {
            mKDSSheet.SetActiveCell(rowIndex, colIndex);
        }
        public void SetActiveCell(int rowIndex, int colIndex, bool clearSelection)
        {
            mKDSSheet.SetActiveCell(rowIndex, colIndex, clearSelection);
        }
        public bool SortRows(int keyColumn, bool ascending, bool showIndicator)
        {
            return mKDSSheet.SortRows(keyColumn, ascending, showIndicator);
        }
        public bool SortColumns(int keyRow, bool ascending)
        {
            return mKDSSheet.SortColumns(keyRow, ascending);
        }
        public bool SortRange(int row, int column, int rowCount, int columnCount, bool byRows, bool ascending)
        {
            // Sorts with a single key at index 0, the given order and the default comparer; byRows
            // is passed through to Spread.
            FarPoint.Win.Spread.SortInfo[] sortInfo = new FarPoint.Win.Spread.SortInfo[1];
            sortInfo[0] = new FarPoint.Win.Spread.SortInfo(0, ascending, System.Collections.Comparer.Default);
            return mKDSSheet.SortRange(row, column, rowCount, columnCount, byRows, sortInfo);
        }
        public void AddSelection(int row, int column, int rowCount, int columnCount)
        {
            mKDSSheet.AddSelection(row, column, rowCount, columnCount);
        }
        public void RemoveSelection(int row, int column, int rowCount, int columnCount)
        {
            mKDSSheet.RemoveSelection(row, column, rowCount, columnCount);
        }
        public void ClearSelection()
        {
            mKDSSheet.ClearSelection();
        }

        public void AddKDSFunctionInfo(object cutomFunctionInfo)
        {
            if (cutomFunctionInfo != null)
            {
                var functionInfo = cutomFunctionInfo as FarPoint.CalcEngine.FunctionInfo;
                this.KDSSheet.AddCustomFunction(functionInfo);
            }
        }
        /// <summary>
        /// 添加自定义函数
        /// </summary>
        /// <param name="classFullName"></param>
        public void AddKDSFunctionInfo(string classFullName)
        {
            // Type.GetType must be able to resolve classFullName; an unknown name, or a type that
            // is not a FunctionInfo, adds nothing. CreateInstance needs a public parameterless
            // constructor on the type.
            System.Type type = System.Type.GetType(classFullName);
            if (type != null)
            {
                var currFunctionInfo = System.Activator.CreateInstance(type) as FarPoint.CalcEngine.FunctionInfo;

                if (currFunctionInfo != null)
                {

                    AddKDSFunctionInfo(currFunctionInfo);
                }
            }

        }

        /// <summary>
        /// 移除自定义函数
        /// </summary>
        public void ClearCustomFunctions()
        {
            this.KDSSheet.ClearCustomFunctions();
        }

        public KDRange GetRange(string cellAddress)
        {
            // Looks the cell up by address text and returns null when the lookup gives none.
            Cell cell = this.mKDSSheet.Cells[cellAddress];
            if (cell != null)
            {
                return new KDRange(this.KDSWorkBook, this, cell);
            }
            return null;
        }

        public KDRange GetRange(int row, int column)
        {
            Cell cell = this.mKDSSheet.Cells[row, column];
            if (cell != null)
            {
                return new KDRange(this.KDSWorkBook, this, cell);
            }
            return null;
        }
        /// <summary>
        /// 是否空的报表
        /// </summary>
        /// <returns></returns>
        public bool IsEmptySheet()
        {
            // True when the data model reports that it holds no data.
            return KDSSheet.Models.Data.IsEmpty();
        }
        /// <summary>
        /// 选中区域的合并单元格状态：无/独立合并/联合合并
        /// </summary>
        public Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.SelectionMergedStatus SelectionMergedStatus
        {
            get
            {
                // Scans the workbook selection and stops once it has seen both a merged cell,
                // meaning RowSpan or ColumnSpan above 1, and an unmerged one. Mixed gives
                // AssociatedMerged, only merged cells give UnionMerged, and only unmerged cells or
                // no selection give NoMerged.
                KDSEnums.SelectionMergedStatus currStatus = KDSEnums.SelectionMergedStatus.NoMerged;
                bool hasMerged = false;
                bool hasNotMerged = false;
                if (this.mWorkBook.Selection != null)
                {
                    int rowIndex = this.mWorkBook.Selection.RowIndex;
                    int columnIndex = this.mWorkBook.Selection.ColumnIndex;
                    int rowIndex2 = this.mWorkBook.Selection.RowIndex2;
                    int columnIndex2 = this.mWorkBook.Selection.ColumnIndex2;

                    for (int i = rowIndex; i <= rowIndex2; i++)
                    {
                        for (int j = columnIndex; j <= columnIndex2; j++)
                        {
                            if ((this.mKDSSheet.Cells[i, j].RowSpan > 1) | (this.mKDSSheet.Cells[i, j].ColumnSpan > 1))
                            {
                                hasMerged = true;
                            }
                            else
                            {
                                hasNotMerged = true;
                            }
                            if (hasMerged && hasNotMerged)
                            {
                                break;
                            }
                        }
                        if (hasMerged && hasNotMerged)
                        {
                            break;
                        }

                    }

                }

                if (hasMerged && hasNotMerged)
                {
                    currStatus = KDSEnums.SelectionMergedStatus.AssociatedMerged;
                }
                if (hasMerged && !hasNotMerged)
                {
                    currStatus = KDSEnums.SelectionMergedStatus.UnionMerged;
                }
                if (!hasMerged && hasNotMerged)
                {
                    currStatus = KDSEnums.SelectionMergedStatus.NoMerged;
                }
                return currStatus;

            }
        }

        public StyleInfo GetStyleInfo(int row, int column)
        {
            return KDSSheet.GetStyleInfo(row, column);
        }
        public void SetStyleInfo(int row, int column, StyleInfo info)
        {
            KDSSheet.SetStyleInfo(row, column, info);
        }


        public void CalcRange(string operation)
        {
            // Adds a result row or column: the selection is replaced by one a row taller when it
            // spans several rows, or else one a column wider when it spans several columns, and
            // the formulas go into that extra row or column. A single-cell selection is cleared
            // and not re-added.
            int beginRow = this.mWorkBook.Selection.RowIndex;
            int beginColumn = this.mWorkBook.Selection.ColumnIndex;
            int selectedRowCount = this.mWorkBook.Selection.RowCount;
            int selectedColumnCount = this.mWorkBook.Selection.ColumnCount;
            this.mWorkBook.ActiveSheet.ClearSelection();

            //保证选中区域高度、宽度大于1,以防选中的宽度或高度为1时出现值的重叠计算
            if (selectedRowCount > 1)
            {
                this.mWorkBook.ActiveSheet.AddSelection(beginRow, beginColumn, selectedRowCount + 1, selectedColumnCount);
            }
            else if (selectedColumnCount > 1)
            {
                this.mWorkBook.ActiveSheet.AddSelection(beginRow, beginColumn, selectedRowCount, selectedColumnCount + 1);
            }

            int rowIndex = this.mWorkBook.Selection.RowIndex;
            int rowIndex2 = this.mWorkBook.Selection.RowIndex2;
            int colIndex = this.mWorkBook.Selection.ColumnIndex;
            int colIndex2 = this.mWorkBook.Selection.ColumnIndex2;

            int rowCount = this.mWorkBook.Selection.RowCount;
            int colCount = this.mWorkBook.Selection.ColumnCount;
            switch (operation)
            {
                // Example: selecting row indices 2 to 4 in the column labelled B makes the
                // selection 2 to 5 and writes SUM(B3:B5) into row index 5; the row numbers in the
                // text are 1-based, so B3:B5 are the three selected cells. In the single-row case
                // the formula goes in the new last column and covers the columns before it. An
                // unknown operation writes nothing.
                case "Sum":
                    if (rowCount > 1)
                    {
                        for (int i = colIndex; i <= colIndex2; i++)
                        {
                            mKDSSheet.Cells[rowIndex2, i].Formula = "SUM(" + mKDSSheet.Columns[i].Label + (rowIndex + 1) + ":" + mKDSSheet.Columns[i].Label + rowIndex2 + ")";
                        }
                        break;
                    }
                    else
                    {
                        mKDSSheet.Cells[rowIndex, colIndex2].Formula = "SUM(" + mKDSSheet.Columns[colIndex].Label + (rowIndex + 1) + ":" + mKDSSheet.Columns[colIndex2 - 1].Label + (rowIndex + 1) + ")";
                        break;
                    }

                case "Average":
                    if (rowCount > 1)
                    {
                        for (int i = colIndex; i <= colIndex2; i++)
                        {
                            mKDSSheet.Cells[rowIndex2, i].Formula = "AVERAGE(" + mKDSSheet.Columns[i].Label + (rowIndex + 1) + ":" + mKDSSheet.Columns[i].Label + rowIndex2 + ")";
                        }
                        break;
                    }
                    else
                    {
                        mKDSSheet.Cells[rowIndex, colIndex2].Formula = "AVERAGE(" + mKDSSheet.Columns[colIndex].Label + (rowIndex + 1) + ":" + mKDSSheet.Columns[colIndex2 - 1].Label + (rowIndex + 1) + ")";
                        break;
                    }
                case "Count":
                    if (rowCount > 1)
                    {
                        for (int i = colIndex; i <= colIndex2; i++)
                        {
                            mKDSSheet.Cells[rowIndex2, i].Formula = "COUNT(" + mKDSSheet.Columns[i].Label + (rowIndex + 1) + ":" + mKDSSheet.Columns[i].Label + (rowIndex2) + ")";
                        }
                        break;
                    }
                    else
                    {
                        mKDSSheet.Cells[rowIndex, colIndex2].Formula = "COUNT(" + mKDSSheet.Columns[colIndex].Label + (rowIndex + 1) + ":" + mKDSSheet.Columns[colIndex2 - 1].Label + (rowIndex + 1) + ")";
                        break;
                    }
                case "Max":
                    if (rowCount > 1)
                    {
                        for (int i = colIndex; i <= colIndex2; i++)
                        {
                            mKDSSheet.Cells[rowIndex2, i].Formula = "MAX(" + mKDSSheet.Columns[i].Label + (rowIndex + 1) + ":" + mKDSSheet.Columns[i].Label + (rowIndex2) + ")";
                        }
                        break;
                    }
                    else
                    {
                        mKDSSheet.Cells[rowIndex, colIndex2].Formula = "MAX(" + mKDSSheet.Columns[colIndex].Label + (rowIndex + 1) + ":" + mKDSSheet.Columns[colIndex2 - 1].Label + (rowIndex + 1) + ")";
                        break;
                    }
                case "Min":
                    if (rowCount > 1)
                    {
                        for (int i = colIndex; i <= colIndex2; i++)
                        {
                            mKDSSheet.Cells[rowIndex2, i].Formula = "MIN(" + mKDSSheet.Columns[i].Label + (rowIndex + 1) + ":" + mKDSSheet.Columns[i].Label + (rowIndex2) + ")";
                        }
                        break;
                    }
                    else
                    {
                        mKDSSheet.Cells[rowIndex, colIndex2].Formula = "MIN(" + mKDSSheet.Columns[colIndex].Label + (rowIndex + 1) + ":" + mKDSSheet.Columns[colIndex2 - 1].Label + (rowIndex + 1) + ")";
                        break;
                    }
            }
        }

        public void LockSheet()
        {
            // Same effect as setting IsLocked to true; UnlockSheet matches setting it to false.
            mKDSSheet.OperationMode = FarPoint.Win.Spread.OperationMode.ReadOnly;
        }
        public void UnlockSheet()
        {
            mKDSSheet.OperationMode = FarPoint.Win.Spread.OperationMode.Normal;
        }

        public void LockRow(int rowIndex)
        {
            // Locked takes effect only while the sheet is protected, so Protect is turned on
            // before the row is locked; LockColumn does the same for a column.
            mKDSSheet.Protect = true;
            mKDSSheet.Rows.Get(rowIndex).Locked = true;
        }
        public void ResetLockedRow(int rowIndex)
        {
            // Resets Locked on that row object only.
            mKDSSheet.Rows[rowIndex].ResetLocked();
        }
        public void LockColumn(int columnIndex)
        {
            mKDSSheet.Protect = true;
            mKDSSheet.Columns.Get(columnIndex).Locked = true;
        }
        public void ResetLockedColumn(int columnIndex)
        {
            mKDSSheet.Columns[columnIndex].ResetLocked();
        }

        /// <summary>
        /// 锁定指定区域，并渲染指定样式
        /// </summary>
        public void LockRange(int rowIndex, int columnIndex, int rowIndex2, int columnIndex2)
        {
            // Both index pairs are inclusive; each cell is locked and painted with
            // KDSCommConst.LockedCellBackColor, while Protect is left unchanged. ResetLockedRange
            // below resets only Locked, so the color stays.
            for (int row = rowIndex; row <= rowIndex2; row++)
            {
                for (int col = columnIndex; col <= columnIndex2; col++)
                {
                    mKDSSheet.Cells[row, col].Locked = true;
                    mKDSSheet.Cells[row, col].BackColor = KDSCommConst.LockedCellBackColor;
                }
            }
        }

        /// <summary>
        /// 重设锁定的区域
        /// </summary>
        public void ResetLockedRange(int rowIndex, int columnIndex, int rowIndex2, int columnIndex2)
        {
            for (int row = rowIndex; row <= rowIndex2; row++)
            {
                for (int col = columnIndex; col <= columnIndex2; col++)
                {
                    mKDSSheet.Cells[row, col].ResetLocked();
                }
            }
        }

        public void LockRefFormulaCells()
        {
            // Locks each cell whose formula has no "(" or starts with one, such as "A1+B2", and
            // each cell whose leading function name, upper-cased, is in GetNeedLockFunctionName.
            // Only the outermost name counts: "SUM(A1:A3)" is locked, "ROUND(SUM(A1:A3),2)" is
            // not. Cells are collected first and then locked together by LockCells.
            var needLockFunctionName = GetNeedLockFunctionName();
            var cellsToLock = new List<Tuple<int, int>>();
            string formulaStr = "";
            string formulaName = "";
            for (int i = 0; i < this.KDSSheet.RowCount; i++)
            {
                for (int j = 0; j < this.KDSSheet.ColumnCount; j++)
                {
                    formulaStr = this.KDSSheet.Cells[i, j].Formula;
                    if (!string.IsNullOrWhiteSpace(formulaStr))
                    {
                        var indexOfBracket = formulaStr.IndexOf("(");
                        if (indexOfBracket <= 0)
                        {
                            cellsToLock.Add(new Tuple<int, int>(i, j));
                        }
                        else
                        {
                            formulaName = formulaStr.Substring(0, indexOfBracket);
                            if (needLockFunctionName.Contains(formulaName.ToUpperInvariant()))
                            {
                                cellsToLock.Add(new Tuple<int, int>(i, j));
                            }
                        }
                    }
                }
            }
            LockCells(cellsToLock);
        }
        /// <summary>
        /// 锁定指定单元格
        /// </summary>
        /// <param name="lstCellIndex">(row,col)</param>
        public void LockCells(List<Tuple<int, int>> lstCellIndex)
        {
            // Cells are only marked Locked; protection and colors are left as they are.
            foreach (var item in lstCellIndex)
            {
                this.KDSSheet.Cells[item.Item1, item.Item2].Locked = true;
            }
        }


        /// <summary>
        /// 单元格拖拽填充事件
        /// </summary>
        /// <param name="args">对象</param>
        /// <param name="isSample">是否是范本</param>
        public void DragAndFill(KDDragFillBlockCompletedEventArgs args, bool isSample)
        {
            // Up also copies formatting with DoFormatBrush and so takes isSample; Down, Left and
            // Right only fill numbers.
            switch (args.Direction)
            {
                case KDSEnums.KDFillDirection.Up:
                    DragAndFillUp(args, isSample);
                    break;
                case KDSEnums.KDFillDirection.Down:
                    DragAndFillDown(args);
                    break;
                case KDSEnums.KDFillDirection.Left:
                    DragAndFillLeft(args);
                    break;
                case KDSEnums.KDFillDirection.Right:
                    DragAndFillRight(args);
                    break;
                default:
                    break;
            }
        }

        private void DragAndFillUp(KDDragFillBlockCompletedEventArgs args, bool isSample)
        {
            // Fills the rows above the source block, each from the two cells below it: the step is
            // the far value minus the near one, or 1 when they are equal, and the new value is
            // near minus step. Example: source rows 5 and 6 holding 8 and 11 give step 3, so row 4
            // gets 5 and row 3 gets 2. A one-row source compares a cell with itself, so the step
            // is 1. Cells whose neighbours are not numbers are skipped, and each filled cell loses
            // its formula first.
            decimal step = 1;
            bool isSingleLineSource = args.RowBegin == args.RowEnd ? true : false;
            for (int row = isSingleLineSource ? args.RowEnd - 1 : args.RowEnd - 2; row >= args.RowBegin - args.NumberToCopy; row--)
            {
                for (int column = args.ColumnBegin; column <= args.ColumnEnd; column++)
                {
                    var farValue = isSingleLineSource ? this.GetValue(row + 1, column) : this.GetValue(row + 2, column);
                    //如果源数据为数字
                    if (farValue != null && this.GetValue(row + 1, column) != null &&
                        decimal.TryParse(farValue.ToString(), out decimal farNumber) &&
                        decimal.TryParse(this.GetValue(row + 1, column).ToString(), out decimal nearNumber))
                    {
                        //计算步长 (要填充的数-选中区域数据)
                        if (nearNumber != farNumber)
                        {
                            step = farNumber - nearNumber;
                        }
                        var nearValue = Convert.ToDecimal(this.GetValue(row + 1, column));
                        this.SetFormula(row, column, "");
                        //填充数据
                        this.SetValue(row, column, nearValue - step);
                        // Reset so a step found for one cell does not carry over to the next,
                        // where equal neighbours must give 1.
                        step = 1;//重置步长
                    }
                }
            }
            //单列选中仅复制格式,跨列选中，跨列格式和数据都会被复制
            int fillType = (args.RowEnd - args.RowBegin) > 0 ? 2 : 1;
            int sourceColumnCount = args.ColumnEnd - args.ColumnBegin + 1;
            int targetRowCount = args.NumberToCopy;//拖拽行数
            int targetColumnCount = sourceColumnCount;
            // fillType, set above, is 2 when the source spans several rows and 1 for a single row.
            mWorkBook.Selection.DoFormatBrush(args.RowEnd, args.ColumnBegin, args.RowEnd, args.ColumnBegin, fillType, sourceColumnCount, args.RowBegin - args.NumberToCopy, args.ColumnBegin, targetRowCount, targetColumnCount, isSample);
        }

        private void DragAndFillDown(KDDragFillBlockCompletedEventArgs args)
        {
            // Mirror of DragAndFillUp going downward: the step is near minus far and the new value
            // is near plus step. Example: source rows 0 and 1 holding 5 and 8 with NumberToCopy 2
            // give 11 in row 2 and 14 in row 3; a single source cell of 5 gives 6 and 7. No
            // formatting is copied here.
            decimal step = 1;
            bool isSingleLineSource = args.RowBegin == args.RowEnd ? true : false;
            for (int row = isSingleLineSource ? args.RowBegin + 1 : args.RowBegin + 2; row <= args.RowEnd + args.NumberToCopy; row++)
            {
                for (int column = args.ColumnBegin; column <= args.ColumnEnd; column++)
                {
                    var farValue = isSingleLineSource ? this.GetValue(row - 1, column) : this.GetValue(row - 2, column);
                    //如果源数据为数字
                    if (farValue != null && this.GetValue(row - 1, column) != null &&
                        decimal.TryParse(farValue.ToString(), out decimal farNumber) &&
                        decimal.TryParse(this.GetValue(row - 1, column).ToString(), out decimal nearNumber))
                    {
                        //计算步长 (要填充的数-选中区域数据)
                        if (nearNumber != farNumber)
                        {
                            step = nearNumber - farNumber;
                        }
                        var nearValue = Convert.ToDecimal(this.GetValue(row - 1, column));
                        this.SetFormula(row, column, "");
                        //填充数据
                        this.SetValue(row, column, nearValue + step);
                        step = 1;//重置步长
                    }
                }
            }
        }
        private void DragAndFillLeft(KDDragFillBlockCompletedEventArgs args)
        {
            // Same rule along each row, filling columns left of the source; the near cell is on
            // the right and the value is near minus (far - near), e.g. 11 and 8 to the right give
            // 5.
            decimal step = 1;
            bool isSingleLineSource = args.ColumnBegin == args.ColumnEnd ? true : false;
            for (int column = isSingleLineSource ? args.ColumnEnd - 1 : args.ColumnEnd - 2; column >= args.ColumnBegin - args.NumberToCopy; column--)
            {
                for (int row = args.RowBegin; row <= args.RowEnd; row++)
                {
                    var farValue = isSingleLineSource ? this.GetValue(row, column + 1) : this.GetValue(row, column + 2);
                    //如果源数据为数字
                    if (farValue != null && this.GetValue(row, column + 1) != null &&
                        decimal.TryParse(farValue.ToString(), out decimal farNumber) &&
                        decimal.TryParse(this.GetValue(row, column + 1).ToString(), out decimal nearNumber))
                    {
                        //计算步长 (要填充的数-选中区域数据)
                        if (nearNumber != farNumber)
                        {
                            step = farNumber - nearNumber;
                        }
                        var nearValue = Convert.ToDecimal(this.GetValue(row, column + 1));
                        this.SetFormula(row, column, "");
                        //填充数据
                        this.SetValue(row, column, nearValue - step);
                        step = 1;//重置步长
                    }
                }
            }
        }

        private void DragAndFillRight(KDDragFillBlockCompletedEventArgs args)
        {
            // Same rule filling columns to the right: the value is near plus (near - far), e.g. 5
            // and 8 to the left give 11.
            decimal step = 1;
            bool isSingleLineSource = args.ColumnBegin == args.ColumnEnd ? true : false;
            for (int column = isSingleLineSource ? args.ColumnBegin + 1 : args.ColumnBegin + 2; column <= args.ColumnEnd + args.NumberToCopy; column++)
            {
                for (int row = args.RowBegin; row <= args.RowEnd; row++)
                {
                    var farValue = isSingleLineSource ? this.GetValue(row, column - 1) : this.GetValue(row, column - 2);
                    //如果源数据为数字
                    if (farValue != null && this.GetValue(row, column - 1) != null &&
                        decimal.TryParse(farValue.ToString(), out decimal farNumber) &&
                        decimal.TryParse(this.GetValue(row, column - 1).ToString(), out decimal nearNumber))
                    {
                        //计算步长 (要填充的数-选中区域数据)
                        if (nearNumber != farNumber)
                        {
                            step = nearNumber - farNumber;
                        }
                        var nearValue = Convert.ToDecimal(this.GetValue(row, column - 1));
                        this.SetFormula(row, column, "");
                        //填充数据
                        this.SetValue(row, column, nearValue + step);
                        step = 1;//重置步长
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// 是否显示横向的辅助线
        /// </summary>
        /// <param name="display"></param>
        public void DisplayHGridLines(bool display)
        {
            // Flat grid lines when shown, GridLineType.None when hidden; DisplayVGridLines does
            // the same for vertical lines.
            if (display)
            {
                this.mKDSSheet.HorizontalGridLine = new GridLine(GridLineType.Flat);
            }
            else
            {
                this.mKDSSheet.HorizontalGridLine = new GridLine(GridLineType.None);
            }
        }
        /// <summary>
        /// 是否显示纵向的辅助线
        /// </summary>
        /// <param name="display"></param>
        public void DisplayVGridLines(bool display)
        {
            if (display)
            {
                this.mKDSSheet.VerticalGridLine = new GridLine(GridLineType.Flat);
            }
            else
            {
                this.mKDSSheet.VerticalGridLine = new GridLine(GridLineType.None);
            }
        }

        /// <summary>
        /// 设置为公式的单元格背景色
        /// </summary>
        /// <param name="color"></param>
        public void SetFormulaCellBackColor(Color color)
        {
            // Paints every cell that has a non-blank formula, leaving other cells as they are; the
            // overload below paints one range-checked cell whether or not it has a formula.
            int oriRowBegin = 0;
            int oriColumnBegin = 0;
            int oriRowEnd = this.mKDSSheet.RowCount - 1;
            int oriColumnEnd = this.mKDSSheet.ColumnCount - 1;
            for (int i = oriRowBegin; i != oriRowEnd + 1; i++)
            {
                for (int j = oriColumnBegin; j != oriColumnEnd + 1; j++)
                {
                    if (!string.IsNullOrWhiteSpace(this.mKDSSheet.Cells[i, j].Formula))
                    {
                        this.mKDSSheet.Cells[i, j].BackColor = color;

                    }
                }
            }
        }
        public void SetFormulaCellBackColor(Color color, int row, int column)
        {
            KDCellRange range = new KDCellRange(row, column, 1, 1);
            if (range.KDSCellRange.IsValidRange(mKDSSheet))
            {
                this.mKDSSheet.Cells[row, column].BackColor = color;
            }
        }

        public KDRange GetCell(int row, int col)
        {
            // Unlike GetRange, there is no null check here.
            return new KDRange(this.mWorkBook, this, mKDSSheet.Cells[row, col]);
        }

        /// <summary>
        /// 根据行列数获取单元格的地址
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        public string GetCellAddress(int row, int column)
        {
            // Column part from Tools.ConvertFrom26 and a 1-based row number, so row index 0
            // becomes row 1 in the text. FillSumFormula puts these addresses into the formulas it
            // builds.
            string address = "";
            address = string.Format("{0}{1}", Tools.ConvertFrom26(column), row + 1);
            return address;
        }

        /// <summary>
        /// 打开
        /// </summary>
        /// <param name="strFileName"></param>
        /// <returns></returns>
        public string Open(string strFileName)
        {
            // Spread reads the file from a read-only stream; only when that succeeds is the same
            // file loaded again as XML to take the first SheetName element's text. A file with no
            // SheetName element makes First throw, and a failed open returns "".
            string sheetName = "";
            using (Stream stream = new FileStream(strFileName, FileMode.Open, System.IO.FileAccess.Read))
            {
                bool result = this.mKDSSheet.Open(stream);
                if (result)
                {
                    XDocument document = XDocument.Load(strFileName);
                    var sheetNameElements = document.Descendants("SheetName").Select(el => el);
                    sheetName = sheetNameElements.First().Value;
                }

            }
            return sheetName;

        }

        public string Open(byte[] byteContent)
        {
            string sheetName = "";
            // The bytes are unzipped with KDZipLib first. Spread reads its own MemoryStream over
            // the content, which leaves stream at position 0 for XDocument.Load; the sheet name is
            // then taken as in the file overload.
            KDZipLib zip = new KDZipLib();

            byte[] byteContentFinal = zip.UnZip(byteContent);
            using (MemoryStream stream = new MemoryStream(byteContentFinal))
            {
                bool result = this.mKDSSheet.Open(new MemoryStream(byteContentFinal));
                if (result)
                {
                    XDocument document = XDocument.Load(stream);
                    var sheetNameElements = document.Descendants("SheetName").Select(el => el);
                    sheetName = sheetNameElements.First().Value;
                }

            }
            return sheetName;

        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="strFileName"></param>
        /// <param name="dataOnly"></param>
        /// <returns></returns>
        public bool Save(string strFileName, bool dataOnly)
        {
            return this.mKDSSheet.Save(strFileName, dataOnly);
        }

        /// <summary>
        /// 取消单元格数据改变事件
        /// </summary>
        public void CancelCellDataChanged()
        {
            // Pair each call with RestoreCellDataChanged: every += adds one more subscription, so
            // an extra Restore would run the handler twice per change. Writes made in between are
            // not seen by CellDataChanged.
            KDSSheet.Models.Data.Changed -= new SheetDataModelEventHandler(this.CellDataChanged);
        }

        /// <summary>
        /// 恢复单元格数据改变事件
        /// </summary>
        public void RestoreCellDataChanged()
        {
            KDSSheet.Models.Data.Changed += new SheetDataModelEventHandler(this.CellDataChanged);
        }

        /// <summary>
        /// 将单元格批注转换为取数公式
        /// </summary>
        public void NoteToItemFormula()
        {
            // Moves each non-blank note into the cell's Tag, with the upper-case text ITEM turned
            // into Item so the tag meets the case-sensitive "Item(" tests in GetItemFormula and
            // ClearSheetItemFormula, then empties the note. Example: note "ITEM(1001)" becomes tag
            // "Item(1001)". Any earlier tag on that cell is replaced.
            for (int row = 0; row < mKDSSheet.RowCount; row++)
            {
                for (int col = 0; col < mKDSSheet.ColumnCount; col++)
                {
                    Cell cell = mKDSSheet.Cells[row, col];
                    if (!string.IsNullOrWhiteSpace(cell.Note))
                    {
                        string note = cell.Note;
                        note = note.Replace("ITEM", "Item");
                        cell.Tag = note;
                        cell.Note = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// 设置数值单元格的小数位数
        /// </summary>
        public void SetCellDigit(int row, int column, int digit)
        {
            // Acts only when the cell's ParseFormatInfo is exactly a NumberFormatInfo; otherwise
            // it returns with no change. The new number cell type shows digit decimals with ","
            // separators and accepts values from -9999999999999.99 to 9999999999999.99.
            IFormatProvider formatInfo = KDSSheet.Cells[row, column].ParseFormatInfo;
            if (formatInfo == null)
            {
                return;
            }
            if (formatInfo.GetType() != typeof(System.Globalization.NumberFormatInfo))
            {
                return;
            }
            KDNumberFormat numberFormat = new KDNumberFormat()
            {
                Separator = ",",
                MaximumValue = 9999999999999.99,
                MinimumValue = -9999999999999.99,
                ShowSeparator = true,
                DecimalPlaces = digit
            };
            KDSSheet.Cells[row, column].CellType = numberFormat.KDSNumberCellType;
        }

        #region 事件


        /// <summary>
        /// Read by SetTag; the setter is private.
        /// </summary>
        public Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.enumSheetDisplayModel DisplayModel { get; private set; }

        /// <summary>
        /// CellChanged事件发生时执行的操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void CellDataChanged(object sender, SheetDataModelEventArgs e)
        {
            // Only CellsUpdated events are handled, and Manual mode returns at once. The handler
            // removes itself from the model before working, so its own SetValue and SetFormula
            // calls do not trigger it again, and adds itself back at the end. Automatic mode turns
            // model calculation on only around the Calculate call; in any other mode the changed
            // cell is evaluated here and its value stored beside its formula.
            if (e.Type == SheetDataModelEventType.CellsUpdated)
            {
                if (this.CalculationMode == Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.CalculationMode.Manual)
                {
                    return;
                }
                mKDSSheet.Models.Data.Changed -= CellDataChanged;
                //自动重算
                if (this.CalculationMode == Kingdee.BOS.KDSReportCommon.Enums.KDSEnums.CalculationMode.Automatic)
                {
                    _sheetDataModel.AutoCalculation = true;
                    this.Calculate();
                    _sheetDataModel.AutoCalculation = false;
                }
                else
                {
                    // A formula with a text argument over 4000 characters is not evaluated; a
                    // message is shown and the formula stays as entered.
                    string formula = _sheetDataModel.GetFormula(e.Row, e.Column);
                    if (!string.IsNullOrWhiteSpace(formula) && IsFormulaMoreLength(formula))
                    {
                        ShowMessage(string.Format(ResManager.LoadKDString("当前单元格存在公式参数长度超过最大限制{0}", "00215203030037531", SubSystemType.WinForm), 4000));
                    }
                    else
                    {
                        //正对修公式会导致TAG丢失的BUG，增加文本类型的换行符解决公式格式的修改，导致公式的TAG丢失
                        if (formula.ToUpperInvariant().IndexOf("BGDATA(") > -1)
                        {
                            // BGDATA formulas, matched case-insensitively, are evaluated in the
                            // form "formula+0"; the original text is written back after
                            // evaluation.
                            _sheetDataModel.SetFormula(e.Row, e.Column, string.Format("{0}+0", formula));
                        }

                        FarPoint.CalcEngine.Expression expression = _sheetDataModel.GetExpression(e.Row, e.Column);
                        if (expression != null)
                        {
                            //手动计算公式,先计算出结果，然后设置公式,重新设置列数用于公式中使用RowIndex()和ColIndex()先获得当前列数又避免刷新SHEE页在后去RowCount和ColCount时以前存储的公式用自身来计算的问题
                            var result = _sheetDataModel.EvaluateExpression(e.Row, e.Column, expression);
                            // An array result is stored as the error text "#VALUE!".
                            if (result is FarPoint.CalcEngine.CalcArray)
                            {
                                result = "#VALUE!";
                            }
                            // A blank result leaves the value as it was. Text that parses as a
                            // decimal is stored as a decimal, e.g. "12.50" becomes 12.50m; other
                            // results, such as "#VALUE!", are stored as they come.
                            if (!Kingdee.BOS.Util.ObjectUtils.IsNullOrEmptyOrWhiteSpace(result))
                            {
                                decimal number = 0;
                                if (decimal.TryParse(Convert.ToString(result), out number))
                                {
                                    _sheetDataModel.SetValue(e.Row, e.Column, number);
                                }
                                else
                                {
                                    _sheetDataModel.SetValue(e.Row, e.Column, result);
                                }
                            }

                        }
                        // The original formula text is written back last, which also drops the
                        // "+0" added for BGDATA; because the handler is unhooked, this write does
                        // not start another evaluation.
                        _sheetDataModel.SetFormula(e.Row, e.Column, formula);
                    }
                }
                mKDSSheet.Models.Data.Changed += CellDataChanged;
            }
        }
        private bool IsFormulaMoreLength(string formula)
        {
            // The text is normalized by StringUtils.FixedOrcalXMLString and parsed into a report
            // Expression. The result is true as soon as any plain value argument of any listed
            // function is longer than 4000 characters; text that fails to parse counts as not too
            // long.
            formula = Kingdee.BOS.Util.StringUtils.FixedOrcalXMLString(formula);
            Kingdee.BOS.KDSReportEntity.Expressions.Expression expression = null;
            try
            {
                expression = new Kingdee.BOS.KDSReportEntity.Expressions.Expression(formula);
                foreach (Kingdee.BOS.KDSReportEntity.Expressions.FunctionExpression currFunction in expression.ListFunctions)
                {
                    foreach (Kingdee.BOS.KDSReportEntity.Expressions.BaseExpression currParam in currFunction.Expressions)
                    {
                        Kingdee.BOS.KDSReportEntity.Expressions.ValueExpression valuePara = currParam as Kingdee.BOS.KDSReportEntity.Expressions.ValueExpression;
                        if (valuePara != null && Convert.ToString(valuePara.Text).Length > 4000)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// 单元格数据改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CellChanged(object sender, FarPoint.Win.Spread.SheetViewEventArgs e)
        {

            // Every change marks the workbook as changed before the subscribers of
            // KDSCellChangedHandler are told.
            KDSWorkBook.IsWorkBookChanged = true;

            if (KDSCellChangedHandler != null)
            {
                KDSCellChangedHandler(this, new KDSSheetViewEventArgs(e));
            }
        }

        public void sheet_PropertyChanged(object sender, SheetViewPropertyChangeEventArgs e)
        {

            // Forwards the Spread property change to KDSSheetPropertyChangedHandler subscribers,
            // if there are any.
            if (KDSSheetPropertyChangedHandler != null)
            {
                this.KDSSheetPropertyChangedHandler(this, new KDSheetPropertyChangeEventArgs(e));
            }
        }
        #endregion

        #region 动态引用范围设置
        /// <summary>
        /// 动态引用范围列表对象
        /// </summary>
        public KDDynamicRangeSchemeGroup DynamicRangeSchemeList
        {
            get
            {
                // Kept in the sheet Tag under DynamicRangeSchemes; a missing entry reads as a new
                // empty group, which is not saved until the setter runs. The setter merges through
                // KDSSheetTag, so other Tag entries stay.
                KDDynamicRangeSchemeGroup dynamicRangeSchemes = new KDDynamicRangeSchemeGroup();
                if (KDSSheetTag.ContainsKey("DynamicRangeSchemes"))
                {
                    dynamicRangeSchemes = KDSSheetTag["DynamicRangeSchemes"] as KDDynamicRangeSchemeGroup;
                }
                return dynamicRangeSchemes;
            }
            set
            {
                var tag = new Dictionary<string, object>();
                tag.Add("DynamicRangeSchemes", value);
                this.KDSSheetTag = tag;
            }
        }
        #endregion


        #region 本次公式使用的
        /// <summary>
        /// 公式后台默认参数
        /// </summary>
        public FormulaDefaultParams SheetFormulaDefaultParams
        {
            get
            {
                // Same Tag storage as DynamicRangeSchemeList, but a missing entry reads as null.
                FormulaDefaultParams formulaDefaultParamsSetting = null;
                if (KDSSheetTag.ContainsKey("SheetFormulaDefaultParams"))
                {
                    formulaDefaultParamsSetting = KDSSheetTag["SheetFormulaDefaultParams"] as FormulaDefaultParams;
                }
                return formulaDefaultParamsSetting;
            }
            set
            {
                var tag = new Dictionary<string, object>();
                tag.Add("SheetFormulaDefaultParams", value);
                this.KDSSheetTag = tag;
            }
        }
        #endregion
        private IList<string> GetNeedLockFunctionName()
        {
            // The names are upper-case because LockRefFormulaCells upper-cases each function name
            // before the lookup; a new list is built on each call.
            return new List<string>() { "SUM", "NOW", "MIN", "MAX", "AVERAGE"
                    , "COUNT", "ACCTITEM", "RPTDATE", "RPTINFO", "RPTPAGE", "REF", "REF_F"
                    ,"CRACCTITEM","ACCTITEMHZS","ACCTITEMHBS" };

        }

        #region 其他方法

        /// <summary>
        /// 弹出信息提示框
        /// </summary>
        /// <param name="strMsg"></param>
        private void ShowMessage(String strMsg)
        {
            // Shows an OK-only information box with a localized caption; CellDataChanged uses it
            // for the length warning.
            DevExpress.XtraEditors.XtraMessageBox.Show(strMsg, ResManager.LoadKDString("金蝶提示", "002416030020844", SubSystemType.WinForm),
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion
    }
}
