/*
 * Returns the vital records for one chart number between begin and end by passing the call
 * straight to VitalDao, which decides whether the bounds are inclusive.
 */
using QuavaLia.Dao;
using QuavaLia.Dao.Entity;
using System;
using System.Collections.Generic;

namespace QuavaLia.Service
{
    public class VitalService
    {
        private readonly VitalDao _vitalDao;
        public VitalService()
        {
            _vitalDao = new VitalDao();
        }
        public IEnumerable<Vital> GetVitalList(string chartNo, DateTime begin, DateTime end)
        {
            return _vitalDao.GetVitalList(chartNo, begin, end);
        }
    }
}
