/*
 * Line row under Year, WNo and ONo carrying CgCode, KName and Item text, TrDose as a double, TrDay
 * as an int, and the int fields CdGubun, BCG and OneTwo.
 */
namespace QuavaLia.Dao.Entity
{
    public class Tr
    {
        public int Year { get; set; }
        public int WNo { get; set; }
        public int ONo { get; set; }
        public string CgCode { get; set; }
        public string KName { get; set; }
        public string Item { get; set; }
        public int CdGubun { get; set; } 
        public int BCG { get; set; } 
        public double TrDose { get; set; }
        public int TrDay { get; set; }
        public int OneTwo { get; set; }
    }
}
