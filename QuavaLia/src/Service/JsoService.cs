/*
 * Read-only facade over the data access object for Jso records, giving the latest record or all
 * records for a chart number within a date range.
 */
using QuavaLia.Dao;
using QuavaLia.Dao.Entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuavaLia.Service
{
    public class JsoService
    {
        private readonly JsoDao _jsoDao;

        public JsoService()
        {
            _jsoDao = new JsoDao();
        }

        public Jso GetLastJso(string chartNo, DateTime begin, DateTime end)
        {
            return _jsoDao.GetLastJs(chartNo, begin, end);
        }

        public IEnumerable<Jso> GetJsoList(string chartNo, DateTime begin, DateTime end)
        {
            return _jsoDao.GetJsoList(chartNo, begin, end);
        }

        public Jso GetJso(string chartNo, DateTime visitDate, int visitNo)
        {
            // Queries a one-day range, then keeps the record whose WNo equals visitNo;
            // SingleOrDefault gives null on no match and throws if two match.
            return _jsoDao.GetJsoList(chartNo, visitDate, visitDate).Where(x => x.WNo == visitNo).SingleOrDefault();
        }
    }
}
