namespace WinFrmTalk.Model
{
    /// <summary>
    /// A group's live broadcast, as the server sends it and as a live card shows it.
    /// </summary>
    public class LiveCardBean
    {
        public string userId { get; set; }
        public string nickName { get; set; }
        public string jid { get; set; }
        public string roomId { get; set; }
        public string liveRoomId { get; set; }
        public string name { get; set; }
        public string notice { get; set; }
        public string url { get; set; }
        public string img { get; set; }
        public int numbers { get; set; }
        public int status { get; set; }
        public int createTime { get; set; }
        /// <summary>Set once the live window has been opened for this card.</summary>
        public bool isOpen { get; set; }

        /// <summary>
        /// Forgets the local state of the live window: the card counts as not open again.
        /// </summary>
        public void ClearLiveData()
        {
            isOpen = false;
        }
    }
}
