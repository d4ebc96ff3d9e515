using System.Collections.Generic;

namespace Kingdee.BOS.KDSReportEntity.Entity
{
    /// <summary>
    /// A stored report: its workbook bytes and its sheets.
    /// </summary>
    public class EKDReport
    {
        public byte[] Blob { get; set; }

        public List<EKDSheet> Sheets { get; } = new List<EKDSheet>();
    }
}
