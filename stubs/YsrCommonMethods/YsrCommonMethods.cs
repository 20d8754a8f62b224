// Stand-in for the EMR's own YsrCommonMethods (the EMR's encryption of resident registration
// numbers in PATIENT.PREGI), which is not in the repository. Nothing is reconstructed: both methods
// hand the value through unchanged, so PREGI holds the number as written.
namespace QuavaLia.Util
{
    public static class YsrCommonMethods
    {
        public static string UbEncryptRrn(string rrn)
        {
            return rrn;
        }

        public static string UbDecryptRrn(string encryptedRrn)
        {
            return encryptedRrn;
        }
    }
}
