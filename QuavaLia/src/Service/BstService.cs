/*
 * Fetches Bst records for one chart number and date range through BstDao, and filters a list
 * already loaded by matching each Memo against a regular expression.
 */
using System;
using QuavaLia.Dao;
using QuavaLia.Dao.Entity;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace QuavaLia.Service
{
    public class BstService
    {
        private readonly BstDao _bstDao;

        public BstService()
        {
            _bstDao = new BstDao();
        }

        /// <summary>
        /// 처방할 리스트
        /// </summary>
        /// <param name="chartNo"></param>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public IEnumerable<Bst> GetBst(string chartNo, DateTime begin, DateTime end)
        {
            return _bstDao.Get(chartNo, begin, end);
        }

        public IEnumerable<Bst> GetMatchedBst(IEnumerable<Bst> srcList, string regExp)
        {
            // The pattern is compiled once per call. Where is lazy, so Memo values are tested only
            // when the caller enumerates the result.
            var regex = new Regex(regExp);
            return srcList.Where(x => regex.IsMatch(x.Memo));
        }
    }
}
