/*
 * Resolves web page addresses for the running environment: a signup page, several patient list and
 * dashboard pages, an admin page and a claim viewer. Each getter reads the ServerType app setting
 * on every call and falls back to Production when it is absent or empty. Otherwise it finds the
 * ServerTypeStr entry whose name equals the setting exactly and looks that environment up in its
 * own table. Only RaldanorClaimViewerPage checks an address setting of its own first. Nothing is
 * cached, and a getter throws KeyNotFoundException when the resolved environment has no entry in
 * its table.
 */
using System.Collections.Generic;
using static QuavaLia.Const.Enums;
using System.Configuration;
using System.Linq;

namespace QuavaLia.Const
{
    public static class UrlConsts
    {
        /// <summary>
        /// Signup address. No per-page setting is read, so only ServerType can change it.
        /// </summary>
        public static string TelnoNix
        {
            get
            {
                var serverTypeValue = ConfigurationManager.AppSettings["ServerType"];
                // IsNullOrEmpty treats an absent key (null) and an empty value alike; both select
                // Production.
                if (string.IsNullOrEmpty(serverTypeValue))
                {
                    return TelnoNixUrls[ServerType.Production];
                }

                // Where keeps only the exact, case-sensitive name match. SingleOrDefault then
                // gives that one entry or, for an unknown name such as "production" in lower case,
                // a default pair whose Key is default(ServerType). It would throw
                // InvalidOperationException on two matches, which the distinct names in
                // ServerTypeStr rule out.
                var serverType = ServerTypeStr.Where(x => x.Value.Equals(serverTypeValue));
                var serverTypeDict = serverType.SingleOrDefault();

                if (serverTypeDict.Equals(ServerTypeStr[ServerType.Production]))
                {
                    return TelnoNixUrls[ServerType.Production];
                }

                // Example: ServerType "Develop" resolves to ServerType.Develop and returns the dev
                // signup address.
                return TelnoNixUrls[serverTypeDict.Key];
            }
        }

        /// <summary>
        /// Whole patient list page, resolved the same way as TelnoNix.
        /// </summary>
        public static string RaldanorWholePatientPage
        {
            get
            {
                var serverTypeValue = ConfigurationManager.AppSettings["ServerType"];
                if (string.IsNullOrEmpty(serverTypeValue))
                {
                    return RaldanorWholePatientPageUrls[ServerType.Production];
                }

                var serverType = ServerTypeStr.Where(x => x.Value.Equals(serverTypeValue));
                var serverTypeDict = serverType.SingleOrDefault();

                if (serverTypeDict.Equals(ServerTypeStr[ServerType.Production]))
                {
                    return RaldanorWholePatientPageUrls[ServerType.Production];
                }

                return RaldanorWholePatientPageUrls[serverTypeDict.Key];
            }
        }
        
        /// <summary>
        /// Whole list of general patients, looked up in RaldanorWholeGeneralPatientPageUrls by the
        /// same steps as TelnoNix.
        /// </summary>
        public static string RaldanorWholeGeneralPatientPage
        {
            get
            {
                var serverTypeValue = ConfigurationManager.AppSettings["ServerType"];
                if (string.IsNullOrEmpty(serverTypeValue))
                {
                    return RaldanorWholeGeneralPatientPageUrls[ServerType.Production];
                }

                var serverType = ServerTypeStr.Where(x => x.Value.Equals(serverTypeValue));
                var serverTypeDict = serverType.SingleOrDefault();

                if (serverTypeDict.Equals(ServerTypeStr[ServerType.Production]))
                {
                    return RaldanorWholeGeneralPatientPageUrls[ServerType.Production];
                }

                return RaldanorWholeGeneralPatientPageUrls[serverTypeDict.Key];
            }
        }
        
        /// <summary>
        /// Patient management page, resolved the same way as TelnoNix.
        /// </summary>
        public static string RaldanorPatientManagementPage
        {
            get
            {
                var serverTypeValue = ConfigurationManager.AppSettings["ServerType"];
                if (string.IsNullOrEmpty(serverTypeValue))
                {
                    return RaldanorPatientManagementPageUrls[ServerType.Production];
                }

                var serverType = ServerTypeStr.Where(x => x.Value.Equals(serverTypeValue));
                var serverTypeDict = serverType.SingleOrDefault();

                if (serverTypeDict.Equals(ServerTypeStr[ServerType.Production]))
                {
                    return RaldanorPatientManagementPageUrls[ServerType.Production];
                }

                return RaldanorPatientManagementPageUrls[serverTypeDict.Key];
            }
        }
        
