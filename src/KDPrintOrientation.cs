/*
 * Chooses the print page orientation: Auto, portrait or landscape.
 */
namespace Kingdee.BOS.WinForm.KDS20Lib
{
	public enum KDPrintOrientation
	{
		Auto,
		Portrait,
		Landscape
	}
}
