/*
 * Protects a password with Windows DPAPI for the current user and restores it, with helpers that
 * convert between SecureString and plain characters. EncryptStringDPAPI draws 16 random entropy
 * bytes and passes them to ProtectedData.Protect. It returns Base64 of the entropy followed by the
 * protected blob. DecryptStringDPAPI decodes that string, splits off the first 16 bytes as entropy
 * and unprotects the rest. Both directions therefore depend on the same IV_LENGTH and the same
 * user account.
 */
using MIMENIX.Applications.TrackIt.Exporter.Properties;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security;
using System.Text;

namespace MIMENIX.Applications.TrackIt.Exporter
{
    /// <summary>
    /// Provides encryption and decryption methods.
    /// </summary>
    internal static class Encryption
    {
        #region Constants
        /// <summary>
        /// The length of the random entropy prepended to the cipher text.
        /// </summary>
        private const int IV_LENGTH = 16;
        #endregion

        #region Public Methods
        /// <summary>
        /// Encrypt a provided string.
        /// </summary>
        /// <param name="p_strPlainText">The string to encrypt.</param>
        /// <returns>The cipher text.</returns>
        public static string EncryptStringDPAPI(SecureString p_strPlainText)
        {
            if (p_strPlainText == null)
                return null;

            // Fresh entropy per call means the same password encrypts to a different string each
            // time. Decryption needs the exact bytes, so they travel inside the output.
            var l_aEntropy = GenerateEntropy(IV_LENGTH);
            var l_pPassword = Marshal.SecureStringToCoTaskMemUnicode(p_strPlainText);
            try
            {
                var l_oPassword = new char[p_strPlainText.Length];
                // Copies Length UTF-16 characters out of the unmanaged copy. Encoding.Unicode then
                // gives two bytes per character, so a 3-character password becomes 6 bytes before
                // protection.
                Marshal.Copy(l_pPassword, l_oPassword, 0, p_strPlainText.Length);

                var l_aEncrypted = ProtectedData.Protect(Encoding.Unicode.GetBytes(l_oPassword), l_aEntropy, DataProtectionScope.CurrentUser);

                // The layout is 16 entropy bytes followed by the blob. A 200-byte blob gives 216
                // bytes, which Base64 encodes as 288 characters.
                return Convert.ToBase64String(Concat(l_aEntropy, l_aEncrypted));
            }
            finally
            {
                // Runs even if Protect throws, zeroing the unmanaged plaintext before it is freed.
                Marshal.ZeroFreeCoTaskMemUnicode(l_pPassword);
            }
        }

        /// <summary>
        /// Decrypts a provided string.
        /// </summary>
        /// <param name="p_strCipherText">The cipher text to decrypt.</param>
        /// <returns>The plain text.</returns>
        public static SecureString DecryptStringDPAPI(string p_strCipherText)
        {
            if (p_strCipherText == null)
                return null;

            // Null input and texts of 16 characters or fewer both yield null without calling
            // DPAPI. The length tested is that of the Base64 text.
            if (p_strCipherText.Length <= IV_LENGTH)
            {
                Logger.Instance.Debug("Decryption failed, cypher text is too short.");
                return null;
            }

            byte[] l_aPlainTextBytes = null;
            try
            {
                byte[] l_aEntropy, l_aContent;
                Convert.FromBase64String(p_strCipherText).SplitAt(IV_LENGTH, out l_aEntropy, out l_aContent);

                l_aPlainTextBytes = ProtectedData.Unprotect(l_aContent, l_aEntropy, DataProtectionScope.CurrentUser);

                return ConvertToSecureString(Encoding.Unicode.GetChars(l_aPlainTextBytes));
            }
            catch (CryptographicException x)
            {
                // A failed unprotect, such as data protected under another user account or altered
                // bytes, is logged and returns null rather than throwing.
                Logger.Instance.Warning(Resources.LOGWARN_DecryptionFailed, x.Message);
                return null;
            }
            finally
            {
                // Clears the decrypted bytes on every path, including the return from the
                // CryptographicException handler.
                if (l_aPlainTextBytes != null)
                    Array.Clear(l_aPlainTextBytes, 0, l_aPlainTextBytes.Length);
            }
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Converts a provided list of characters into a secure string.
        /// </summary>
        public static SecureString ConvertToSecureString(this IEnumerable<char> p_oInput)
        {
            if (p_oInput == null)
                return null;

            var l_oSecureString = new SecureString();
            foreach (var l_cCharacter in p_oInput)
                l_oSecureString.AppendChar(l_cCharacter);

            // Read-only, so later AppendChar calls throw. Empty input yields an empty read-only
            // string.
            l_oSecureString.MakeReadOnly();

            return l_oSecureString;
        }

        /// <summary>
        /// Converts a provided secure string into an (in-)secure string.
        /// </summary>
        public static string ConvertToUnsecureString(this SecureString p_oInput)
        {
            if (p_oInput == null)
                return null;

            var pInput = IntPtr.Zero;
            try
            {
                pInput = Marshal.SecureStringToGlobalAllocUnicode(p_oInput);
                return Marshal.PtrToStringUni(pInput);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(pInput);
            }
        }

        private static byte[] GenerateEntropy(int p_iLength)
        {
            using (var l_oProvider = new RNGCryptoServiceProvider()) {
                var l_aEntropy = new byte[p_iLength];
                l_oProvider.GetBytes(l_aEntropy);
                return l_aEntropy;
            }
        }

        /// <summary>
        /// Requires more elements than p_iIndex, so the second part is never empty. For example, 20
        /// bytes split at 16 give parts of 16 and 4.
        /// </summary>
        private static void SplitAt<T>(this T[] p_oSource, int p_iIndex, out T[] p_oPart1, out T[] p_oPart2)
        {
            if (p_oSource.Length <= p_iIndex)
                throw new ArgumentException();

            p_oPart1 = new T[p_iIndex];
            p_oPart2 = new T[p_oSource.Length - p_iIndex];

            Array.Copy(p_oSource, 0, p_oPart1, 0, p_iIndex);
            Array.Copy(p_oSource, p_iIndex, p_oPart2, 0, p_oPart2.Length);
        }

        private static T[] Concat<T>(T[] p_oPart1, T[] p_oPart2)
        {
            var l_aResult = new T[p_oPart1.Length + p_oPart2.Length];
            p_oPart1.CopyTo(l_aResult, 0);
            p_oPart2.CopyTo(l_aResult, p_oPart1.Length);
            return l_aResult;
        }
        #endregion
    }
}
