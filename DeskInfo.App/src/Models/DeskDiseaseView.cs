namespace DeskInfo.App.Models
{
    /// <summary>
    /// Disease category attached to a content item; the home list sorts older items by Name.
    /// </summary>
    public class DeskDiseaseView
    {
        /// <summary>
        /// 질환 ID
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 질환 명
        /// </summary>
        public string Name { get; set; }
    }
}
