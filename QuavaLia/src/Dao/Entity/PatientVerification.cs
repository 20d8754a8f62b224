/*
 * Identity details for a chart number. BirthDay and CreatedAt are not nullable, so an unset value
 * reads as DateTime.MinValue. Foreigner and Provider are plain ints whose meanings this class does
 * not define.
 */
using System;

namespace QuavaLia.Dao.Entity
{
    public class PatientVerification
    {
        public long? Id { get; set; }
        public string ChartNo { get; set; }
        public string Name { get; set; }
        public string Gender { get; set; }
        public DateTime BirthDay { get; set; }
        public string Mobile { get; set; }
        public string MobileServiceProvider { get; set; }
        public int Foreigner { get; set; }
        public int Provider { get; set; }
        public string RegistrationNo { get; set; }
        public DateTime CreatedAt { get; set; }
    }
}
