/*
 * Reads and writes RaldanorHospital rows through RaldanorHospitalDao. SaveHospital picks insert or
 * update from the entity's Id. CreateRaldanorHospital builds an entity with no Id, so saving it
 * inserts.
 */
using QuavaLia.Dao;
using QuavaLia.Dao.Entity;
using System.Linq;
using System.Collections.Generic;

namespace QuavaLia.Service
{
    public class RaldanorHospitalService
    {
        private readonly RaldanorHospitalDao _raldanorHospitalDao = new RaldanorHospitalDao();

        public RaldanorHospitalService() { }

        public IEnumerable<RaldanorHospital> GetAllHospital()
        {
            return _raldanorHospitalDao.GetAll();
        }

        public RaldanorHospital GetHospital(string hospitalNo)
        {
            // Returns the first row for the hospital number, or null when none matches.
            return _raldanorHospitalDao.Get(hospitalNo).ToList().FirstOrDefault();
        }

        public bool SaveHospital(RaldanorHospital hospital)
        {
            // A null Id or one below 1 means the row is not stored yet. Insert is expected to
            // return the new key. Only a positive key is written back to the entity and counted as
            // success, so a result of 0 leaves Id as it was and returns false.
            if (hospital.Id == null || hospital.Id < 1)
            {
                var id = _raldanorHospitalDao.Insert(hospital);
                if(id > 0)
                    hospital.Id = id;
                return id > 0;
            }
            else
            {
                // Update's outcome is not checked. This branch reports true whenever Update
                // returns without throwing.
                _raldanorHospitalDao.Update(hospital);
                return true;
            }
        }

        public RaldanorHospital CreateRaldanorHospital(string hospitalNo, string hospitalId)
        {
            return new RaldanorHospital { HospitalNo = hospitalNo, HospitalId = hospitalId };
        }
    }
}
