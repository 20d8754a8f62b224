/*
 * Reads patient records through PatientDao, with one lookup that also requires a matching mobile
 * number from Patient1Dao.
 */
using QuavaLia.Dao;
using QuavaLia.Dao.Entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuavaLia.Service
{
    public class PatientService
    {
        private readonly PatientDao _patientDao;
        private readonly Patient1Dao _patient1Dao;
        public PatientService()
        {
            _patientDao = new PatientDao();
            _patient1Dao = new Patient1Dao();
        }
        public Patient GetPatient(string chartNo)
        {
            return _patientDao.Get(chartNo);
        }
        /// <summary>
        /// Finds candidates by name, gender and birth date, keeps only those whose CNo also appears
        /// among the Patient1 rows for the mobile number, and returns the first one or null. For
        /// example, name matches with CNo 7 and 9 and a mobile match on 9 give the patient with CNo
        /// 9.
        /// </summary>
        public Patient GetPatient(string name, string gender, DateTime birth, string mobileNo)
        {
            IEnumerable<Patient> patientList = _patientDao.Get(name, gender, birth);
            IEnumerable<Patient1> patient1List = _patient1Dao.GetByMobileNo(mobileNo);

            return patientList.Join(patient1List, 
                    p => p.CNo, 
                    p1 => p1.CNo, 
                    (p, p1) => p).FirstOrDefault();
        }

        public IEnumerable<Patient> GetPatients(string name, string registrationNumber)
        {
            return _patientDao.Get(name, registrationNumber);
        }
    }
}
