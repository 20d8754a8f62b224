/*
 * Pairs a clicked content's ID with the link to open.
 */
namespace DeskInfo.App.Models
{
    public class DeskInfoClickContent
    {
        public int ContentId { get; set; }
        public string Link { get; set; }
    }
}
