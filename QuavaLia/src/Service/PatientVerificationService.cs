/*
 * Reads and stores patient verification records through PatientVerificationDao, and stores only
 * new records.
 */
using QuavaLia.Dao;
using QuavaLia.Dao.Entity;

namespace QuavaLia.Service
{
    public class PatientVerificationService
    {
        private readonly PatientVerificationDao _patientVerificationDao;
        public PatientVerificationService()
        {
            _patientVerificationDao = new PatientVerificationDao();
        }
        public PatientVerification GetLast(string chartNo)
        {
            return _patientVerificationDao.GetLast(chartNo);
        }

        /// <summary>
        /// Only records whose Id is null or below 1 are inserted. A positive Id from Insert is
        /// written back into the object and true is returned. Records that already have an Id are
        /// left unchanged and return false.
        /// </summary>
        public bool Save(PatientVerification patientVerification)
        {
            if(patientVerification.Id == null || patientVerification.Id < 1)
            {
                long newId = _patientVerificationDao.Insert(patientVerification);
                if (newId > 0)
                    patientVerification.Id = newId;
                return newId > 0;
            }
            else
            {
                return false;
            }
        }
    }
}
