/*
 * MD5 of a salted text, as upper-case hex.
 */
using System.Security.Cryptography;
using System.Text;

namespace TORBELOR.Common
{
    public static class MD5Help
    {
        public static string MD5Encrypt(string text, string salt)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder hex = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text + salt)))
                {
                    hex.Append(b.ToString("X2"));
                }
                return hex.ToString();
            }
        }
    }
}
