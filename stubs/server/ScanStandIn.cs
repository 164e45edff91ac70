// Stand-in for the phone's part of QR-code sign-in (scanning the code and confirming the sign-in), a path of the replacement of the chat service's server: stub/scan?userId=20001[&qrCodeKey=k][&salt=s][&confirm=0]. It takes key k, or the newest key still waiting, for that user; confirm=0 stops at "scanned, waiting for confirmation". The QR code's own text is this address with qrCodeKey and salt, so opening it with &userId=... added confirms that code.
using System;
using Encryptx;

namespace ImServer
{
    public static class ScanStandIn
    {
        public static void Register(Server server)
        {
            server.Public("stub/scan", Scan);
        }

        private static object Scan(Request r)
        {
            lock (r.Store.Sync)
            {
                User user = r.Store.FindUser(r.Need("userId"));
                if (user == null)
                {
                    throw new ApiError(1040305, "no such user");
                }
                QrKey key = r["qrCodeKey"] != null ? r.Store.FindQrKey(r["qrCodeKey"]) : r.Store.NewestWaitingKey();
                if (key == null || (key.Confirmed && key.UserId != user.userId))
                {
                    throw new ApiError(1040301, "二维码已过期");
                }
                key.Scanned = true;
                key.UserId = user.userId;
                if (r["confirm"] != "0" && !key.Confirmed)
                {
                    key.Confirmed = true;
                    key.LoginKey = Store.RandomBase64(16);
                    key.LoginToken = Store.NewId();
                    string salt = r["salt"]?.Replace(' ', '+'); // a '+' left unencoded in the address reads as a space
                    if (!string.IsNullOrEmpty(salt))
                    {
                        user.Keys = user.Keys ?? UserKeys.Create();
                        key.UserKey = AES.EncryptBase64(user.Keys.DhPrivate + "," + user.Keys.RsaPrivate, Convert.FromBase64String(salt));
                    }
                }
                return new { qrCodeKey = key.Key, userId = user.userId, confirmed = key.Confirmed };
            }
        }
    }
}
