/*
 * Inserts Raldanor visit records, reads them by chart number, date and visit number, and checks
 * whether a matching visit is already stored.
 */
namespace QuavaLia.Service
{
    using QuavaLia.Dao;
    using QuavaLia.Dao.Entity;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class RaldanorVisitService
    {
        private readonly RaldanorVisitDao _raldanorVisitDao = new RaldanorVisitDao();

        public RaldanorVisitService() { }

        public bool SaveVisit(RaldanorVisit visit)
        {
            // Only new visits are inserted; a visit with a positive Id is never updated and
            // returns false.
            if (visit.Id == null || visit.Id < 1)
            {
                var newVisitId = _raldanorVisitDao.Insert(visit);
                if (newVisitId > 0)
                {
                    visit.Id = newVisitId;
                }
                return newVisitId > 0;
            }

            return false;
        }

        public bool Exists(RaldanorVisit visit)
        {
            // A missing VisitDate searches today's visits; a match needs the same patient id and
            // service type.
            return _raldanorVisitDao.GetAll(visit.ChartNo, visit.VisitDate ?? DateTime.Today, visit.VisitNo).Any(x => x.PatientId.Equals(visit.PatientId) && x.ServiceType == visit.ServiceType);
        }

        public IEnumerable<RaldanorVisit> GetVisits(string chartNo, DateTime visitDate, int visitNo)
        {
            return _raldanorVisitDao.GetAll(chartNo, visitDate, visitNo);
        }
    }
}
