namespace WinFrmTalk
{
    /// <summary>
    /// 登录用户信息: the signed-in account as the server's login reply gives it (JSON names), plus
    /// the keys the QR sign-in recovers. Applicate.MyAccount holds the current one.
    /// </summary>
    public class UserInfo
    {
        public string userId { get; set; }
        public string nickname { get; set; }
        /// <summary>The session's token, sent with every call after sign-in (Applicate.Access_Token).</summary>
        public string access_token { get; set; }
        /// <summary>1 = this window is hidden from screenshots (截屏时隐藏窗口).</summary>
        public int CaptureHide { get; set; }
        /// <summary>1 = the account is hidden (不显示在会议成员中).</summary>
        public int Hiding { get; set; }
        public string rsaPublicKey { get; set; }
        public string rsaPrivateKey { get; set; }
        /// <summary>Password that, typed into the search box, shows the private chats.</summary>
        public string PrivatChatPwd { get; set; }
        /// <summary>Set when the server still asks for a device authorisation before login.</summary>
        public string authKey { get; set; }
        /// <summary>The DH and RSA private keys, decrypted from the QR login's userKey.</summary>
        public string dhKey { get; set; }
        public string rsaKey { get; set; }
    }
}
