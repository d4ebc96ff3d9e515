using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml;
using Kingdee.BOS;
using Kingdee.BOS.JSON;
using Kingdee.BOS.KDS.ServiceFacade.KDServiceClient.Rpt;
using Kingdee.BOS.KDSReportCommon;
using Kingdee.BOS.KDSReportCommon.BusinessEntity;
using Kingdee.BOS.KDSReportCommon.Const;
using Kingdee.BOS.KDSReportCommon.Util;
using Kingdee.BOS.KDSReportEntity;
using Kingdee.BOS.KDSReportEntity.BusinessClass;
using Kingdee.BOS.KDSReportEntity.Entity;
using Kingdee.BOS.KDSReportEntity.Expressions;
using Kingdee.BOS.KDSReportEntity.Model;
using Kingdee.BOS.KDSReportEntity.OuterFunc.CustomFunc;
using Kingdee.BOS.KDSReportEntity.Util;
using Kingdee.BOS.Log;
using Kingdee.BOS.Resource;
using Kingdee.BOS.Util;

namespace Kingdee.BOS.KDSReportCommon.Enums
{
    public static class KDSEnums
    {
        public enum CalculationMode
        {
            Automatic,
            Manual
        }

        public enum KDBatchFillDirection
        {
            ByRow
        }

        public enum KDFillDirection
        {
            Down,
            KDDirectionDown,
            KDDirectionLeft,
            KDDirectionRight,
            KDDirectionUp,
            Left,
            Right,
            Up
        }

        public enum KDOperationMode
        {
            None
        }

        public enum KDScrollBarPolicy
        {
            AlwaysShowScrollBar,
            NeverShowScrollBar,
            ScrollBarIfNeeded
        }

        public enum KDSearchFoundFlags
        {
            Cell_Formula,
            Cell_Note,
            Cell_Tag,
            None,
            Value
        }

        public enum KDSelectionPolicy
        {
            None
        }

        public enum KDSelectionUnit
        {
            None
        }

        public enum SelectionMergedStatus
        {
            AssociatedMerged,
            NoMerged,
            UnionMerged
        }

        public enum enuCycle
        {
            OBJECT_NULL = 0
        }

        public enum enuDirection
        {
            enuDown,
            enuLeft,
            enuRight,
            enuUp
        }

        public enum enuHAlign
        {
            Center,
            General,
            H_AVAGE,
            H_CENTER,
            H_LEFT,
            H_RIGHT,
            Left,
            Right
        }

        public enum enuPasteType
        {
            All,
            AllUsingSourceTheme,
            FormatBrush,
            Formats,
            Formulas,
            FormulasAndNumberFormats,
            FormulasValueAndNumberFormats,
            PasteAll,
            PasteFormat,
            PasteFormatAndFormula,
            PasteFormula,
            PasteValue,
            Values,
            ValuesAndNumberFormats
        }

        public enum enuSheetType
        {
            KDS_SHEETTYPE_EFFORT = 0
        }

        public enum enuVAlign
        {
            Bottom,
            Center,
            Top,
            V_BOTTOM,
            V_CENTER,
            V_TOP
        }

        public enum enumSheetDisplayModel
        {
            AllView,
            DesignView,
            DisplayOut,
            Formula,
            Item,
            NoteModel
        }

        public enum enumXlBorderSideStyle
        {
            Dashed,
            Dotted,
            Double,
            Hairline,
            Medium,
            MediumDashDot,
            MediumDashDotDot,
            MediumDashed,
            None,
            SlantDashDot,
            Thick,
            Thin
        }

        public enum enumXlCharacterSet
        {
            AscII,
            DoubleByte,
            Outlook,
            Unicode
        }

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
            xlCustomDateTimeFormat,
            xlGeneralDateTimeFormat,
            xlGregorianDateFormat,
            xlLongTimeFormate,
            xlNormalDateFormat,
            xlTimeFormate
        }

        public enum enumXlHorizontalPosition
        {
            xlHPCenter,
            xlHPLeft,
            xlHPNearest,
            xlHPRight
        }

        public enum enumXlKDBaseFormatType
        {
            Account,
            Chn,
            Currency,
            Date,
            General,
            Mask,
            Multilingual,
            Number,
            Percent,
            ScientCount,
            Txt
        }

        public enum enumXlNumNegativeFormat
        {
            enumXlNumNegativeFormat0,
            enumXlNumNegativeFormat1,
            enumXlNumNegativeFormat2,
            enumXlNumNegativeFormat3,
            enumXlNumNegativeFormat4,
            enumXlNumNegativeFormat5
        }

        public enum enumXlPercentNegativeFormat
        {
            Format1,
            Format2,
            Format3,
            None
        }

        public enum enumXlVerticalPosition
        {
            xlVPBottom,
            xlVPCenter,
            xlVPNearest,
            xlVPTop
        }
    }
}
