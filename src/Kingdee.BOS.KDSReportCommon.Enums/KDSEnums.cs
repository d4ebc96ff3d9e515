/*
 * Declares the report's enumerations as types nested in one static class, with no logic. Every
 * enum except KDSearchFoundFlags is numbered from zero in declared order, and any cast between
 * these enums and numbers or grid enums relies on that order.
 */
namespace Kingdee.BOS.KDSReportCommon.Enums
{
    /// <summary>
    /// Holder of the report enums. KDOperationMode, KDSelectionUnit and KDSelectionPolicy are cast to and from
    /// the grid's OperationMode, SelectionUnit and SelectionPolicy, so they keep the grid's order.
    /// </summary>
    public static class KDSEnums
    {
        public enum CalculationMode { Automatic, Manual }

        public enum KDBatchFillDirection { ByRow, ByColumn }

        /// <summary>
        /// Up to Right are 0 to 3 and the KDDirection names are 4 to 7, so the two sets hold
        /// distinct values, not aliases.
        /// </summary>
        public enum KDFillDirection { Up, Down, Left, Right, KDDirectionUp, KDDirectionDown, KDDirectionLeft, KDDirectionRight }

        /// <summary>
        /// Normal is 0 and ExtendedSelect is 5; inserting or reordering a member shifts every later
        /// cast.
        /// </summary>
        public enum KDOperationMode { Normal, ReadOnly, RowMode, SingleSelect, MultiSelect, ExtendedSelect }

        public enum KDScrollBarPolicy { ScrollBarIfNeeded, AlwaysShowScrollBar, NeverShowScrollBar }

        /// <summary>
        /// Each member is its own bit, so they combine: Value | Cell_Note is 5, and None is 0 with
        /// no bit set.
        /// </summary>
        [System.Flags]
        public enum KDSearchFoundFlags { None = 0, Value = 1, Cell_Formula = 2, Cell_Note = 4, Cell_Tag = 8 }

        /// <summary>
        /// Single is 0, Range is 1 and MultiRange is 2, the numbers the grid casts use.
        /// </summary>
        public enum KDSelectionPolicy { Single, Range, MultiRange }

        public enum KDSelectionUnit { Cell, Row, Column }

        public enum SelectionMergedStatus { NoMerged, UnionMerged, AssociatedMerged }

        /// <summary>
        /// Stored as its number in the sheet name "FCycleID".
        /// </summary>
        public enum enuCycle { OBJECT_NULL = 0 }

        public enum enuDirection { enuUp, enuDown, enuLeft, enuRight }

        /// <summary>
        /// The undo action relies on H_RIGHT and H_LEFT coming before H_CENTER and H_AVAGE.
        /// </summary>
        public enum enuHAlign { H_RIGHT, H_LEFT, H_CENTER, H_AVAGE, General, Left, Center, Right }

        public enum enuPasteType
        {
            /// <summary>
            /// All to FormulasValueAndNumberFormats are 0 to 7; FormatBrush and the Paste names
            /// after it are 8 to 13, distinct from the earlier set.
            /// </summary>
            All, AllUsingSourceTheme, Formulas, Values, Formats, FormulasAndNumberFormats, ValuesAndNumberFormats,
            FormulasValueAndNumberFormats, FormatBrush, PasteAll, PasteValue, PasteFormat, PasteFormula, PasteFormatAndFormula
        }

        /// <summary>
        /// Stored as its number in the sheet name "FSheetType".
        /// </summary>
        public enum enuSheetType { KDS_SHEETTYPE_EFFORT = 0 }

        /// <summary>
        /// Top, Center and Bottom are 0 to 2 and the V_ names are 3 to 5, so each pair holds two
        /// different values.
        /// </summary>
        public enum enuVAlign { Top, Center, Bottom, V_TOP, V_CENTER, V_BOTTOM }

        public enum enumSheetDisplayModel { AllView, DesignView, DisplayOut, Formula, Item, NoteModel }

        public enum enumXlBorderSideStyle
        {
            /// <summary>
            /// None is 0 and Double is 11.
            /// </summary>
            None, Thin, Hairline, Dotted, Dashed, Medium, MediumDashed, MediumDashDot, MediumDashDotDot, SlantDashDot, Thick, Double
        }

        public enum enumXlCharacterSet { Unicode, AscII, DoubleByte, Outlook }

        /// <summary>
        /// Seventeen members, numbered 0 to 16 in the order listed.
        /// </summary>
        public enum enumXlCurrencyNegativeFormat
        {
            BracketedSignBeforeCurrencyAndLeftJustified,
            BracketedSignBeforeCurrencyAndRightJustified,
            BracketedSignFollowingCurrencyAndLeftJustified,
            BracketedSignFollowingCurrencyAndRightJustified,
            BracketedSignPreceedingAmountAndLeftJustified,
            BracketedSignPreceedingCurrencyAndCurrencyLeftJustified,
            BracketedSignPreceedingCurrencyAndLeftJustified,
            BracketedSignPreceedingCurrencyAndRightJustified,
            BracketedSignPreceedingCurrencyJustifiedAndAmountLeftJustified,
            BracketedSignPreceedingCurrencyJustifiedAndAmountRightJustified,
            CurrencySignBeforeAmountAndAmountLeftJustified,
            CurrencySignBeforeAmountAndAmountRightJustified,
            CurrencySignFollowingAmountAndAmountLeftJustified,
            CurrencySignFollowingAmountAndAmountRightJustified,
            CurrencySignFollowingAmountandCurrencyRightJustified,
            CurrencySignPreceedingAmountAndLeftJustified,
            DashPrecedingCurrencyAndLeftJustified
        }

        /// <summary>
        /// Five members, numbered 0 to 4.
        /// </summary>
        public enum enumXlCurrencyPositiveFormat
        {
            CurrencySignFollowsAmountAndCurrencyLeftJustified,
            CurrencySignFollowsAmountAndCurrencyRightJustified,
            CurrencySignPreceedsAmountAndAmountLeftJustified,
            CurrencySignPreceedsAmountAndAmountRightJustified,
            CurrencySignPreceedsAmountAndLeftJustified
        }

        public enum enumXlDateTimeFormat
        {
            xlGeneralDateTimeFormat, xlNormalDateFormat, xlGregorianDateFormat, xlTimeFormate, xlLongTimeFormate, xlCustomDateTimeFormat
        }

        /// <summary>
        /// xlHPNearest is 3, as xlVPNearest is in the vertical enum.
        /// </summary>
        public enum enumXlHorizontalPosition { xlHPLeft, xlHPCenter, xlHPRight, xlHPNearest }

        /// <summary>
        /// General is 0 and Multilingual is 10.
        /// </summary>
        public enum enumXlKDBaseFormatType { General, Number, Currency, Percent, Date, Txt, Mask, ScientCount, Chn, Account, Multilingual }

        /// <summary>
        /// Each member's name ends in its own value, 0 to 5.
        /// </summary>
        public enum enumXlNumNegativeFormat
        {
            enumXlNumNegativeFormat0, enumXlNumNegativeFormat1, enumXlNumNegativeFormat2,
            enumXlNumNegativeFormat3, enumXlNumNegativeFormat4, enumXlNumNegativeFormat5
        }

        /// <summary>
        /// None is 0, so Format1 to Format3 are 1 to 3.
        /// </summary>
        public enum enumXlPercentNegativeFormat { None, Format1, Format2, Format3 }

        public enum enumXlVerticalPosition { xlVPTop, xlVPCenter, xlVPBottom, xlVPNearest }
    }
}
