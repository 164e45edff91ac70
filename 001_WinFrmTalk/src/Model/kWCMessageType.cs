namespace WinFrmTalk.Model
{
    /// <summary>
    /// Kind of a chat message (MessageObject.type, stored as its int value). Text is 1, as the
    /// local search SQL expects. Kinds below IsRead (200) have a place in the chat; IsRead and
    /// the kinds after it are signals (receipts, call and meeting control, sync).
    /// </summary>
    public enum kWCMessageType
    {
        kWCMessageTypeNone = 0,

        // content shown as a bubble
        Text = 1,
        Image = 2,
        Voice = 3,
        Location = 4,
        Gif = 5,
        Video = 6,
        File = 7,
        Card = 8,
        Link = 9,
        History = 10,
        Reply = 11,
        ImageText = 12,
        ImageTextSingle = 13,
        ImageTextMany = 14,
        RichTextHtml = 15,
        ShareNormal = 16,
        ShareNormal_Work = 17,
        ParseCard = 18,
        PokeMessage = 19,
        Type_Dice = 20,
        Type_Rps = 21,
        GoodsShare = 22,
        WeGameShare = 23,
        InformationShare = 24,
        LiveShare = 25,
        MeetingGroupShare = 26,
        LocationShare = 27,
        WorkDaily = 28,
        WorkNotice = 29,
        PlanDay = 30,
        PlanInvite = 31,
        PlanRemind = 32,

        // money
        RedPacket = 40,
        RedEnvelope = RedPacket,
        TRANSFER = 41,
        Transfer = TRANSFER,

        // tips
        Remind = 50,
        Withdraw = 51,
        TYPE_SECURE_LOST_KEY = 52,

        // group events shown in the chat
        RoomNotice = 60,
        RoomNoticeEdit = 61,
        RoomFileUpload = 62,
        RoomVote = 63,
        RoomIsVerify = 64,
        RoomVerityConfirm = 65,
        RoomNewOverDate = 66,

        // call and meeting tips shown in the chat
        AudioChatCancel = 80,
        AudioChatEnd = 81,
        VideoChatCancel = 82,
        VideoChatEnd = 83,
        ScreenMeetCancel = 84,
        ScreenMeetEnd = 85,
        AudioMeetingSetSpeaker = 86,
        TYPE_TALK_END = 87,
        MeetAdvance = 88,
        MeetAdvanceTip = 89,
        MeetAdvanceCancel = 90,

        // company and visitors
        CompanyInviteJoin = 100,
        CompanyApplyJoin = 101,
        Visitors_Request_Assess = 102,
        Visitors_menu = 103,

        // from here on: signals, not shown as chat messages (see MessageObject.IsVisibleMsg)
        IsRead = 200,
        labMoreMsg = 201,

        // call and meeting signals
        AudioChatAsk = 210,
        VideoChatAsk = 211,
        PhoneCalling = 212,
        AudioMeetingInvite = 213,
        VideoMeetingInvite = 214,
        TalkMeetingInvite = 215,
        AudioMeetingGroupOpen = 216,
        VideoMeetingGroupOpen = 217,
        TalkMeetingGroupOpen = 218,
        ScreenMeetAsk = 219,
        ScreenMeetOpen = 220,
        MeetMemberJoin = 221,
        MeetMemberExit = 222,
        MeetMemberRole = 223,
        MeetMemberAudio = 224,
        MeetMemberCamera = 225,
        MeetMemberListAudio = 226,
        MeetRequestAudio = 227,
        MeetRequestCamera = 228,
        MeetClose = 229,

        // walkie-talkie
        TYPE_TALK_JOIN = 240,
        TYPE_TALK_LEFT = 241,
        TYPE_TALK_REQUEST = 242,
        TYPE_TALK_RELEASE = 243,
        TYPE_TALK_ONLINE = 244,

        // live rooms and group settings
        RoomLiveStart = 250,
        RoomLiveStop = 251,
        RoomLiveForceStop = 252,
        RoomAllowOpenLive = 253,
        TYPE_SEND_ENTER_LIVE_ROOM = 254,
        TYPE_LIVE_EXIT_ROOM = 255,
        TYPE_IS_MU_CONNECT_LIVE = 256,
        RoomFileDelete = 257,

        // sync between the user's own devices
        Device_SYNC_FRIEND = 270,
        Device_SYNC_GROUP = 271,
        Device_SYNC_OTHER = 272,

        // sign-in: a new device asks the signed-in client for approval (content = authKey)
        DeviceAuth = 273,

        // friend signals: became friends, a friend request's greeting, blacklisted
        BecomeFriend = 280,
        HelloFriend = 281,
        BlockFriend = 282,

        // company signal: the user's companies changed (objectId the company)
        CompanyChange = 290,

        // group signals from the server, each with its tip as content (ChatMessageManager.Group.cs):
        // members joined (objectId a JSON list of {userId, nickName, role}), left or were removed
        // (objectId a JSON list of ids), a role changed (objectId the member, fileSize the role),
        // the group was dismissed, its settings changed (objectId a JSON object of the new values)
        RoomMemberJoin = 300,
        RoomMemberExit = 301,
        RoomMemberRole = 302,
        RoomDismiss = 303,
        RoomUpdate = 304,

        // direct file send (ChatMessageManager.FileSend.cs; objectId the file's id): a file offered
        // (fileName, fileSize), the answer (content "0" seen, "1" accepted), the offer withdrawn or refused
        FileSendAsk = 330,
        FileSendResult = 331,
        FileSendCancel = 332,
    }
}
