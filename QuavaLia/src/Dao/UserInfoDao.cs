/*
 * Fetches userinfo rows for a user id, returning the user name and the yoyangnum column that
 * HosInfoDao.Get filters by; every matching row is returned, possibly none.
 */
using System.Collections.Generic;
using QuavaLia.Dao.Entity;
using Dapper;
using QuavaLia.Util;
using QuavaLia.Database;

namespace QuavaLia.Dao
{
    public class UserInfoDao
    {
        private readonly string _tableName = "userinfo";

        public IEnumerable<UserInfo> Get(string userId)
        {
            var query =
@"
SELECT
    userid
   ,uname
   ,yoyangnum
FROM
    " + _tableName + @"
WHERE
    userid = " + FormatUtil.QuotedString(userId) + @"
;";

            return QueryFactory
                .Get<UserInfo>(query);
        }
    }
}
