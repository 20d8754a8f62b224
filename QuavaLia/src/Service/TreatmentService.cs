/*
 * Builds Treatment objects for one year and receipt number by combining rows from three DAOs.
 */
using QuavaLia.Dao;
using QuavaLia.Dao.Entity;
using QuavaLia.Model;
using System.Collections.Generic;
using System.Linq;

namespace QuavaLia.Service
{
    public class TreatmentService
    {
        private readonly TroDao _troDao;
        private readonly TrEtcoDao _tretcoDao;
        private readonly SutakCodeoDao _sutakcodeoDao;

        public TreatmentService()
        {
            _troDao = new TroDao();
            _tretcoDao = new TrEtcoDao();
            _sutakcodeoDao = new SutakCodeoDao();
        }
        /// <summary>
        /// Inner-joins the three lists on the pair WNo and ONo, so a pair appears only if all three
        /// sources have it. Duplicates multiply: two matching rows in one list, three in another
        /// and one in the third give six Treatments for that pair. The joins are deferred and run
        /// again on each enumeration.
        /// </summary>
        public IEnumerable<Treatment> GetTreatmentList(int year, int receiptNo)
        {
            IEnumerable<Tr> tros = _troDao.GetTrList(year, receiptNo);
            IEnumerable<TrEtc> tretcos = _tretcoDao.GetTrEtcList(year, receiptNo);
            IEnumerable<SutakCode> sutakcodes = _sutakcodeoDao.GetSutakList(year, receiptNo);

            return tros.Join(tretcos,
                tro => new { tro.WNo, tro.ONo },
                tretco => new { tretco.WNo, tretco.ONo },
                (tro, tretco) => new { tro, tretco })
                .Join(sutakcodes,
                a => new { a.tro.WNo, a.tro.ONo },
                sutako => new { sutako.WNo, sutako.ONo },
                (a, sutako) => new Treatment(a.tro, a.tretco, sutako));
        }
    }
}
