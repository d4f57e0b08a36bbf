/*
 * Extension that hashes a string's UTF-8 bytes with MD5 and writes each of the 16 bytes as two
 * lowercase hex digits, padded by x2 (10 becomes 0a), giving 32 characters.
 */
using System.Security.Cryptography;
using System.Text;

namespace CYSANIX.DataAssistant.Converting
{
    public static class HashMD5
    {
        // MD5 строки (UTF-8) в шестнадцатеричном виде, строчными буквами
        public static string StringHash(this string text)
        {
            using (var md5 = MD5.Create())
            {
                var hash = new StringBuilder();
                foreach (var b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                    hash.Append(b.ToString("x2"));

                return hash.ToString();
            }
        }
    }
}
