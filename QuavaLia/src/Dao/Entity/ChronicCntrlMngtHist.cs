/*
 * One history row per chart number, with its date columns held as strings rather than DateTime. Id
 * and CreateDt stay null until set.
 */
using System;

namespace QuavaLia.Dao.Entity
{
    public class ChronicCntrlMngtHist
    {
        public long? Id { get; set; }

        public string Cno { get; set; }

        public string ParticipDate { get; set; }

        public string PlanDate { get; set; }

        public string RedStartDate { get; set; }

        public string RedEndDate { get; set; }

        public int Excld { get; set; }
        public DateTime? CreateDt { get; set; }
    }
}
