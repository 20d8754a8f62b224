/*
 * Pairs a HospitalNo with a Raldanor HospitalId. Id and both timestamps stay null until set.
 */
using System;

namespace QuavaLia.Dao.Entity
{
    public class RaldanorHospital
    {
        public long? Id { get; set; }

        public string HospitalNo { get; set; }

        public string HospitalId { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }
    }
}
