// Replacement of the chat service's server: QR-code sign-in (getQRCodeKey, qrCodeLoginCheck, user/login/auto/v1 with its MAC check and the reply encrypted with the login key) and the approval of a new device (user/affirmDeviceAuth), plus the users' DH and RSA keys that the sign-in hands over.
using System;
using System.Linq;
using System.Numerics;
using System.Security.Cryptography;
using Encryptx;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PBMessage;

namespace ImServer
{
    public static class LoginApi
    {
        /// <summary>kWCMessageType.DeviceAuth: asks a signed-in client to approve a new device; content = authKey.</summary>
        public const int DeviceAuthType = 273;

        public static void Register(Server server)
        {
            server.Public("getQRCodeKey", r => r.Store.NewQrKey().Key);
            server.Public("qrCodeLoginCheck", Check);
            server.Public("user/login/auto/v1", AutoLogin);
            server.Route("user/affirmDeviceAuth", AffirmDeviceAuth);
        }

        private static object Check(Request r)
        {
            // The panel polls as soon as it has asked for a key, so it may poll before it has one.
            if (string.IsNullOrEmpty(r["qrCodeKey"]))
            {
                throw new ApiError(1040307, "二维码未扫描");
            }
            lock (r.Store.Sync)
            {
                QrKey key = r.Store.FindQrKey(r["qrCodeKey"]);
                if (key == null)
                {
                    throw new ApiError(1040301, "二维码已过期");
                }
                if (!key.Scanned)
                {
                    throw new ApiError(1040307, "二维码未扫描");
                }
                if (!key.Confirmed || (key.AuthKey != null && !key.Approved))
                {
                    throw new ApiError(1040308, "已扫描，等待确认");
                }
                return new { loginKey = key.LoginKey, userId = key.UserId, loginToken = key.LoginToken, userKey = key.UserKey };
            }
        }

        // data = AES(loginKey) of {latitude, longitude, serial, mac}; mac = MAC(apiKey + userId +
        // loginToken + the other values in their order + salt, loginKey). The reply is the user,
        // encrypted with the login key: with an access_token, or with an authKey when this device
        // is new while the user is signed in elsewhere (that client is asked to approve it).
        private static object AutoLogin(Request r)
        {
            User user;
            JObject info;
            string askApproval = null;
            byte[] loginKey;
            lock (r.Store.Sync)
            {
                QrKey key = r.Store.FindQrKey(loginToken: r.Need("loginToken"));
                if (key == null || !key.Confirmed)
                {
                    throw new ApiError(1040301, "登录已过期");
                }
                loginKey = Convert.FromBase64String(key.LoginKey);
                JObject entry;
                try
                {
                    entry = JObject.Parse(AES.NewString(AES.DecryptBase64(r.Need("data"), loginKey)));
                }
                catch (Exception e) when (e is CryptographicException || e is FormatException || e is JsonException)
                {
                    throw new ApiError(1040304, "数据校验失败");
                }
                string values = string.Concat(entry.Properties().Where(p => p.Name != "mac").Select(p => (string)p.Value));
                string mac = MAC.EncodeBase64(r.Server.ApiKey + key.UserId + key.LoginToken + values + r["salt"], loginKey);
                if (mac != (string)entry["mac"])
                {
                    throw new ApiError(1040304, "数据校验失败");
                }
                string serial = (string)entry["serial"] ?? "";
                user = r.Store.FindUser(key.UserId);
                user.Keys = user.Keys ?? UserKeys.Create();
                info = new JObject
                {
                    ["userId"] = user.userId,
                    ["nickname"] = user.nickname,
                    ["rsaPublicKey"] = user.Keys.RsaPublic,
                    ["dhPublicKey"] = user.Keys.DhPublic
                };
                if (!user.Serials.Contains(serial) && r.Server.Socket.IsOnline(user.userId))
                {
                    if (key.AuthKey == null)
                    {
                        key.AuthKey = askApproval = Store.NewId();
                        key.Serial = serial;
                    }
                    info["authKey"] = key.AuthKey;
                }
                else
                {
                    user.Serials.Add(serial);
                    r.Store.QrKeys.Remove(key);
                    info["access_token"] = r.Store.NewToken(user.userId);
                }
            }
            if (askApproval != null)
            {
                r.Server.Socket.SendToUser(user.userId, new ChatMessage
                {
                    messageHead = new MessageHead { from = "server", to = user.userId, messageId = Store.NewId(), chatType = 1 },
                    fromUserId = user.userId,
                    fromUserName = user.nickname,
                    toUserId = user.userId,
                    timeSend = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                    type = DeviceAuthType,
                    content = askApproval
                });
            }
            return AES.EncryptBase64(info.ToString(Formatting.None), loginKey);
        }

