using System;
using System.Security.Cryptography;
using System.Text;

namespace DorbeVex.Common
{
    /// <summary>
    /// Encrypts the passwords that the client keeps in the data folder, for the current user of this machine only
    /// </summary>
    public static class DataProtection
    {
        public static string Protect(string text)
        {
            // Null and empty pass through unchanged, so an unset password is stored as an empty
            // line, not as ciphertext.
            return string.IsNullOrEmpty(text)
                ? text
                : Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(text), null, DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// Only the same user account can unprotect. Otherwise ProtectedData throws
        /// CryptographicException.
        /// </summary>
        public static string Unprotect(string text)
        {
            return string.IsNullOrEmpty(text)
                ? text
                : Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(text), null, DataProtectionScope.CurrentUser));
        }
    }
}
