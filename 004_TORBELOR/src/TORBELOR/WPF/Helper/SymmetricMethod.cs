/*
 * Decrypts stored passwords with SecurityManage.DecryptDES under the password key. Text that is
 * not such a cipher comes back unchanged, so plain values pass through.
 */
namespace TORBELOR.WPF.Helper
{
    public static class SymmetricMethod
    {
        // Placeholder: a deployment puts its own eight-character password key here.
        private const string Key = "PWDKEY00";

        public static string Decrypt(string cipherText)
        {
            return SecurityManage.DecryptDES(cipherText, Key);
        }
    }
}
