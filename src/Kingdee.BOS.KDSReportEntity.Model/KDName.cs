namespace Kingdee.BOS.KDSReportEntity.Model
{
    /// <summary>
    /// A workbook name as the report model stores it.
    /// </summary>
    public class KDName
    {
        public KDName(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public string RefersTo { get; set; }

        public bool Hidden { get; set; }

        public int MacroType { get; set; }
    }
}
