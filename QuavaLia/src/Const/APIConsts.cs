/*
 * Picks the base address of the API host and of the clinic-admin API host for the running
 * environment. Each getter reads app settings on every call. An address setting of its own wins
 * outright. Otherwise the ServerType setting is matched against the ServerTypeStr names and the
 * result is looked up in that host's table, and an empty ServerType falls back to Production.
 * ServerTypeStr here is its own dictionary, apart from the one in UrlConsts, so a new environment
 * name must be added in both classes.
 */
using System.Collections.Generic;
using static QuavaLia.Const.Enums;
using System.Configuration;
using System.Linq;

namespace QuavaLia.Const
{
    public static class APIConsts
    {
        public static string RaldanorApiUrl
        {
            get
            {
                // A RaldanorApiUrl setting, where given, names the API host instead.
                if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["RaldanorApiUrl"])) return ConfigurationManager.AppSettings["RaldanorApiUrl"];
                // Example: a ServerType of "Staging" selects ServerType.Staging and returns the
                // staging API address.
                var serverTypeValue = ConfigurationManager.AppSettings["ServerType"];
                if (string.IsNullOrEmpty(serverTypeValue))
                {
                    return RaldanorApiUrls[ServerType.Production];
                }

                // The match is an exact, case-sensitive string comparison, so "staging" finds
                // nothing. With no match, SingleOrDefault yields a default pair whose Key is
                // default(ServerType). The names are distinct, so two matches cannot occur.
                var serverType = ServerTypeStr.SingleOrDefault(x => x.Value.Equals(serverTypeValue));

                if (serverType.Equals(ServerTypeStr[ServerType.Production]))
                {
                    return RaldanorApiUrls[ServerType.Production];
                }

                // Throws KeyNotFoundException if the resolved key has no entry in
                // RaldanorApiUrls.
                return RaldanorApiUrls[serverType.Key];
            }
        }
        
        /// <summary>
        /// Resolved the same way as RaldanorApiUrl, but against the clinic-admin API table.
        /// </summary>
        public static string RaldanorClinicAdminApiUrl
        {
            get
            {
                if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["RaldanorClinicAdminApiUrl"])) return ConfigurationManager.AppSettings["RaldanorClinicAdminApiUrl"];
                // Same steps as RaldanorApiUrl with a different setting name and table, so a
                // change to the lookup belongs in both getters.
                var serverTypeValue = ConfigurationManager.AppSettings["ServerType"];
                if (string.IsNullOrEmpty(serverTypeValue))
                {
                    return RaldanorClinicAdminApiUrls[ServerType.Production];
                }

                var serverType = ServerTypeStr.SingleOrDefault(x => x.Value.Equals(serverTypeValue));

                if (serverType.Equals(ServerTypeStr[ServerType.Production]))
                {
                    return RaldanorClinicAdminApiUrls[ServerType.Production];
                }

                return RaldanorClinicAdminApiUrls[serverType.Key];
            }
        }
        
        /// <summary>
        /// Gives each environment the exact text the ServerType setting must hold to select it.
        /// </summary>
        public static readonly Dictionary<ServerType, string> ServerTypeStr = new Dictionary<ServerType, string>
        {
            { ServerType.Production, "Production" },
            { ServerType.Staging, "Staging" },
            { ServerType.Develop, "Develop" }
        };
        
        /// <summary>
        /// Every ServerType the name table can produce needs an entry here and in
        /// RaldanorClinicAdminApiUrls.
        /// </summary>
        public static readonly Dictionary<ServerType, string> RaldanorApiUrls = new Dictionary<ServerType, string>
        {
            { ServerType.Production, "https://api-clinic.service.example" },
            { ServerType.Staging, "https://staging-api-clinic.service.example" },
            { ServerType.Develop, "https://dev-api-clinic.service.example" }
        };
        
        public static readonly Dictionary<ServerType, string> RaldanorClinicAdminApiUrls = new Dictionary<ServerType, string>
        {
            { ServerType.Production, "https://api-clinic-admin.service.example" },
            { ServerType.Staging, "https://staging-api-clinic-admin.service.example" },
            { ServerType.Develop, "https://dev-api-clinic-admin.service.example" }
        };
    }
}
