/*
 * Call kinds with fixed integer values 1 to 3: Direct, Home and Popup.
 */
namespace DeskInfo.App.Commons.Codes
{
    public enum DeskInfoCallType: int
    {
        Direct = 1,
        Home = 2,
        Popup = 3
    }
}
