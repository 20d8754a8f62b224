/*
 * Result text for a Year, WNo, ONo and CgCode: four string result fields plus an int IsUbLab.
 */
namespace QuavaLia.Dao.Entity
{
    public class TrEtc
    {
        public int Year { get; set; }
        public int WNo { get; set; }
        public int ONo { get; set; }
        public string CgCode { get; set; }
        public string SRes1 { get; set; }
        public string SRes2 { get; set; }
        public string MRes { get; set; }
        public string CRes { get; set; }
        public int IsUbLab { get; set; }
    }
}