        private static object AffirmDeviceAuth(Request r)
        {
            lock (r.Store.Sync)
            {
                string authKey = r.Need("authKey");
                QrKey key = r.Store.QrKeys.FirstOrDefault(k => k.AuthKey == authKey && k.UserId == r.UserId);
                if (key == null)
                {
                    throw new ApiError(1040309, "授权已失效");
                }
                key.Approved = true;
                r.Store.FindUser(r.UserId).Serials.Add(key.Serial);
                return null;
            }
        }
    }

    /// <summary>
    /// A user's keys for end-to-end chats: DH over RFC 3526's 2048-bit MODP group (generator 2),
    /// keys as Base64 of big-endian unsigned integers; RSA 1024 with Base64 DER keys (PKCS#8
    /// private, X.509 SubjectPublicKeyInfo public), as the app's Encryptx reads them.
    /// </summary>
    internal class UserKeys
    {
        private static readonly BigInteger DhPrime = BigInteger.Parse("0" +
            "FFFFFFFFFFFFFFFFC90FDAA22168C234C4C6628B80DC1CD129024E088A67CC74020BBEA63B139B22514A08798E3404DD" +
            "EF9519B3CD3A431B302B0A6DF25F14374FE1356D6D51C245E485B576625E7EC6F44C42E9A637ED6B0BFF5CB6F406B7ED" +
            "EE386BFB5A899FA5AE9F24117C4B1FE649286651ECE45B3DC2007CB8A163BF0598DA48361C55D39A69163FA8FD24CF5F" +
            "83655D23DCA3AD961C62F356208552BB9ED529077096966D670C354E4ABC9804F1746C08CA18217C32905E462E36CE3B" +
            "E39E772C180E86039B2783A2EC07A28FB5C55DF06F4C52C9DE2BCBF6955817183995497CEA956AE515D2261898FA0510" +
            "15728E5A8AACAA68FFFFFFFFFFFFFFFF", System.Globalization.NumberStyles.HexNumber);
        // rsaEncryption 1.2.840.113549.1.1.1 with NULL parameters
        private static readonly byte[] RsaAlgorithm = Der(0x30, new byte[] { 0x06, 0x09, 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x01, 0x01, 0x01, 0x05, 0x00 });

        public string DhPrivate;
        public string DhPublic;
        public string RsaPrivate;
        public string RsaPublic;

        public static UserKeys Create()
        {
            byte[] x = Convert.FromBase64String(Store.RandomBase64(32));
            BigInteger publicKey = BigInteger.ModPow(2, Unsigned(x), DhPrime);
            byte[] pub = publicKey.ToByteArray().Reverse().SkipWhile(b => b == 0).ToArray();
            using (var rsa = new RSACryptoServiceProvider(1024))
            {
                RSAParameters p = rsa.ExportParameters(true);
                byte[] key = Der(0x30, Int(new byte[] { 0 }), Int(p.Modulus), Int(p.Exponent), Int(p.D), Int(p.P), Int(p.Q), Int(p.DP), Int(p.DQ), Int(p.InverseQ));
                byte[] publicSequence = Der(0x30, Int(p.Modulus), Int(p.Exponent));
                return new UserKeys
                {
                    DhPrivate = Convert.ToBase64String(x),
                    DhPublic = Convert.ToBase64String(pub),
                    RsaPrivate = Convert.ToBase64String(Der(0x30, Int(new byte[] { 0 }), RsaAlgorithm, Der(0x04, key))),
                    RsaPublic = Convert.ToBase64String(Der(0x30, RsaAlgorithm, Der(0x03, new byte[] { 0 }, publicSequence)))
                };
            }
        }

        private static BigInteger Unsigned(byte[] bigEndian)
        {
            return new BigInteger(bigEndian.Reverse().Concat(new byte[] { 0 }).ToArray());
        }

        // An unsigned big-endian integer as a DER INTEGER (a leading zero when the top bit is set).
        private static byte[] Int(byte[] value)
        {
            byte[] v = value.SkipWhile(b => b == 0).ToArray();
            return Der(0x02, v.Length == 0 || v[0] >= 0x80 ? new byte[] { 0 } : new byte[0], v);
        }

        private static byte[] Der(byte tag, params byte[][] parts)
        {
            byte[] content = parts.SelectMany(b => b).ToArray();
            byte[] length = content.Length < 0x80 ? new[] { (byte)content.Length }
                : content.Length < 0x100 ? new byte[] { 0x81, (byte)content.Length }
                : new byte[] { 0x82, (byte)(content.Length >> 8), (byte)content.Length };
            return new[] { tag }.Concat(length).Concat(content).ToArray();
        }
    }
}
