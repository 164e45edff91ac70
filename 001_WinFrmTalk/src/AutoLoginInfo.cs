namespace WinFrmTalk
{
    /// <summary>
    /// The reply of qrCodeLoginCheck once the phone has confirmed the QR code: what the automatic
    /// sign-in (user/login/auto/v1) needs.
    /// </summary>
    public class AutoLoginInfo
    {
        /// <summary>Base64 AES key for this sign-in: it keys the request's MAC and encryption and the reply.</summary>
        public string loginKey { get; set; }
        public string userId { get; set; }
        public string loginToken { get; set; }
        /// <summary>"dhKey,rsaKey" AES-encrypted with the QR code's salt; empty when the phone sent none.</summary>
        public string userKey { get; set; }
    }
}
