/*
 * View modes with fixed values: None is zero, Popup is one.
 */
namespace DeskInfo.App.Models
{
	public enum ViewType : int
	{
		None = 0,
		Popup = 1
	}
}
