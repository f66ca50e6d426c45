/*
 * Decrypts stored passwords: DES over Base64 text. Text that is not such a cipher comes back
 * unchanged, so plain values pass through.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TORBELOR.WPF.Helper
{
    public static class SymmetricMethod
    {
        // Placeholder: a deployment puts its own eight-character password key here.
        private static readonly byte[] Key = Encoding.UTF8.GetBytes("PWDKEY00");

        public static string Decrypt(string cipherText)
        {
            try
            {
                byte[] input = Convert.FromBase64String(cipherText);
                using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
                using (MemoryStream stream = new MemoryStream())
                using (CryptoStream crypto = new CryptoStream(stream, des.CreateDecryptor(Key, Key), CryptoStreamMode.Write))
                {
                    crypto.Write(input, 0, input.Length);
                    crypto.FlushFinalBlock();
                    return Encoding.UTF8.GetString(stream.ToArray());
                }
            }
            catch
            {
                return cipherText;
            }
        }
    }
}
