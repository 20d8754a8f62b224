/*
 * Stores per-hospital user records in raldanor_user, each tying a ysr_user_id to a user_id along
 * with an access token, a refresh token, issue and expiry times and a status. Reads go by id, by
 * hospital, or by hospital plus ysr_user_id. Insert adds a row, and Update overwrites every column
 * of the row with entity.Id while stamping updated_at from the database clock.
 */
using Dapper;
using QuavaLia.Dao.Entity;
using QuavaLia.Database;
using QuavaLia.Util;
using System.Collections.Generic;

namespace QuavaLia.Dao
{
    public class RaldanorUserDao
    {
        private readonly string _tableName = "raldanor_user";

        /// <summary>
        /// Returns a sequence, empty when the id is absent.
        /// </summary>
        public IEnumerable<RaldanorUser> Get(long id)
        {
            return QueryFactory.Get<RaldanorUser>(
@"
SELECT
    *
FROM
    " + _tableName + @"
WHERE
    id = " + FormatUtil.QuotedString(id) + @"
;");
        }

        public IEnumerable<RaldanorUser> GetAll(string hospitalId)
        {
            return QueryFactory.Get<RaldanorUser>(
@"
SELECT
    *
FROM
    " + _tableName + @"
WHERE
    hospital_id = " + FormatUtil.QuotedString(hospitalId) + @"
"
);
        }

        /// <summary>
        /// Every row with both values is returned; the result is not reduced to one.
        /// </summary>
        public IEnumerable<RaldanorUser> Get(string hospitalId, string ysrUserId)
        {
            return QueryFactory.Get<RaldanorUser>(
@"
SELECT
    *
FROM
    " + _tableName + @"
WHERE
    ysr_user_id = " + FormatUtil.QuotedString(ysrUserId) + @"
    AND hospital_id = " + FormatUtil.QuotedString(hospitalId) + @"
;");
        }

        /// <summary>
        /// IssuedAt and ExpireAt are quoted with the flags true, false, the same as in Update, so
        /// both statements write these times alike; Status goes in unquoted.
        /// </summary>
        public long Insert(RaldanorUser entity)
        {
            return QueryFactory.Execute(
string.Format(@"
INSERT INTO {0}
    (
        ysr_user_id
       ,hospital_id
       ,user_id
       ,access_token
       ,refresh_token
       ,issued_at
       ,expire_at
       ,status
    )
VALUES
    (
        {1}
        ,{2}
        ,{3}
        ,{4}
        ,{5}
        ,{6}
        ,{7}
        ,{8}
    )
;", _tableName
    , FormatUtil.QuotedString(entity.YsrUserId)
    , FormatUtil.QuotedString(entity.HospitalId)
    , FormatUtil.QuotedString(entity.UserId)
    , FormatUtil.QuotedString(entity.AccessToken)
    , FormatUtil.QuotedString(entity.RefreshToken)
    , FormatUtil.QuotedString(entity.IssuedAt, true, false)
    , FormatUtil.QuotedString(entity.ExpireAt, true, false)
    , entity.Status),
"id");
        }

        /// <summary>
        /// Every column is rewritten, so fields left unset on the entity overwrite the stored
        /// values, including the tokens.
        /// </summary>
        public void Update(RaldanorUser entity)
        {
            // LOCALTIMESTAMP on PostgreSQL, current timestamp otherwise.
            var timestampTxt =
                ConnectionStringFactory.UsingPostgreSql ? "LOCALTIMESTAMP" : "current timestamp";
            QueryFactory.Execute(
string.Format(@"
UPDATE {0}
SET
    ysr_user_id = {1}
   ,hospital_id = {2}
   ,user_id = {3}
   ,access_token = {4}
   ,refresh_token = {5}
   ,issued_at = {6}
   ,expire_at = {7}
   ,status = {8}
   ,updated_at = {9}
WHERE
    id = {10}
;"
,_tableName
, FormatUtil.QuotedString(entity.YsrUserId)
, FormatUtil.QuotedString(entity.HospitalId)
, FormatUtil.QuotedString(entity.UserId)
, FormatUtil.QuotedString(entity.AccessToken)
, FormatUtil.QuotedString(entity.RefreshToken)
, FormatUtil.QuotedString(entity.IssuedAt, true, false)
, FormatUtil.QuotedString(entity.ExpireAt, true, false)
, entity.Status
, timestampTxt
, entity.Id));
        }
    }
}
