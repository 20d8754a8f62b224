/*
 * Stores Raldanor user records and their login tokens, getting or refreshing tokens through
 * RaldanorLoginApiService when needed. UpdateUserToken is the entry point: it chooses a fresh
 * token request or a refresh from whether tokens exist and from VerifyToken's checks. Whatever the
 * result, it then saves the user and reloads it from the store. The two token calls write status,
 * tokens and issue and expiry times onto the passed user and clear them all on failure.
 */
using QuavaLia.Dao;
using QuavaLia.Dao.Entity;
using QuavaLia.Service.Response;
using QuavaLia.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace QuavaLia.Service
{
    public class RaldanorUserService
    {
        private readonly RaldanorUserDao _raldanorUserDao = new RaldanorUserDao();
        public RaldanorUserService() { }

        public IEnumerable<RaldanorUser> GetUsers(string hospitalId)
        {
            return _raldanorUserDao.GetAll(hospitalId);
        }

        public RaldanorUser GetUser(string hospitalId, string ysrUserId)
        {
            // Get yields a sequence; the first match is taken, and null is returned when there is
            // none.
            return _raldanorUserDao.Get(hospitalId, ysrUserId).ToList().FirstOrDefault();
        }
        public RaldanorUser GetUser(long id)
        {
            return _raldanorUserDao.Get(id).ToList().FirstOrDefault();
        }

        public bool SaveUser(RaldanorUser user)
        {
            // A null or non-positive Id means insert; the new id is written back only when it is
            // positive, so a failed insert leaves Id as it was and returns false. Updates always
            // report true.
            if (user.Id == null || user.Id < 1)
            {
                var newInsertedId = _raldanorUserDao.Insert(user);
                if (newInsertedId > 0)
                {
                    user.Id = newInsertedId;
                }
                return newInsertedId > 0;
            }

            _raldanorUserDao.Update(user);
            return true;
        }

        public RaldanorUser CreateRaldanorUser()
        {
            return new RaldanorUser();
        }

        /// <summary>
        /// A token counts as valid only with status 200, both tokens non-blank, an issue time
        /// already past and an expiry still ahead. For example, a token issued an hour ago that
        /// expires in an hour passes, while one expiring now fails.
        /// </summary>
        public bool VerifyToken(RaldanorUser user)
        {
            if (user.Status != 200)
            {
                return false;
            }
            if (string.IsNullOrWhiteSpace(user.AccessToken))
            {
                return false;
            }
            if (string.IsNullOrWhiteSpace(user.RefreshToken))
            {
                return false;
            }
            if (user.IssuedAt == null)
            {
                return false;
            }
            if (user.IssuedAt >= DateTime.Now)
            {
                return false;
            }
            if (user.ExpireAt == null)
            {
                return false;
            }
            if (user.ExpireAt <= DateTime.Now)
            {
                return false;
            }

            return true;
        }

        public bool TokenExists(RaldanorUser user)
        {
            // True only when both tokens are non-blank; one blank token is enough to report that
            // there are none.
            return !(string.IsNullOrWhiteSpace(user.AccessToken) || string.IsNullOrWhiteSpace(user.RefreshToken));
        }

        public bool UpdateUserToken(RaldanorUser user)
        {
            try
            {
                if (!TokenExists(user))
                {
                    LogService.Instance.WriteLog("RaldanorUser Token not exists. : " + user.HospitalId + ", " + user.YsrUserId + ", " + user.UserId);
                    if (!GetRaldanorUserToken(user))
                    {
                        LogService.Instance.WriteLog("RaldanorUser get token failed. : " + user.HospitalId + ", " + user.YsrUserId + ", " + user.UserId);
                        return false;
                    }
                }
                else if (!VerifyToken(user))
                {
                    // Tokens that exist but are invalid are refreshed first, and only a failed
                    // refresh falls back to a full token request.
                    if (!RefreshRaldanorUserToken(user))
                    {
                        LogService.Instance.WriteLog("RaldanorUser refresh token failed.  : " + user.HospitalId + ", " + user.YsrUserId + ", " + user.UserId);
                        if (!GetRaldanorUserToken(user))
                        {
                            LogService.Instance.WriteLog("RaldanorUser get token failed.  : " + user.HospitalId + ", " + user.YsrUserId + ", " + user.UserId);
                        }
                        // Returns false even when the fallback request succeeds, though the new
                        // token from it is still saved in finally.
                        return false;
                    }
                }

                return true;
            }
            finally
            {
                // Runs on every exit, exceptions included, so whatever state the token calls left
                // on the user, cleared or new, is saved.
                SaveUser(user);

                // Reloading copies the stored values back onto the caller's object;
                // GetValueOrDefault turns a null Id into a lookup for zero.
                var tmpUser = GetUser(user.Id.GetValueOrDefault());
                if (!object.Equals(tmpUser, null))
                {
                    user.Id = tmpUser.Id;
                    user.HospitalId = tmpUser.HospitalId;
                    user.YsrUserId = tmpUser.YsrUserId;
                    user.UserId = tmpUser.UserId;
                    user.AccessToken = tmpUser.AccessToken;
                    user.RefreshToken = tmpUser.RefreshToken;
                    user.Status = tmpUser.Status;
                    user.CreatedAt = tmpUser.CreatedAt;
                    user.UpdatedAt = tmpUser.UpdatedAt;
                }
            }
        }

        public bool RefreshRaldanorUserToken(RaldanorUser user)
        {
            var login = new RaldanorLoginApiService();
            try
            {
                var response = login.RefreshUserToken(user.RefreshToken);
                var responseToken = JsonConvert.DeserializeObject<RaldanorApiGetUserTokenResponse>(response.ToString());
                LogService.Instance.WriteLog("Raldanor API Response : Success");

                // Status comes from whether an access token came back, not from the reply's
                // status: a token gives 200, and no token gives 0, which clears both tokens and
                // both times below.
                user.Status = (string.IsNullOrWhiteSpace(responseToken.AccessToken)) ? 0 : 200;

                var loggedIn = IsLoggedIn(user);
                user.AccessToken = (loggedIn) ? responseToken.AccessToken : string.Empty;
                user.RefreshToken = (loggedIn) ? responseToken.RefreshToken : string.Empty;
                // FromUnixTimeSeconds(...).DateTime has unspecified kind, which ToLocalTime treats
                // as UTC, so the stored times are local and can be compared with DateTime.Now in
                // VerifyToken.
                user.IssuedAt = (loggedIn) ? DateTimeOffset.FromUnixTimeSeconds(responseToken.IssuedAtUnixTime).DateTime.ToLocalTime() : DateTime.MinValue;
                user.ExpireAt = (loggedIn) ? DateTimeOffset.FromUnixTimeSeconds(responseToken.ExpireAtUnixTime).DateTime.ToLocalTime() : DateTime.MinValue;
                return true;
            }
            catch (Exception ex)
            {
                // Clearing both tokens makes TokenExists false, so the next UpdateUserToken
                // requests a new token instead of refreshing.
                user.Status = 0;
                user.AccessToken = string.Empty;
                user.RefreshToken = string.Empty;
                user.IssuedAt = DateTime.MinValue;
                user.ExpireAt = DateTime.MinValue;
                LogService.Instance.WriteLog("Raldanor API Response : Error", ex);
                return false;
            }
        }

        public bool GetRaldanorUserToken(RaldanorUser user)
        {
            var login = new RaldanorLoginApiService();
            try
            {
                // The version of the executing assembly is sent along with the hospital and user
                // ids.
                var response = login.GetUserToken(user.HospitalId, user.UserId, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
                var responseToken = JsonConvert.DeserializeObject<RaldanorApiGetUserTokenResponse>(response.ToString());
                LogService.Instance.WriteLog("Raldanor API Response : Success");

                // Status comes from the reply; a non-200 status clears the tokens, but the method
                // still returns true, since true only means the call and parsing completed.
                user.Status = responseToken.Status;

                var loggedIn = IsLoggedIn(user);
                user.AccessToken = (loggedIn) ? responseToken.AccessToken : string.Empty;
                user.RefreshToken = (loggedIn) ? responseToken.RefreshToken : string.Empty;
                user.IssuedAt = (loggedIn) ? DateTimeOffset.FromUnixTimeSeconds(responseToken.IssuedAtUnixTime).DateTime.ToLocalTime() : DateTime.MinValue;
                user.ExpireAt = (loggedIn) ? DateTimeOffset.FromUnixTimeSeconds(responseToken.ExpireAtUnixTime).DateTime.ToLocalTime() : DateTime.MinValue;
                return true;
            }
            catch (Exception ex)
            {
                user.Status = 0;
                user.AccessToken = string.Empty;
                user.RefreshToken = string.Empty;
                user.IssuedAt = DateTime.MinValue;
                user.ExpireAt = DateTime.MinValue;
                LogService.Instance.WriteLog("Raldanor API Response : Error", ex);
                return false;
            }
        }

        public bool IsLoggedIn(RaldanorUser user)
        {
            return (user.Status == 200);
        }
    }
}