        /// <summary>
        /// Patient dashboard. General patients use RaldanorGeneralPatientPage instead.
        /// </summary>
        public static string RaldanorPatientPage
        {
            get
            {
                var serverTypeValue = ConfigurationManager.AppSettings["ServerType"];
                if (string.IsNullOrEmpty(serverTypeValue))
                {
                    return RaldanorPatientPageUrls[ServerType.Production];
                }

                var serverType = ServerTypeStr.Where(x => x.Value.Equals(serverTypeValue));
                var serverTypeDict = serverType.SingleOrDefault();

                if (serverTypeDict.Equals(ServerTypeStr[ServerType.Production]))
                {
                    return RaldanorPatientPageUrls[ServerType.Production];
                }

                return RaldanorPatientPageUrls[serverTypeDict.Key];
            }
        }
        
        /// <summary>
        /// General-patient dashboard, looked up in RaldanorGeneralPatientPageUrls by the same steps
        /// as TelnoNix.
        /// </summary>
        public static string RaldanorGeneralPatientPage
        {
            get
            {
                var serverTypeValue = ConfigurationManager.AppSettings["ServerType"];
                if (string.IsNullOrEmpty(serverTypeValue))
                {
                    return RaldanorGeneralPatientPageUrls[ServerType.Production];
                }

                var serverType = ServerTypeStr.Where(x => x.Value.Equals(serverTypeValue));
                var serverTypeDict = serverType.SingleOrDefault();

                if (serverTypeDict.Equals(ServerTypeStr[ServerType.Production]))
                {
                    return RaldanorGeneralPatientPageUrls[ServerType.Production];
                }

                return RaldanorGeneralPatientPageUrls[serverTypeDict.Key];
            }
        }
        
        /// <summary>
        /// Admin main page, looked up in RaldanorAdminPageUrls by the same steps as TelnoNix.
        /// </summary>
        public static string RaldanorAdminPage
        {
            get
            {
                var serverTypeValue = ConfigurationManager.AppSettings["ServerType"];
                if (string.IsNullOrEmpty(serverTypeValue))
                {
                    return RaldanorAdminPageUrls[ServerType.Production];
                }

                var serverType = ServerTypeStr.Where(x => x.Value.Equals(serverTypeValue));
                var serverTypeDict = serverType.SingleOrDefault();

                if (serverTypeDict.Equals(ServerTypeStr[ServerType.Production]))
                {
                    return RaldanorAdminPageUrls[ServerType.Production];
                }

                return RaldanorAdminPageUrls[serverTypeDict.Key];
            }
        }
        
        /// <summary>
        /// Resolved the same way as the other pages, against RaldanorClaimViewerPageUrls.
        /// </summary>
        public static string RaldanorClaimViewerPage
        {
            get
            {
                // The tables below hold no ClaimViewer address; a setting gives it.
                if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["RaldanorClaimViewerPageUrl"])) return ConfigurationManager.AppSettings["RaldanorClaimViewerPageUrl"];
                // Without that setting, the environment lookup runs exactly as in TelnoNix.
                var serverTypeValue = ConfigurationManager.AppSettings["ServerType"];
                if (string.IsNullOrEmpty(serverTypeValue))
                {
                    return RaldanorClaimViewerPageUrls[ServerType.Production];
                }

                var serverType = ServerTypeStr.Where(x => x.Value.Equals(serverTypeValue));
                var serverTypeDict = serverType.SingleOrDefault();

                if (serverTypeDict.Equals(ServerTypeStr[ServerType.Production]))
                {
                    return RaldanorClaimViewerPageUrls[ServerType.Production];
                }

