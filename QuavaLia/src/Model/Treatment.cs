/*
 * Merges one treatment line from three entity records into a single flat object. The order fields
 * and the code fields come from Tr. The result text and the lab flag come from TrEtc. The last
 * three values come from SutakCode. Values are copied once in the constructor, so a later change
 * to an entity does not reach this object. This type is separate from
 * QuavaLia.Operator.Request.Treatment, which carries only an insurance code.
 */
using QuavaLia.Dao.Entity;

namespace QuavaLia.Model
{
    public class Treatment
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
        public string SRes1 { get; set; }
        public string SRes2 { get; set; }
        public string MRes { get; set; }
        public string CRes { get; set; }
        public int IsUbLab { get; set; }       
        public double TrYak { get; set; }
        public int TrCnt { get; set; }
        public int BunupGubun { get; set; }

        /// <summary>
        /// Each argument is used without a null check, so passing null for tr, tretc or sutak
        /// throws NullReferenceException and no object is returned.
        /// </summary>
        public Treatment(Tr tr, TrEtc tretc, SutakCode sutak)
        {
            this.Year = tr.Year;
            this.WNo = tr.WNo;
            this.ONo = tr.ONo;
            this.CgCode = tr.CgCode;
            this.KName = tr.KName;
            this.Item = tr.Item;
            this.CdGubun = tr.CdGubun;
            this.BCG = tr.BCG;
            this.TrDose = tr.TrDose;
            this.TrDay = tr.TrDay;
            this.OneTwo = tr.OneTwo;
            this.SRes1 = tretc.SRes1;
            this.SRes2 = tretc.SRes2;
            this.MRes = tretc.MRes;
            this.CRes = tretc.CRes;
            this.IsUbLab = tretc.IsUbLab;
            this.TrYak = sutak.TrYak;
            this.TrCnt = sutak.TrCnt;
            this.BunupGubun = sutak.BunupGubun;
        }
    }    
}
