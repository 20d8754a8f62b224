/*
 * Reads user rows from the USERINFO table through QueryFactory, mapping each selected column onto
 * a UserInfo entity.
 */
using System.Collections.Generic;
using TelnoNix.Dao.Base;
using TelnoNix.Dao.Entity;
using TelnoNix.Database;

namespace TelnoNix.Dao
{
    /// <summary>
    /// Dao implementation for 'USERINFO' table.
    /// </summary>
    public class UserInfoDao : IDaoAll<UserInfo>, IDao
    {
        public IEnumerable<UserInfo> GetAll()
        {
            // Excludes users whose ACCESSDENY is nonzero and returns the rest sorted by UNAME
            // ascending.
            return QueryFactory.Get<UserInfo>(@"
SELECT
    USERID
   ,UNAME
   ,YOYANGNUM
   ,DOCTOR
   ,REGINUM
FROM
    USERINFO
WHERE ACCESSDENY = 0
ORDER BY UNAME ASC;
", null, null, true);
        }
    }
}
