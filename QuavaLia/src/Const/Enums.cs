/*
 * Groups nested enums that each carry an outside string in a Description attribute: service names,
 * hospital statuses, Korean labels for server environments, and numeric login result codes. The
 * integer values follow declaration order from 0, so only the Description text lines up with
 * outside strings.
 */
using System.ComponentModel;

namespace QuavaLia.Const
{
    public static class Enums
    {
        public enum RaldanorServiceType
        {
            [Description("HIRA")]
            Hira,

            [Description("RALDANOR")]
            Raldanor
        }

        public enum HospitalStatus
        {
            [Description("READY")]
            Ready,

            [Description("SETUP")]
            Setup,

            [Description("RESTART")]
            Restart,

            [Description("APPROVAL")]
            Approval,

            [Description("REJECTION")]
            Rejection,

            /// <summary>
            /// NotExists has an empty Description, unlike the other hospital statuses.
            /// </summary>
            [Description("")]
            NotExists
        }

        public enum ServerType
        {
            [Description("실서버")]
            Production,

            [Description("테스트")]
            Staging,

            [Description("개발")]
            Develop
        }
        
        public enum UserStatus
        {
            /// <summary>
            /// UserStatus integer values run from 0 to 4. The codes 200 and 7001 to 7004 exist only
            /// as Description strings, and these same numbers are keys in
            /// RaldanorErrorMessage.LoginErrorMessages.
            /// </summary>
            [Description("200")]
            LogInOk,
            
            [Description("7001")]
            HospitalNotRegistered,
            
            [Description("7002")]
            Unauthorized,
            
            [Description("7003")]
            Deactivated,
            
            [Description("7004")]
            UnsupportedAgentVersion
        }
    }
}
