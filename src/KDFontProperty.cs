/*
 * Names font attributes: the style flags plus the font name and size.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib
{
    public enum KDFontProperty
    {
        Regular,
        Bold,
        Italic,
        UnderLine,
        Strikeout,
        Name,
        Size
    }
}
