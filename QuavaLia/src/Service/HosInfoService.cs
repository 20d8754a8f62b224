/*
 * Thin wrapper that passes hospital-info lookups straight to its data access object, with no
 * caching, filtering or checks of its own.
 */
using QuavaLia.Dao;
using System.Collections.Generic;

namespace QuavaLia.Service
{
    public class HosInfoService
    {
        private readonly HosInfoDao _hosInfoDao = new HosInfoDao();

        public HosInfoService() { }

        public IEnumerable<Dao.Entity.HosInfo> GetAllHosInfo()
        {
            return _hosInfoDao.GetAll();
        }

        public Dao.Entity.HosInfo GetHosInfo(string hospitalNo)
        {
            return _hosInfoDao.Get(hospitalNo);
        }
    }
}
