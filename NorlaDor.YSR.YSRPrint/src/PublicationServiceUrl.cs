using System.Text;
using NorlaDor.YSR.YSRComClass;

namespace NorlaDor.YSR.YSRPrint
{
    /// <summary>
    /// Where the publication-number service is reached: the fixed host the report names, or the
    /// address set as [PublicationService] Url in FStatPub.ini in the YSR2000 folder.
    /// </summary>
    internal static class PublicationServiceUrl
    {
        internal static string Of(string fixedUrl)
        {
            int method = fixedUrl.LastIndexOf('/') + 1;
            StringBuilder url = new StringBuilder(256);
            CiniMgr.GetPrivateProfileString("PublicationService", "Url", fixedUrl.Substring(0, method), url, 256, UBString.GetYSRPath() + "\\FStatPub.ini");
            return url.ToString() + fixedUrl.Substring(method);
        }
    }
}
