/*
 * Wraps the calls into the UBInterface login module behind user-login and password-age rules. Each
 * request to the module goes through CallUBInterfaceByYSR, which opens a session, sends one
 * request identified by an InterfaceKind number, and closes the session. CheckUserLogin sends a
 * Login request. On success it reads PwdSetDate through CheckValidPassword and GetRemainDay to
 * decide whether to accept the login, offer a password change, or force one through
 * ChangePassword. PwdSetDate is instance state shared by these methods, so it must hold a date
 * string before CheckValidPassword or GetRemainDay runs; the two-argument CheckUserLogin fills it
 * when empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace NorlaDor.Ysr
{
    public class UBLoginProcess
    {
        // DLL 호출시 필요
        private const string ServiceNumber = "1001";
        /// <summary>
        /// These codes, together with ServiceNumber, are passed unchanged as the first three
        /// arguments of every session open in CallUBInterfaceByYSR.
        /// </summary>
        private const string CompanyCode   = "101";
        private const string SoftwareCode  = "101";
        
        // 인터페이스 구분
        protected enum InterfaceKind
        {
            Login                              = 0,     // 로그인
            ChangePassword                     = 1,     // 비밀번호 변경
            InitPassword                       = 2,     // 비밀번호 초기화
            ChangePriviledge                   = 3,     // 권한변경
            PersonalInformationViewRecord      = 4,     // 개인정보 조회기록 저장
            PersonalInformationManagermentRecord = 5,   // 개인정보 관리기록 저장
            PersonalInformationUseRecord       = 6,     // 개인정보 사용기록 저장
            RemoteSupportRecord                = 7,     // 원격지원 액세스 기록 저장
            FingerCognition                    = 8,     // 지문인증서버 연동
            PersonalInformationDeleteRecord    = 9,
            PersonalInformationAccessRecord    = 10,    // 개인정보 접근 기록
            PersonalInformationUpdateRecord    = 11     //개인정보 수정 기록
        }

        /// <summary>
        /// Chosen by CheckValidPassword from the number of days left until six months after
        /// PwdSetDate; CheckUserLogin branches on it.
        /// </summary>
        protected enum ValidPassword
	    {
            Valid = 0,   // 20점 이상 & 6개월 미만
            Before15day = 1,   // 6개월 이내  15일전 
            Closed = 2   //6개월 이상
        }

        /// <summary>
        /// Ansi strings and stdcall. StringBuilder arguments give the library buffers it can write
        /// into.
        /// </summary>
        // The native login module is replaced by its managed stand-in (stubs/UBInterface).
        private static int COpenUBInterfaceFunc(StringBuilder serviceNumber, StringBuilder companyCode,
            StringBuilder softwareCode, StringBuilder dbConnectionInfo, StringBuilder keyValue)
            => UBInterface.UBInterfaceApi.COpenUBInterface(serviceNumber, companyCode, softwareCode, dbConnectionInfo, keyValue);

        private static int CCloseUBInterface(StringBuilder keyValue) => UBInterface.UBInterfaceApi.CCloseUBInterface(keyValue);

        /// <summary>
        /// The request kind is passed as the decimal text of an InterfaceKind value, for example
        /// "0" for Login. The input is the joined parameter string, and outputData receives the
        /// module's reply.
        /// </summary>
        private static int CUBInterfaceRequestFunc(StringBuilder ubInterfaceProcessKind,
            StringBuilder keyValue, StringBuilder inputData, StringBuilder outputData)
            => UBInterface.UBInterfaceApi.CUBInterfaceRequest(ubInterfaceProcessKind, keyValue, inputData, outputData);

        /// <summary>
        /// Thin wrapper over the module's fingerprint-login callback setup; it takes no arguments
        /// and returns nothing.
        /// </summary>
        private static void CUBSetFPLoginCallBackFUNC() => UBInterface.UBInterfaceApi.CUBSetFPLoginCallBack();

        /// <summary>
        /// UBInterface.dll 파일 존재 여부
        /// </summary>
        public static bool IsExistUBInterfaceFile
        {
            get
            {
                // The path is built by plain concatenation, so GetFolder's result is expected to
                // have no trailing backslash.
                return File.Exists(UBYsrFolder.GetFolder() + "\\exe\\UBInterface.dll");
            }
        }

        /// <summary>
        /// Holds the password set date as text. CheckValidPassword and GetRemainDay remove dashes
        /// and then read the first eight characters as year (4), month (2) and day (2).
        /// </summary>
        public string PwdSetDate { get; set; }

        // 함수 중복 없앰
        protected static int CallUBInterfaceByYSR(InterfaceKind kind, ref string output, List<string> paramList = null)
        {
            // Receives the session key written by the open call. The same builder is then passed
            // to the request and to the close call, so all three share one session.
            StringBuilder keyValue = new StringBuilder(2048);
            // A return value of 0 from the open call skips the request entirely. The method then
            // returns 0, and output keeps whatever the caller passed in.
            int retValue = COpenUBInterfaceFunc(
                    new StringBuilder(ServiceNumber),
                    new StringBuilder(CompanyCode),
                    new StringBuilder(SoftwareCode),
                    new StringBuilder(""),
                    keyValue
                );

            // internal error가 아닌 경우
            if (retValue != 0)
            {
                StringBuilder outputData = new StringBuilder(2048);
                // A null paramList gives an empty input string.
                string input = SetUBInterfaceInputDataByYSR(paramList);

                retValue = CUBInterfaceRequestFunc(
                        new StringBuilder(((int)kind).ToString()),
                        keyValue,
                        new StringBuilder(input),
                        outputData
                    );
                // Output is only assigned when the session opened, after the request has filled
                // the 2048-capacity buffer.
                output = outputData.ToString();

                var ret = CCloseUBInterface(keyValue);
            }

            // Returns the request's result when the session opened, otherwise the open call's 0.
            return retValue;
        }

        /// <summary>
        /// Same open, request and close sequence as the overload above, but the reply in outputData
        /// is discarded.
        /// </summary>
        protected static int CallUBInterfaceByYSR(InterfaceKind kind, List<string> paramList = null)
        {
            StringBuilder keyValue = new StringBuilder(2048);
            int retValue = COpenUBInterfaceFunc(
                    new StringBuilder(ServiceNumber),
                    new StringBuilder(CompanyCode),
                    new StringBuilder(SoftwareCode),
                    new StringBuilder(""),
                    keyValue
                );

            // internal error가 아닌 경우
            if (retValue != 0)
            {
                StringBuilder outputData = new StringBuilder(2048);
                string input = SetUBInterfaceInputDataByYSR(paramList);

                retValue = CUBInterfaceRequestFunc(
                        new StringBuilder(((int)kind).ToString()),
                        keyValue,
                        new StringBuilder(input),
                        outputData
                    );

                var ret = CCloseUBInterface(keyValue);
            }

            return retValue;
        }

        protected static string SetUBInterfaceInputDataByYSR(List<string> paramList = null)
        {
            if (paramList == null)
            {
                return string.Empty;
            }
            // Each parameter is followed by the control character with code 8. For example,
            // {"a","b"} becomes "a", char 8, "b", char 8.
            var paramFormat = "{0}" + (char)8;
            // TrimEnd only strips spaces, so the separator after the last parameter is kept.
            return paramList.Aggregate(string.Empty, (current, param) => current + string.Format(paramFormat, param)).TrimEnd(' ');
        }
        
        #region password
        /// <summary>
        /// 초기 비밀번호 체크
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="dbPassword"></param>
        /// <param name="isAccessDeniedUser"></param>
        /// <returns></returns>
        public bool CheckPasswordInitializeUser(string userID, string dbPassword, bool isAccessDeniedUser)
        {
            // A request is only made when the stored password is null or empty; any other value
            // returns false without contacting the module.
            if (string.IsNullOrEmpty(dbPassword) == true)
            {
                // The parameter list carries the user ID twice, then the InitPassword kind number
                // "2" and "1", while the request itself is sent as ChangePassword.
                List<string> param = new List<string>() { userID, userID, ((int)InterfaceKind.InitPassword).ToString(), "1" };

                // Only a result of exactly 1 counts as success; 0 from a failed session open or
                // any other code gives false.
                int ret = CallUBInterfaceByYSR(InterfaceKind.ChangePassword, param);
                if (ret == 1)
                {
                    return true;
                }

               
            }

            return false;
        }

        /// <summary>
        /// UBInterface를 통해 사용자 인증 처리후 비번 일자 체크
        /// 1.로그인이 성공하지 못했을 때
        /// 2.현재 비밀번호가 6개월이 지났을 때
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="password"></param>
        /// <param name="sPwdSetDate"></param>
        /// <returns></returns>
        public bool CheckUserLogin(string userID, string password, string sPwdSetDate)
        {
            //세번째 파라메터 자동로그인, 네번째 패스워드 옵션-"1"
            List<string> param = new List<string> { userID, password, "1", "1" };
            // Stored before the request so that CheckValidPassword and GetRemainDay read this
            // date.
            PwdSetDate = sPwdSetDate;
            // Result 1 leads to the password-age check, result 2 goes straight to a password
            // change, and any other value falls through to false.
            var ret = CallUBInterfaceByYSR(InterfaceKind.Login, param);
            switch (ret)
            {
                case 1:
                    ValidPassword result = CheckValidPassword(); // check which valid password
                    switch (result)
	                {
                        case ValidPassword.Valid:
                            return true;
                        // The dialog shows GetRemainDay's count, which here lies between 0 and 15.
                        case ValidPassword.Before15day:
                            // ask to change password
                            var ret2 = NorlaDor.Control.UBMsgBox.Show(string.Format("비밀번호 만료일이 {0}일이 남았습니다.\n 지금 비밀번호를 변경하시겠습니까?",
                                    GetRemainDay()), "안내", System.Windows.Forms.MessageBoxButtons.YesNo,
                                    (System.Drawing.Bitmap)null, System.Drawing.StringAlignment.Center);
                            // Yes returns ChangePassword's outcome and No accepts the login as is.
                            // Any other dialog result breaks out and ends in false.
                            switch (ret2)
                            {
                                case System.Windows.Forms.DialogResult.Yes:
                                    return ChangePassword(userID);
                                case System.Windows.Forms.DialogResult.No:
                                    return true;
                            }
                            break;
                        case ValidPassword.Closed:
                            NorlaDor.Control.UBMsgBox.Show("비밀번호 유효기간(6개월)이 만료되었습니다.\n" +
                                                         "비밀번호 재설정 화면으로 이동합니다.", "안내",
                                                         System.Windows.Forms.MessageBoxButtons.OK,
                                                         (System.Drawing.Bitmap)null, System.Drawing.StringAlignment.Center);
                            return ChangePassword(userID); // change password immediately
  
	                }
                    break;
                // The module accepted the request but returned 2, so the user is sent to a
                // password change, and its outcome becomes the login result.
                case 2:
                    return ChangePassword(userID);
            }

           
            // Reached for login results other than 1 or 2, and when the expiry dialog returns
            // neither Yes nor No.
            return false;
        }

        /// <summary>
        /// 로그인을 통해 자동으로 암호 날짜 체크
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool CheckUserLogin(string userID, string password)
        {
            // GetPwdSetDate only runs when no date is stored. A date left by an earlier call is
            // reused, and the three-argument overload then writes it back unchanged.
            if (string.IsNullOrEmpty(PwdSetDate))
            {
                GetPwdSetDate(userID);
            }
            return CheckUserLogin(userID, password, PwdSetDate);
        }
        /// <summary>
        /// UBInterface를 이용해서 비밀번호 변경
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        protected bool ChangePassword(string userID)
        {
            // Same shape as the initialization request but with the Login kind number "0" as the
            // third parameter. The overload with output is used, and its reply is not read.
            List<string> param = new List<string>() { userID, userID, ((int)InterfaceKind.Login).ToString(), "1" };
            string output = "";
            return CallUBInterfaceByYSR(InterfaceKind.ChangePassword, ref output, param) == 1;
        }

        protected void GetPwdSetDate(string userId)
        {
    
            // The userId argument is not used; the stored date becomes today's date, formatted by
            // DateTime.ToString() under the current culture.
            PwdSetDate= DateTime.Today.ToString();
        }

        protected ValidPassword CheckValidPassword()
        {
            string sPwdSetDate = PwdSetDate;
            // After dashes are removed, the string must hold at least eight characters starting
            // with yyyyMMdd digits. Otherwise Substring or Convert.ToInt32 throws, and nothing
            // here catches it.
            sPwdSetDate = sPwdSetDate.Replace("-", "");    //문자열 "-"를 "" 처리 -> 숫자만 있는 날짜 처리

            DateTime pwdSetDate = new System.DateTime(Convert.ToInt32(sPwdSetDate.Substring(0, 4)),
                                                     Convert.ToInt32(sPwdSetDate.Substring(4, 2)),
                                                     Convert.ToInt32(sPwdSetDate.Substring(6, 2)));

            // The expiry point is six calendar months after the set date; AddMonths clamps to the
            // month's last day when needed.
            pwdSetDate = pwdSetDate.AddMonths(6);

            TimeSpan duration;
            duration = new TimeSpan();
            duration = pwdSetDate - DateTime.Today;

            // Days counts whole days from today to the expiry point. For example, expiry 10 days
            // ahead gives 10, which returns Before15day; expiry one day past gives -1, which
            // returns Closed; anything above 15 returns Valid.
            if (duration.Days < 0)
            {
                return ValidPassword.Closed;
            }
            else if (duration.Days <= 15)
            {
                // This range runs from 0 to 15 days, so expiry falling on today still counts as
                // Before15day, not Closed.
                return ValidPassword.Before15day;
            }
            
            return ValidPassword.Valid;         
        }

        /// <summary>
        /// Repeats CheckValidPassword's parsing and six-month arithmetic, with the same input
        /// rules, and returns the raw day count, which can be negative once the expiry point has
        /// passed.
        /// </summary>
        protected int GetRemainDay()
        {
            string sPwdSetDate = PwdSetDate;
            sPwdSetDate = sPwdSetDate.Replace("-", "");    //문자열 "-"를 "" 처리 -> 숫자만 있는 날짜 처리

            DateTime pwdSetDate = new System.DateTime(Convert.ToInt32(sPwdSetDate.Substring(0, 4)),
                                                     Convert.ToInt32(sPwdSetDate.Substring(4, 2)),
                                                     Convert.ToInt32(sPwdSetDate.Substring(6, 2)));

            pwdSetDate = pwdSetDate.AddMonths(6);

            TimeSpan duration;
            duration = new TimeSpan();
            duration = pwdSetDate - DateTime.Today;

            return duration.Days;
        }

        #endregion
    }

}
