namespace Kingdee.BOS.KDSReportEntity.Entity
{
    /// <summary>
    /// A cell rectangle, inclusive at both ends.
    /// </summary>
    public class EKDSelection
    {
        public int StartRow { get; set; }

        public int StartColumn { get; set; }

        public int EndRow { get; set; }

        public int EndColumn { get; set; }
    }
}
