/*
 * Parses command-line arguments into login and document parameters, and rebuilds a LoadCert-style
 * argument string. args[0] and args[1] are user ID and password. An optional args[2] selects
 * LoadCert, followed by document ID and chart number, or SearchCert, followed by issued document
 * ID, document ID and chart number. With exactly two arguments the doctor-call flag is set.
 */
using System.Linq;

namespace FForm
{
    public class UBParamParser
    {
        public UBParamParser()
        {
            IsCallFromDoctor = false;
        }

        #region "Parameter"
        public string userID { get; set; }
        public string password { get; set; }
        public string documentID { get; set; }
        public string chartNo { get; set; }

        public string issuedDocumentID { get; set; }
        public bool IsCallFromDoctor { get ;set; }

        public bool IsCallSearchCert { get; set; }
        #endregion

        #region "INI Parser
        protected string GetString(string[] _iniData, string key)
        {
            // Prefix match on the first line that begins with key; if that line has no '=',
            // IndexOf gives -1, n becomes 0 and the whole trimmed line is returned.
            string temp = _iniData.FirstOrDefault(x => x.StartsWith(key));

            if (temp == null)
                return string.Empty;

            int n = temp.IndexOf("=", System.StringComparison.Ordinal) + 1;
            return temp.Substring(n).Trim();
        }
        #endregion 

        public void Parse(string[] args)
        {
            // Reset before the null and empty returns, so these three end empty in those cases
            // while the flags and credentials keep their earlier values.
            documentID = ""; issuedDocumentID = ""; chartNo = "";

            if (args == null)
                return;

            if (args.Length == 0)
                return;

            IsCallSearchCert = false;
            IsCallFromDoctor = false;

            // A non-empty args must hold at least two entries, user ID then password.
            userID = args[0];
            password = args[1];

            if (args.Length > 2)
            {
                if (args[2] == "LoadCert")
                {
                    if (args.Length > 3)
                        this.documentID = args[3];
                    if (args.Length > 4)
                        this.chartNo = args[4];

                    IsCallFromDoctor = true;
                }
                else if (args[2] == "SearchCert")
                {
                    if (args.Length > 3)
                        this.issuedDocumentID = args[3];
                    if (args.Length > 4)
                        this.documentID = args[4];
                    if (args.Length > 5)
                        this.chartNo = args[5];

                    IsCallSearchCert = true;
                }
            }
            else
            {
                // Only the bare two-argument form counts as a doctor call here; LoadCert sets the
                // same flag above.
                if (args.Length == 2)
                    this.IsCallFromDoctor = true;
            }
        }

        public string ParamForCopy
        {
            get
            {
                // Example: user "u", password "p", document "D1", chart "7" gives
                // "u|p|LoadCert|D1|7|", with a trailing separator.
                return userID + "|" + password + "|LoadCert|" + this.documentID + "|" + this.chartNo + "|";
            }
        }
    }
}
