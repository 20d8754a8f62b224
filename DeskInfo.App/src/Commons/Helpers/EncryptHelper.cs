/*
 * Hashes a string as UTF-8 with SHA-256 and returns 64 lowercase hex characters. Null hashes the
 * same as the empty string.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace DeskInfo.App.Commons.Helpers
{
    public static class EncryptHelper
    {
        /// <summary>
        /// SHA-256 (소문자 16진수), null 은 빈 문자열로
        /// </summary>
        public static string SHA256Hash(string value)
        {
            using (var sha = SHA256.Create())
            {
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(value ?? string.Empty)).Select(b => b.ToString("x2")));
            }
        }
    }
}
