/*
 * Answers a request by reporting whether DBService can reach the database, as a JSON object with a
 * single result flag. Execute hands RunWork to the thread pool and returns, so the accepting
 * callback is not held up by the check. RunWork disconnects in finally even if the check throws,
 * and in that case no response is sent.
 */
using QuavaLia.Operator.Request;
using QuavaLia.Operator.Response;
using QuavaLia.Service;
using Newtonsoft.Json.Linq;
using System;
using System.Text;
using System.Threading.Tasks;

namespace QuavaLia.Operator
{
    public class CheckDatabaseOperator : BaseOperator
    {
        private bool _isDBConnectable;

        public CheckDatabaseOperator() : base()
        {
            _needResponse = true;
        }
        public override void Execute()
        {
            Task.Run(() => RunWork());
        }

        /// <summary>
        /// Nothing in the request text is used by this operator.
        /// </summary>
        public override void ParseRequestData(string requestData)
        {
        }

        public void RunWork()
        {
            try
            {
                DBService dbService = new DBService();
                _isDBConnectable = dbService.CheckDBConnectable();

                if (_needResponse)
                {
                    SendResponse();
                }
            }
            finally
            {
                Disconnect();
            }
        }

        public override bool SendResponse()
        {
            // With Formatting.None this is sent as {"result":true} or {"result":false}, carrying
            // the value RunWork stored.
            JObject responseJObject = JObject.FromObject(new { result = _isDBConnectable });
            LogService.Instance.WriteLog($"Response Data : {Environment.NewLine}{responseJObject.ToString(Newtonsoft.Json.Formatting.Indented)}");
            try
            {
                byte[] sendBuffer = Encoding.Default.GetBytes(responseJObject.ToString(Newtonsoft.Json.Formatting.None));
                // Any exception here, including one from a socket the peer already closed, is
                // logged and turned into a false return. RunWork ignores that result.
                _clientSocket.Send(sendBuffer);
                LogService.Instance.WriteLog($"Send Response to Client : Success");
                return true;
            }
            catch (Exception e)
            {
                LogService.Instance.WriteLog($"Send Response to Client : Fail", e);
                return false;
            }
        }
    }
}
