using System;
using System.Security.Cryptography;
using System.Text;
using Encryptx;

namespace WinFrmTalk
{
    /// <summary>
    /// Secrets kept or sent by the secure-chat settings: the password sent to the server as an MD5
    /// hex digest, and a group's chat key stored locally encrypted (AES, the key being
    /// MD5(apiKey + room jid); SkSSLUtils reads it back).
    /// </summary>
    public static class SecureChatUtil
    {
        /// <summary>
        /// The password as the server compares it: MD5 of its UTF-8 bytes, 32 lower-case hex digits.
        /// </summary>
        public static string CiphertextPwd(string password)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(password ?? ""));
                return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
            }
        }

        /// <summary>
        /// The group chat key of room jid, encrypted for local storage (Base64).
        /// </summary>
        public static string EncryptChatKey(string jid, string chatKey, string apiKey)
        {
            return AES.EncryptBase64(chatKey, StoreKey(jid, apiKey));
        }

        internal static byte[] StoreKey(string jid, string apiKey)
        {
            using (MD5 md5 = MD5.Create())
            {
                return md5.ComputeHash(Encoding.UTF8.GetBytes(apiKey + jid));
            }
        }
    }
}
