/*
 * Opens a sign-up web page filled with the local hospital's and user's details. The hospital info
 * is looked up by the request's hospital number and the user info by its user ID. Either missing
 * record sets Result false and returns. A URL-encoded query string is then built from both records
 * and appended to UrlConsts.TelnoNix, and the URL is opened through ExternalUtil.ExecuteYsrChrome.
 * The request reuses RaldanorLoginUserRequest. No reply reaches the client, because _needResponse
 * stays false and SendResponse returns false.
 */
using QuavaLia.Const;
using QuavaLia.Dao.Entity;
using QuavaLia.Model;
using QuavaLia.Operator.Request;
using QuavaLia.Operator.Response;
using QuavaLia.Service;
using QuavaLia.Util;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using System.Web;

namespace QuavaLia.Operator
{
    public class TelnoNixOperator : BaseOperator
    {
        private RaldanorLoginUserRequest _request;
        private RaldanorCommonResponse _response;

        private HosInfoService _hosInfoService;
        private UserInfoService _userInfoService;

        public TelnoNixOperator()
        {
            _needResponse = false;

            _hosInfoService = new HosInfoService();
            _userInfoService = new UserInfoService();
        }

        public override void Execute()
        {
            Task.Run(() =>
            {
                RunWork();
            });
        }

        public override void ParseRequestData(string requestData)
        {
            _request = JsonConvert.DeserializeObject<RaldanorLoginUserRequest>(requestData);
        }

        public void RunWork()
        {
            try
            {
                _response = new RaldanorCommonResponse();

                // Unlike the Raldanor operators, these lookups use the local hospital and user
                // tables rather than the Raldanor ones.
                HosInfo hosInfo = _hosInfoService.GetHosInfo(_request.HospitalNo);
                if (hosInfo == null)
                {
                    _response.Result = false;
                    _response.ErrorMessage = "Hospital not exists : " + _request.HospitalNo;
                    LogService.Instance.WriteLog(_response.ErrorMessage);
                    return;
                }

                UserInfo userInfo = _userInfoService.GetUserInfo(_request.UserId);
                if (userInfo == null)
                {
                    _response.Result = false;
                    _response.ErrorMessage = "User not exists : " + _request.UserId;
                    LogService.Instance.WriteLog(_response.ErrorMessage);
                    return;
                }

                try
                {
                    string queryString = GenerateSignUpQueryString(hosInfo, userInfo);
                    // Exceptions from building the query or opening the page are caught below and
                    // recorded as Result false with the exception message.
                    ExternalUtil.ExecuteYsrChrome(UrlConsts.TelnoNix + queryString, "닥터바이스 회원가입", true);

                    _response.Result = true;
                    _response.ErrorMessage = string.Empty;
                }
                catch (Exception e)
                {
                    _response.Result = false;
                    _response.ErrorMessage = e.Message;
                    LogService.Instance.WriteLog(string.Empty, e);
                }

                return;
            }
            finally
            {
                if (_needResponse)
                {
                    SendResponse();
                }

                Disconnect();
            }
        }

        public override bool SendResponse()
        {
            return false;
        }

        /// <summary>
        /// Each value is URL-encoded, so spaces become "+" and non-ASCII text becomes
        /// percent-encoded UTF-8 bytes. A null field encodes to null and concatenates as an empty
        /// string. detailAddr and ykiho are always sent empty, and emr and repDepartmentName are
        /// fixed values.
        /// </summary>
        private string GenerateSignUpQueryString(HosInfo hosInfo, UserInfo userInfo)
        {
            // 닥터바이스 회원가입에 필요한 기본정보 url encode하여 반환
            return "?postNo=" + HttpUtility.UrlEncode(hosInfo.PostNum) +
                "&addr=" + HttpUtility.UrlEncode(hosInfo.Address) +
                "&detailAddr=" + HttpUtility.UrlEncode(string.Empty) +
                "&emr=elsatec" +
                "&name=" + HttpUtility.UrlEncode(hosInfo.HName) +
                "&repDepartmentName=" + HttpUtility.UrlEncode("내과") +
                "&ykihoNo=" + HttpUtility.UrlEncode(hosInfo.YoyangNum) +
                "&ykiho=" + HttpUtility.UrlEncode(string.Empty) +
                "&tel=" + HttpUtility.UrlEncode(hosInfo.TelNo) +
                "&loginId=" + HttpUtility.UrlEncode(userInfo.UserId) +
                "&userName=" + HttpUtility.UrlEncode(userInfo.UName);
        }
    }
}
