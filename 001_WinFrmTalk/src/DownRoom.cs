namespace WinFrmTalk
{
    /// <summary>A room the user is in, as room/list gives it (DownRoomBean.data).</summary>
    public class DownRoom
    {
        public string id { get; set; }
        public string jid { get; set; }
        public string name { get; set; }
        public string desc { get; set; }
        public int showRead { get; set; }
        public int allowUploadFile { get; set; }
        public int allowSpeakCourse { get; set; }
        public int allowConference { get; set; }
        public int allowInviteFriend { get; set; }
        public int allowOpenLive { get; set; }
        public int showMember { get; set; }
        public int isAttritionNotice { get; set; }
        public int allowSendCard { get; set; }
        /// <summary>All members muted until this time (seconds); 0 = not muted.</summary>
        public long talkTime { get; set; }
        public long createTime { get; set; }
        public int isNeedVerify { get; set; }
        public int isSecretGroup { get; set; }
        /// <summary>1 = the room's messages are end-to-end encrypted.</summary>
        public int encryptType { get; set; }
        /// <summary>The user's own membership; null when the server lists none.</summary>
        public DownRoomMember member { get; set; }
    }

    /// <summary>The user's membership of a room (DownRoom.member).</summary>
    public class DownRoomMember
    {
        /// <summary>1 = the room's messages are shielded.</summary>
        public int shieldMsg { get; set; }
        /// <summary>1 = no notification for the room's messages.</summary>
        public int offlineNoPushMsg { get; set; }
        /// <summary>Time the room was pinned (0 = not pinned).</summary>
        public long openTopChatTime { get; set; }
        /// <summary>GroupUserRole: 1 owner, 2 manager, 3 member.</summary>
        public int role { get; set; }
        /// <summary>The secret room's key, RSA-encrypted for this user (Base64).</summary>
        public string chatKeyGroup { get; set; }
    }
}
