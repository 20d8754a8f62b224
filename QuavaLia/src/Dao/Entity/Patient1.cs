/*
 * Holds a second phone number, Tel2, for a chart number.
 */
namespace QuavaLia.Dao.Entity
{
    public class Patient1
    {
        public string CNo { get; set; }
        public string Tel2 { get; set; }
    }
}
