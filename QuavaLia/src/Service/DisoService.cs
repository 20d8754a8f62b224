/*
 * Fetches the diagnoses for a year and receipt number, and checks whether any diagnosis code falls
 * under a chronic-disease code prefix from DiseaseCode.
 */
using QuavaLia.Dao;
using QuavaLia.Dao.Entity;
using QuavaLia.Const;
using System.Collections.Generic;
using System.Linq;

namespace QuavaLia.Service
{
    public class DisoService
    {
        private readonly DisoDao _disoDao;

        public DisoService()
        {
            _disoDao = new DisoDao();
        } 

        /// <summary>
        /// 진단 리스트
        /// </summary>
        /// <param name="year"></param>
        /// <param name="receiptNo"></param>
        /// <returns></returns>
        public IEnumerable<Diso> GetDiso(int year, int receiptNo)
        {
            return _disoDao.Get(year, receiptNo);
        }

        public bool RaldanorChronicDiseaseExists(IEnumerable<Diso> disoList)
        {
            // An empty list has no codes to test and yields false.
            if (!disoList.Any())
                return false;

            // Every code is tested against every prefix. The first SCode that starts with any
            // prefix ends the search with true.
            foreach (var diso in disoList)
            {
                foreach (var chronicCodePrefix in DiseaseCode.ChronicDiseaseCodePrefixes)
                {
                    if (diso.SCode.StartsWith(chronicCodePrefix))
                        return true;
                }
            }
            return false;
        }
    }
}
