/*
 * Link kinds; Material and Webinar share the content-type values, and Main is 99.
 */
namespace DeskInfo.App.Commons.Codes
{
    public enum DeskInfoLinkType : int
    {
        Material = 1,
        Webinar = 2,
        Main = 99
    }
}
