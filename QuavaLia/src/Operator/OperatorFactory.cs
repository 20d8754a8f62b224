/*
 * Turns the decoded text of one request into a ready operator, or null. The text is parsed as a
 * JSON object, its command field picks one concrete BaseOperator subclass, and that operator then
 * reads its own fields from the same full text. The TCP server takes the result, sets the socket
 * on it and calls Execute, or disconnects on null. The factory has no fields, so a fresh instance
 * per request, as the server creates, behaves the same as a shared one.
 */
using QuavaLia.Service;
using Newtonsoft.Json.Linq;
using System;

namespace QuavaLia.Operator
{
    /// <summary>
    /// Maps the "command" field of a JSON request to a new operator instance.
    /// </summary>
    public class OperatorFactory
    {
        /// <summary>
        /// Returns null for malformed JSON, a missing or empty command, an unknown command, or a
        /// ParseRequestData failure; every error is logged, none is thrown.
        /// </summary>
        public BaseOperator CreateOperator(string requestData)
        {
            try
            {
                // JObject.Parse throws for text that is not a single JSON object, such as a bare
                // array or plain text; the catch below turns that into a null result.
                JObject requestObject = JObject.Parse(requestData);
                // GetValue with only a name matches the property name exactly and returns null
                // when it is absent, which is why the check below uses the null-conditional call.
                var command = requestObject.GetValue("command");
                // A command that is present but null or "" is treated the same as a missing one.
                if (string.IsNullOrEmpty(command?.ToString()))
                {
                    // This throw goes straight to the catch below, so a missing command is logged
                    // and returned as null just like malformed JSON.
                    throw new Exception("Command is null.");
                }

                // Every switch branch, default included, assigns this variable, so it is
                // definitely assigned before the null check.
                BaseOperator baseOperator;
                // Matching is exact and case-sensitive; a new command needs its own case here and
                // its own operator class.
                switch (command.ToString())
                {
                    // For a JSON string, ToString gives the raw text without quotes, so
                    // {"command":"CheckDatabase"} lands here; a numeric command such as 5 becomes
                    // "5" and falls to default.
                    case "CheckDatabase":
                        baseOperator = new CheckDatabaseOperator();
                        break;
                    case "RaldanorLoginUser":
                        baseOperator = new RaldanorLoginUserOperator();
                        break;
                    case "RaldanorGetPatientState":
                        baseOperator = new RaldanorGetPatientStateOperator();
                        break;
                    case "RaldanorOpenPatientPage":
                        baseOperator = new RaldanorOpenPatientPageOperator();
                        break;
                    case "RaldanorOpenClaimViewerPage":
                        baseOperator = new RaldanorOpenClaimViewerPageOperator();
                        break;
                    case "RaldanorGetClaimableCgCode":
                        baseOperator = new RaldanorGetClaimableCgCodeOperator();
                        break;
                    case "RaldanorIsRegistered":
                        baseOperator = new RaldanorIsRegisteredOperator();
                        break;
                    case "TelnoNix":
                        baseOperator = new TelnoNixOperator();
                        break;
                    case "RaldanorOpenAdminPage":
                        baseOperator = new RaldanorOpenAdminPageOperator();
                        break;
                    case "RaldanorCheckPatientVerification":
                        baseOperator = new RaldanorCheckPatientVerificationOperator();
                        break;
                    case "RaldanorSavePatientVerification":
                        baseOperator = new RaldanorSavePatientVerificationOperator();
                        break;
                    case "RaldanorChangeVisitStatusToCompletion":
                        baseOperator = new RaldanorChangeVisitStatusToCompletionOperator();
                        break;
                    case "RaldanorExecutePatientVerification":
                        baseOperator = new RaldanorExecutePatientVerificationOperator();
                        break;
                    case "RaldanorGetUser":
                        baseOperator = new RaldanorGetUserOperator();
                        break;
                    case "RaldanorOpenWholePatientPage":
                        baseOperator = new RaldanorOpenWholePatientPageOperator();
                        break;
                    case "RaldanorOpenPatientManagementPage":
                        baseOperator = new RaldanorOpenPatientManagementPageOperator();
                        break;
                    case "RaldanorCheckHospitalStatus":
                        baseOperator = new RaldanorCheckHospitalStatusOperator();
                        break;
                    case "RaldanorRegisterPatient":
                        baseOperator = new RaldanorRegisterPatientOperator();
                        break;
                    case "RaldanorUpdatePatient":
                        baseOperator = new RaldanorUpdatePatientOperator();
                        break;
                    case "RaldanorRegisterVisitInformation":
                        baseOperator = new RaldanorRegisterVisitInformationOperator();
                        break;
                    case "RaldanorSendLaboratoryTestResult":
                        baseOperator = new RaldanorSendLaboratoryTestResultOperator();
                        break;
                    default:
                        // An unknown command throws nothing: ParseRequestData is skipped, null is
                        // returned, and the server then logs the missing operator and disconnects.
                        baseOperator = null;
                        break;
                }

                // The whole request text is passed, not just the command, so each operator reads
                // its own fields from the same JSON.
                if(baseOperator != null)
                {
                    // Parsing runs here, before the server sets the socket, so ParseRequestData
                    // must not touch _clientSocket.
                    baseOperator.ParseRequestData(requestData);
                }
                return baseOperator;
            }
            catch (Exception e)
            {
                // Exceptions from ParseRequestData also end here, so a known command with bad
                // fields still yields null and the connection is dropped with no reply.
                LogService.Instance.WriteLog(string.Empty, e);
                return null;
            }
        }
    }
}
