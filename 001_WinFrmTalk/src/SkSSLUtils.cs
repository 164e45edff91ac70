using System;
using System.Collections.Generic;
using System.Globalization;
using System.Numerics;
using System.Security.Cryptography;
using System.Text;
using Encryptx;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;

namespace WinFrmTalk
{
    /// <summary>
    /// Decryption of received encrypted messages (MessageObject.isEncrypt, content in Base64) and
    /// the QR sign-in salt. The content key of a message is MD5(secret + messageId) (UTF-8), where
    /// the secret depends on the mode:
    ///  1: AppDataConst.API_KEY, cipher 3DES (two-key, ECB, PKCS7);
    ///  2: AppDataConst.API_KEY, cipher AES as Encryptx.AES;
    ///  3 (end to end), cipher AES as Encryptx.AES: in a group the room's chat key (stored by
    ///    SecureChatUtil.EncryptChatKey in the group's ChatKeyGroup); in a single chat the
    ///    Diffie-Hellman secret of the own key (MyAccount.dhKey) and the peer's public key
    ///    (Friend.DhPublicKey), written as Base64. The group is RFC 3526's 2048-bit MODP group
    ///    (generator 2); keys are Base64 of big-endian unsigned integers.
    /// A message decrypted has its plain content and isEncrypt 0; one that fails is left as it was.
    /// </summary>
    public static class SkSSLUtils
    {
        private static readonly BigInteger DhPrime = BigInteger.Parse("0" +
            "FFFFFFFFFFFFFFFFC90FDAA22168C234C4C6628B80DC1CD129024E088A67CC74020BBEA63B139B22514A08798E3404DD" +
            "EF9519B3CD3A431B302B0A6DF25F14374FE1356D6D51C245E485B576625E7EC6F44C42E9A637ED6B0BFF5CB6F406B7ED" +
            "EE386BFB5A899FA5AE9F24117C4B1FE649286651ECE45B3DC2007CB8A163BF0598DA48361C55D39A69163FA8FD24CF5F" +
            "83655D23DCA3AD961C62F356208552BB9ED529077096966D670C354E4ABC9804F1746C08CA18217C32905E462E36CE3B" +
            "E39E772C180E86039B2783A2EC07A28FB5C55DF06F4C52C9DE2BCBF6955817183995497CEA956AE515D2261898FA0510" +
            "15728E5A8AACAA68FFFFFFFFFFFFFFFF", NumberStyles.HexNumber);
        // DH secrets by "own key|peer key": a 2048-bit power is worth keeping.
        private static readonly Dictionary<string, string> dhSecrets = new Dictionary<string, string>();

        /// <summary>
        /// A new random AES key (16 bytes, Base64) that the phone encrypts the QR sign-in reply with.
        /// </summary>
        public static string CreateEQCodeSalt()
        {
            byte[] key = new byte[16];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(key);
            }
            return Convert.ToBase64String(key);
        }

        /// <summary>
        /// Decrypts a received message of any mode (isGroup: it came in a group).
        /// </summary>
        public static void DecryptXmppMessage(MessageObject msg, bool isGroup)
        {
            if (msg == null || msg.isEncrypt <= 0 || UIUtils.IsNull(msg.content))
            {
                return;
            }
            try
            {
                switch (msg.isEncrypt)
                {
                    case 1:
                        DecryptMessage_3DES(msg);
                        return;
                    case 2:
                        Decrypted(msg, AES.NewString(AES.DecryptBase64(msg.content, MessageKey(AppDataConst.API_KEY, msg.messageId))));
                        return;
                    case 3:
                        string secret = isGroup ? GroupChatKey(msg.ChatJid) : DhSecret(msg.ChatJid);
                        if (!UIUtils.IsNull(secret))
                        {
                            Decrypted(msg, AES.NewString(AES.DecryptBase64(msg.content, MessageKey(secret, msg.messageId))));
                        }
                        return;
                }
            }
            catch (Exception e)
            {
                LogUtils.Log("decrypt " + msg.messageId + " failed: " + e.Message);
            }
        }

        /// <summary>
        /// Decrypts a message of mode 1 (3DES with the app key).
        /// </summary>
        public static void DecryptMessage_3DES(MessageObject msg)
        {
            if (msg == null || UIUtils.IsNull(msg.content))
            {
                return;
            }
            try
            {
                using (var des = TripleDES.Create())
                {
                    des.Key = MessageKey(AppDataConst.API_KEY, msg.messageId);
                    des.Mode = CipherMode.ECB;
                    des.Padding = PaddingMode.PKCS7;
                    byte[] data = Convert.FromBase64String(msg.content);
                    using (ICryptoTransform decryptor = des.CreateDecryptor())
                    {
                        Decrypted(msg, Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length)));
                    }
                }
            }
            catch (Exception e)
            {
                LogUtils.Log("3DES decrypt " + msg.messageId + " failed: " + e.Message);
            }
        }

        private static void Decrypted(MessageObject msg, string content)
        {
            if (content != null)
            {
                msg.content = content;
                msg.isEncrypt = 0;
            }
        }

        private static byte[] MessageKey(string secret, string messageId)
        {
            using (MD5 md5 = MD5.Create())
            {
                return md5.ComputeHash(Encoding.UTF8.GetBytes(secret + messageId));
            }
        }

        // The chat key of the room, kept encrypted in the group's contact record.
        private static string GroupChatKey(string roomJid)
        {
            Friend room = FriendDao.Instance.GetFriendById(roomJid);
            if (room == null || UIUtils.IsNull(room.ChatKeyGroup))
            {
                return null;
            }
            return AES.NewString(AES.DecryptBase64(room.ChatKeyGroup, SecureChatUtil.StoreKey(roomJid, AppDataConst.API_KEY)));
        }

        // The DH secret shared with the other user of a single chat.
        private static string DhSecret(string userId)
        {
            string own = Applicate.MyAccount.dhKey;
            Friend peer = FriendDao.Instance.GetFriendById(userId);
            if (UIUtils.IsNull(own) || peer == null || UIUtils.IsNull(peer.DhPublicKey))
            {
                return null;
            }
            string cacheKey = own + "|" + peer.DhPublicKey;
            lock (dhSecrets)
            {
                if (dhSecrets.TryGetValue(cacheKey, out string cached))
                {
                    return cached;
                }
            }
            BigInteger shared = BigInteger.ModPow(FromBase64(peer.DhPublicKey), FromBase64(own), DhPrime);
            byte[] bytes = shared.ToByteArray();
            Array.Reverse(bytes);
            int skip = 0;
            while (skip < bytes.Length - 1 && bytes[skip] == 0)
            {
                skip++;
            }
            string secret = Convert.ToBase64String(bytes, skip, bytes.Length - skip);
            lock (dhSecrets)
            {
                dhSecrets[cacheKey] = secret;
            }
            return secret;
        }

        // A Base64 big-endian unsigned integer.
        private static BigInteger FromBase64(string value)
        {
            byte[] bytes = Convert.FromBase64String(value);
            byte[] little = new byte[bytes.Length + 1];
            for (int i = 0; i < bytes.Length; i++)
            {
                little[i] = bytes[bytes.Length - 1 - i];
            }
            return new BigInteger(little);
        }
    }
}
