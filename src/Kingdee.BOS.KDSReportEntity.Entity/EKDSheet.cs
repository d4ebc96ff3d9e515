/*
 * Plain settable properties of one stored sheet, with no logic; FSheetType uses enuSheetType,
 * whose only member is 0.
 */
using System;
using Kingdee.BOS.KDSReportCommon.Enums;

namespace Kingdee.BOS.KDSReportEntity.Entity
{
    /// <summary>
    /// A stored report sheet's properties.
    /// </summary>
    public class EKDSheet
    {
        public Guid FSheetID { get; set; }

        public Guid FSampleSheetID { get; set; }

        public string FName { get; set; }

        public KDSEnums.enuSheetType FSheetType { get; set; }

        public bool FIsVisible { get; set; }

        public bool FIsLocked { get; set; }
    }
}
