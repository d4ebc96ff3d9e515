// Stand-in for the FarPoint grid's Excel flags: options of opening and saving Excel files.
namespace FarPoint.Excel
{
    public enum ExcelOpenFlags
    {
        DecodeFormula
    }

    public enum ExcelSaveFlags
    {
        SaveCustomColumnHeaders,
        NoFlagsSet,
        UseOOXMLFormat
    }
}
