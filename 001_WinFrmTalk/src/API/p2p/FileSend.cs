using WinFrmTalk.Model;

namespace WinFrmTalk.API.p2p
{
    /// <summary>
    /// One file of the direct-send queue (SendFilesAdapter). SendType, as the row shows it:
    /// 0 offline send (through the server: uploaded, then sent as a file message), 1 online send
    /// (straight to the contact over UDP), 2 a file the contact offers us (accepted with a click).
    /// Receiver is the contact on the other end (for a received file: its sender).
    /// </summary>
    public class FileSend
    {
        public string FileId { get; set; }
        public string FileName { get; set; }
        /// <summary>The file to send (empty for a received one).</summary>
        public string FilePath { get; set; }
        public long FileSize { get; set; }
        public int SendType { get; set; }
        public Friend Receiver { get; set; }
    }
}
