/*
 * Loads chronic-disease management participation history valid on a base day, keeps entries whose
 * RedEndDate text parses to a date after the base date, and orders them latest end first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuavaLia.Dao;
using QuavaLia.Dao.Entity;

namespace QuavaLia.Service
{
    public class ChronicDiseaseManagementParticipationHistoryService
    {
        private readonly ChronicCntrlMngtHistDao _chronicCntrlMngtHistDao = new ChronicCntrlMngtHistDao();

        public ChronicDiseaseManagementParticipationHistoryService() { }

        public IEnumerable<ChronicCntrlMngtHist> GetValidHistory(DateTime baseDate)
        {
            return _chronicCntrlMngtHistDao.GetAllValid(baseDate.Date)
                .Where(x =>
                {
                    // The test uses the full baseDate with its time, but the DAO gets only the
                    // date part. An end date that parses to midnight of the base day is dropped
                    // once baseDate has any time.
                    bool result = DateTime.TryParse(x.RedEndDate, out DateTime dateTime);
                    return result && dateTime > baseDate;
                })
                .OrderByDescending(x => DateTime.Parse(x.RedEndDate));
        }
    }
}
