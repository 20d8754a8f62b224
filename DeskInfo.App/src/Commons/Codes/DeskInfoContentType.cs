/*
 * Content kinds, Material as 1 and Webinar as 2.
 */
namespace DeskInfo.App.Commons.Codes
{
    public enum DeskInfoContentType : int
    {
        Material = 1,
        Webinar = 2
    }
}
