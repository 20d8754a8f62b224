/*
 * Row with SCode and the Year, WNo and ONo fields that Tr, TrEtc and SutakCode also carry.
 */
namespace QuavaLia.Dao.Entity
{
    public class Diso
    {
        public int Year { get; set; }
        public int WNo { get; set; }
        public int ONo { get; set; }
        public string SCode { get; set; }
    }
}
