/*
 * Wraps the Raldanor patient data access object for lookups by id, hospital, chart number or
 * patient id, and for saving and deleting. SavePatient chooses between insert and update from the
 * entity's Id.
 */
using QuavaLia.Dao;
using QuavaLia.Dao.Entity;
using QuavaLia.Util;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace QuavaLia.Service
{
    public class RaldanorPatientService
    {
        private readonly RaldanorPatientDao _raldanorPatientDao = new RaldanorPatientDao();

        public RaldanorPatientService() { }

        public RaldanorPatient GetPatientById(long id)
        {
            return _raldanorPatientDao.Get(id);
        }

        public IEnumerable<RaldanorPatient> GetAllPatients(string hospitalId)
        {
            return _raldanorPatientDao.GetAll(hospitalId);
        }

        public IEnumerable<RaldanorPatient> GetPatientsByChartNo(string hospitalId, string chartNo)
        {
            return _raldanorPatientDao.GetAllByChartNo(hospitalId, chartNo);
        }

        public RaldanorPatient GetPatientByChartNo(string hospitalId, string chartNo)
        {
            // Takes the first of possibly several matches, or null when there are none.
            return _raldanorPatientDao.GetAllByChartNo(hospitalId, chartNo).FirstOrDefault();
        }

        public IEnumerable<RaldanorPatient> GetPatientsByPatientId(string hospitalId, string patientId)
        {
            return _raldanorPatientDao.GetAllByPatientId(hospitalId, patientId);
        }

        public bool SavePatient(RaldanorPatient patient)
        {
            // A null or non-positive Id means a new row: Id 0 with Insert returning 15 sets Id to
            // 15 and returns true, while a return of 0 leaves Id unchanged and gives false.
            // Updates always report true.
            if (patient.Id == null || patient.Id < 1)
            {
                var newPatientId = _raldanorPatientDao.Insert(patient);
                if (newPatientId > 0)
                {
                    patient.Id = newPatientId;
                }
                return newPatientId > 0;
            }

            _raldanorPatientDao.Update(patient);
            return true;
        }

        /// <summary>
        /// Returns a new, empty entity that is not stored until it is passed to SavePatient.
        /// </summary>
        public RaldanorPatient CreateRaldanorPatient()
        {
            return new RaldanorPatient();
        }

        public void DeletePatient(RaldanorPatient patient)
        {
            _raldanorPatientDao.Delete(patient);
        }

        public void DeletePatientByPatientId(RaldanorPatient patient)
        {
            _raldanorPatientDao.DeleteByPatientId(patient);
        }
    }
}
