/*
 * Tells a client whether a Raldanor user is logged in. RunWork finds the hospital by the request's
 * number, then the user by that hospital's HospitalId and the request's UserId, and asks the user
 * service for the login state. ParseRequestData replaces the placeholder request built in the
 * constructor, and Execute runs RunWork on a background task. RunWork always ends by sending the
 * response, since _needResponse is true, and then disconnects.
 */
using System;
using System.Threading.Tasks;
using QuavaLia.Operator.Request;
using QuavaLia.Operator.Response;
using QuavaLia.Service;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace QuavaLia.Operator
{
    /// <summary>
    /// 사용자 조회 처리
    /// </summary>
    public class RaldanorGetUserOperator : BaseOperator
    {
        /// <summary>
        /// Request
        /// </summary>
        private RaldanorGetUserRequest _request;

        /// <summary>
        /// Response
        /// </summary>
        private RaldanorGetUserResponse _response;

        /// <summary>
        /// 요양기관 Service
        /// </summary>
        private RaldanorHospitalService _raldanorHospitalService;

        /// <summary>
        /// 닥터바이스 사용자 Service
        /// </summary>
        private RaldanorUserService _raldanorUserService;

        /// <summary>
        /// 생성자
        /// </summary>
        public RaldanorGetUserOperator()
        {
            // Response 전송 여부 설정
            _needResponse = true;
            // These defaults give the fields non-null values from construction on;
            // ParseRequestData later replaces the request, while this response object is the one
            // RunWork fills.
            _request = new RaldanorGetUserRequest();
            _response = new RaldanorGetUserResponse();
            _raldanorHospitalService = new RaldanorHospitalService();
            _raldanorUserService = new RaldanorUserService();
        }

        /// <summary>
        /// 사용자 조회 작업 실행
        /// </summary>
        public override void Execute()
        {
            // Returns at once; the result reaches the client from the background task.
            Task.Run(() => { RunWork(); });
        }

        /// <summary>
        /// 전처리 된 Request data를 파싱하여 Request 생성
        /// </summary>
        /// <param name="requestData"></param>
        public override void ParseRequestData(string requestData)
        {
            // Replaces the constructor's placeholder request with the parsed one.
            _request = JsonConvert.DeserializeObject<RaldanorGetUserRequest>(requestData);
        }

        /// <summary>
        /// 닥터바이스 서비스로 Response 전송
        /// </summary>
        public override bool SendResponse()
        {
            var jObject = JObject.Parse(JsonConvert.SerializeObject(_response));
            LogService.Instance.WriteLog($"Response Data : {Environment.NewLine}{jObject.ToString()}");

            try
            {
                // The compact JSON is encoded with the platform default encoding and sent in a
                // single call.
                var buf = System.Text.Encoding.Default.GetBytes(jObject.ToString(Formatting.None));
                _clientSocket.Send(buf);
                LogService.Instance.WriteLog("Send Response to Client : Success");
                return true;
            }
            catch (Exception e)
            {
                LogService.Instance.WriteLog("Send Response to Client : Fail", e);
                return false;
            }
        }

        /// <summary>
        /// 작업수행
        /// </summary>
        public void RunWork()
        {
            try
            {
                // Check RaldanorHospital
                var raldanorHospital = _raldanorHospitalService.GetHospital(_request.HospitalNo);
                // Throwing sends control to the catch block, which puts the exception's message
                // into ErrorMessage for the client.
                if (Equals(raldanorHospital, null))
                    throw new Exception($"RaldanorHospital not exists : {_request.HospitalNo}");

                // Check RaldanorUser
                var raldanorUser = _raldanorUserService.GetUser(raldanorHospital.HospitalId, _request.UserId);
                if (Equals(raldanorUser, null))
                    throw new Exception($"RaldanorUser not exists : {_request.UserId}");

                _response.Result = true;
                // Result true only means both records were found; IsLoggedIn carries the login
                // state on its own.
                _response.IsLoggedIn = _raldanorUserService.IsLoggedIn(raldanorUser);
            }
            catch (Exception e)
            {
                // Both flags are forced to false, so the client cannot read a found-but-logged-out
                // user from a failed lookup.
                _response.Result = false;
                _response.IsLoggedIn = false;
                // The message sent is the exception text, such as "RaldanorUser not exists : "
                // followed by the requested id.
                _response.ErrorMessage = e.Message;
                LogService.Instance.WriteLog(string.Empty, e);
            }
            finally
            {
                // Response 전송
                if (_needResponse)
                    SendResponse();
                // 클라이언트 Disconnect
                Disconnect();
            }
        }
    }
}
