using System;
using FarPoint.Win.Spread;

namespace Kingdee.BOS.WinForm.KDS20Lib
{
    /// <summary>
    /// Wraps a sheet's print settings; every property reads and writes the wrapped PrintInfo, and
    /// the KDPrint* enums match the grid's by member name. What to print (type and cell range) is
    /// not here: each print call sets it.
    /// </summary>
    public class KDPrintInfo
    {
        public KDPrintInfo(PrintInfo printInfo)
        {
            PrintInfo = printInfo;
        }

        public PrintInfo PrintInfo { get; }

        public string JobName
        {
            get { return PrintInfo.JobName; }
            set { PrintInfo.JobName = value; }
        }

        public KDPrintHeader ShowColumnHeader
        {
            get { return ToKD<KDPrintHeader>(PrintInfo.ShowColumnHeader); }
            set { PrintInfo.ShowColumnHeader = ToGrid<PrintHeader>(value); }
        }

        public KDPrintHeader ShowRowHeader
        {
            get { return ToKD<KDPrintHeader>(PrintInfo.ShowRowHeader); }
            set { PrintInfo.ShowRowHeader = ToGrid<PrintHeader>(value); }
        }

        public KDPrintTitle ShowTitle
        {
            get { return ToKD<KDPrintTitle>(PrintInfo.ShowTitle); }
            set { PrintInfo.ShowTitle = ToGrid<PrintTitle>(value); }
        }

        public bool ShowColor
        {
            get { return PrintInfo.ShowColor; }
            set { PrintInfo.ShowColor = value; }
        }

        public KDPrintNotes PrintNotes
        {
            get { return ToKD<KDPrintNotes>(PrintInfo.PrintNotes); }
            set { PrintInfo.PrintNotes = ToGrid<PrintNotes>(value); }
        }

        public KDPrintOrientation Orientation
        {
            get { return ToKD<KDPrintOrientation>(PrintInfo.Orientation); }
            set { PrintInfo.Orientation = ToGrid<PrintOrientation>(value); }
        }

        public KDPrintPageOrder PageOrder
        {
            get { return ToKD<KDPrintPageOrder>(PrintInfo.PageOrder); }
            set { PrintInfo.PageOrder = ToGrid<PrintPageOrder>(value); }
        }

        public KDPrintCentering Centering
        {
            get { return ToKD<KDPrintCentering>(PrintInfo.Centering); }
            set { PrintInfo.Centering = ToGrid<Centering>(value); }
        }

        /// <summary>
        /// Shares the wrapped margin, so edits to the returned object change the sheet's margins.
        /// </summary>
        public KDPrintMargin Margin
        {
            get { return new KDPrintMargin(PrintInfo.Margin); }
            set { PrintInfo.Margin = value.PrintMargin; }
        }

        /// <summary>
        /// A grid value with no KD member of the same name (such as BestFit headers) reads as the
        /// KD enum's zero value.
        /// </summary>
        private static T ToKD<T>(Enum value) where T : struct
        {
            Enum.TryParse(value.ToString(), out T result);
            return result;
        }

        private static T ToGrid<T>(Enum value) where T : struct
        {
            return (T)Enum.Parse(typeof(T), value.ToString());
        }
    }
}
