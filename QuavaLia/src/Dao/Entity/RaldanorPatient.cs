/*
 * Links a chart number to a Raldanor patient and hospital. Its members are public fields, so
 * reflection over properties alone misses them.
 */
using System;

namespace QuavaLia.Dao.Entity
{
    public class RaldanorPatient
    {
        public long? Id;

        public string ChartNo;
        public string HospitalId;
        public string PatientId;

        public DateTime? CreatedAt;
        public DateTime? UpdatedAt;

        public int ServiceType;
    }
}
