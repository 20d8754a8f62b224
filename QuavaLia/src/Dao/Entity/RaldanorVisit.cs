/*
 * One visit of a chart number's Raldanor patient on VisitDate, with a VisitNo and the same int
 * ServiceType that RaldanorPatient carries.
 */
using System;

namespace QuavaLia.Dao.Entity
{
    public class RaldanorVisit
    {
        public long? Id { get; set; }

        public string ChartNo { get; set; }

        public string PatientId { get; set; }

        public DateTime? VisitDate { get; set; }

        public int VisitNo { get; set; }

        public DateTime? CratedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public int ServiceType { get; set; }
    }
}