                // Throws KeyNotFoundException if the resolved environment has no entry in
                // RaldanorClaimViewerPageUrls.
                return RaldanorClaimViewerPageUrls[serverTypeDict.Key];
            }
        }

        /// <summary>
        /// This is a separate dictionary from the ServerTypeStr in APIConsts. The same ServerType
        /// setting drives both, so their names must stay identical for the two classes to agree on
        /// an environment.
        /// </summary>
        public static readonly Dictionary<ServerType, string> ServerTypeStr = new Dictionary<ServerType, string>
        {
            { ServerType.Production, "Production" },
            { ServerType.Staging, "Staging" },
            { ServerType.Develop, "Develop" },
        };

        /// <summary>
        /// The hosts here do not share one naming pattern, since the Production host is named
        /// unlike the staging and dev signup hosts. Each entry has to be edited on its own.
        /// </summary>
        public static readonly Dictionary<ServerType, string> TelnoNixUrls = new Dictionary<ServerType, string>
        {
            { ServerType.Production, "https://enroll.service.example" },
            { ServerType.Staging, "https://staging-clinic-admin-signup.service.example" },
            { ServerType.Develop, "https://dev-web-clinic-admin-signup.service.example" }
        };

        /// <summary>
        /// The staging and dev hosts add staging- and dev-web- in front of the Production host
        /// name. The path after the host is the same in all three, as it is in the other clinic
        /// page tables below.
        /// </summary>
        public static readonly Dictionary<ServerType, string> RaldanorWholePatientPageUrls = new Dictionary<ServerType, string>
        {
            { ServerType.Production, "https://clinic.service.example/patient/whole-patient" },
            { ServerType.Staging, "https://staging-clinic.service.example/patient/whole-patient" },
            { ServerType.Develop, "https://dev-web-clinic.service.example/patient/whole-patient" }
        };
        
        /// <summary>
        /// General-patient pages sit under general-patients/ rather than patient/, and this path
        /// ends in the plural whole-patients.
        /// </summary>
        public static readonly Dictionary<ServerType, string> RaldanorWholeGeneralPatientPageUrls = new Dictionary<ServerType, string>
        {
            { ServerType.Production, "https://clinic.service.example/general-patients/whole-patients" },
            { ServerType.Staging, "https://staging-clinic.service.example/general-patients/whole-patients" },
            { ServerType.Develop, "https://dev-web-clinic.service.example/general-patients/whole-patients" }
        };
        
        /// <summary>
        /// Patient management page, at patient/manage-patients in every environment.
        /// </summary>
        public static readonly Dictionary<ServerType, string> RaldanorPatientManagementPageUrls = new Dictionary<ServerType, string>
        {
            { ServerType.Production, "https://clinic.service.example/patient/manage-patients" },
            { ServerType.Staging, "https://staging-clinic.service.example/patient/manage-patients" },
            { ServerType.Develop, "https://dev-web-clinic.service.example/patient/manage-patients" }
        };
        
        /// <summary>
        /// Patient dashboard root. RaldanorGeneralPatientPageUrls puts general-patients/ before
        /// dashboard.
        /// </summary>
        public static readonly Dictionary<ServerType, string> RaldanorPatientPageUrls = new Dictionary<ServerType, string>
        {
            { ServerType.Production, "https://clinic.service.example/dashboard" },
            { ServerType.Staging, "https://staging-clinic.service.example/dashboard" },
            { ServerType.Develop, "https://dev-web-clinic.service.example/dashboard" }
        };
        
        public static readonly Dictionary<ServerType, string> RaldanorGeneralPatientPageUrls = new Dictionary<ServerType, string>
        {
            { ServerType.Production, "https://clinic.service.example/general-patients/dashboard" },
            { ServerType.Staging, "https://staging-clinic.service.example/general-patients/dashboard" },
            { ServerType.Develop, "https://dev-web-clinic.service.example/general-patients/dashboard" }
        };
        
        /// <summary>
        /// As in TelnoNixUrls, the Production admin host is named unlike the staging and dev admin
        /// hosts, while all three end in /main.
        /// </summary>
        public static readonly Dictionary<ServerType, string> RaldanorAdminPageUrls = new Dictionary<ServerType, string>
        {
            { ServerType.Production, "https://user.service.example/main" },
            { ServerType.Staging, "https://staging-clinic-admin.service.example/main" },
            { ServerType.Develop, "https://dev-web-clinic-admin.service.example/main" }
        };
        
        public static readonly Dictionary<ServerType, string> RaldanorClaimViewerPageUrls = new Dictionary<ServerType, string>
        {
            { ServerType.Production, "" },
            { ServerType.Staging, "" },
            { ServerType.Develop, "" }
        };
    }
}
