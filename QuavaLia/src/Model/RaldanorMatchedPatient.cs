/*
 * Internal holder for one matched patient's identity, contact, chart and registration values. It
 * has settable properties and no logic.
 */
using System;

namespace QuavaLia.Model
{
    class RaldanorMatchedPatient
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Gender { get; set; }
        /// <summary>
        /// Birth is not nullable, so if it is never set it stays at DateTime.MinValue.
        /// </summary>
        public DateTime Birth { get; set; }
        public string MobileNo { get; set; }
        public string ChartNo { get; set; }
        public string RegistrationNumber { get; set; }
    }
}
