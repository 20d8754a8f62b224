/*
 * Row under Year, WNo and ONo, with TrYak as a double and TrCnt and BunupGubun as ints.
 */
namespace QuavaLia.Dao.Entity
{
    public class SutakCode
    {
        public int Year { get; set; }
        public int WNo { get; set; }
        public int ONo { get; set; }
        public double TrYak { get; set; }
        public int TrCnt { get; set; }
        public int BunupGubun { get; set; }
    }
}
