/*
 * Turns meeting-related chat messages into call windows: dial and answer windows, one-to-one video
 * windows, group meeting rooms and speech rooms. ReceiptMessage and ReceiveMessage map a message
 * type to a MeetType and a room string, then call ShowDial, ShowAnswer or ShowMeetingMain.
 * ShowMeetingMain passes to OpenVideo, which registers group meetings with the conference/add API
 * before opening a window. Busy state is not stored: it is read from which call windows are open.
 * The ring sound is the only state shared between calls, held in soundPlayer.
 */
using System.Media;

using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using Newtonsoft.Json;

namespace WinFrmTalk.Meeting
{
    public class MeetingManager
    {
        /// 单例模式     
        private static readonly MeetingManager instance;

        /// <summary>
        /// The static constructor creates the single instance, and the private constructor keeps
        /// other code from making more.
        /// </summary>
        static MeetingManager()
        {
            instance = new MeetingManager();
        }

        private MeetingManager()
        {

        }

        public static MeetingManager Instance
        {

            get
            {
                return instance;
            }

        }
        /// <summary>
        /// Non-null exactly while the ring is looping; PlayWiatSound and StopWiatSound use this as
        /// their on/off flag.
        /// </summary>
        private SoundPlayer soundPlayer = null;
        /// <summary>
        /// 显示拨打界面
        /// </summary>
        /// <param name="message"></param>
        /// <param name="meetType"></param>
        /// <param name="meet_url"></param>
        /// <param name="isGroup"></param>
        public void ShowDial(MessageObject message, MeetType meetType, string meet_url,bool isGroup)
        {
            // Unlike ShowAnswer, this opens a dial window without checking whether another call
            // window is already open.
            Friend toFriend = message.GetLastFriend();
            FrmMeetingDial frmMeetingDial = new FrmMeetingDial();
            frmMeetingDial.SetMeetingData(toFriend, meetType, meet_url,isGroup);
            frmMeetingDial.Show();
        }

        /// <summary>
        /// 显示请求界面
        /// </summary>
        /// <param name="message"></param>
        /// <param name="meetType"></param>
        /// <param name="meet_url"></param>
        /// <param name="isGroup"></param>
        public void ShowAnswer(MessageObject message, MeetType meetType, string meet_url, bool isGroup)
        {
            Friend toFriend = null;
            if (isGroup)
            {
                if (message.other == "device")//忽略其他设备的邀请消息
                {
                    return;
                }
                // For a group invite, the group is looked up by objectId; if it is unknown, a
                // temporary group Friend is built with RoomId taken from fileName.
                toFriend = FriendDao.Instance.GetByUserId(message.objectId);
                if (toFriend == null)
                {
                    toFriend = new Friend();
                    toFriend.IsGroup = 1;
                    toFriend.UserId = message.objectId;
                    toFriend.RoomId = message.fileName;
                }
                // The inviter's name replaces the group's nickname, and the remark is cleared so
                // that name is what shows.
                toFriend.NickName = message.fromUserName;
                toFriend.RemarkName = "";
            }
            else
            {
                toFriend = message.GetLastFriend();
            }
            //繁忙
            if (GetMeetBusyLined())
            {
                // When busy, a one-to-one caller gets a busy reply, while group invites are
                // dropped silently.
                if (!isGroup && message.other != "device")//单人消息 忽略其他设备邀请
                {
                    ChatMessageManager.SendBusyMeetMessage(toFriend, meetType);
                }
                return;

            }

            FrmMeetingAnswer frmMeetingAnswer = new FrmMeetingAnswer();
            frmMeetingAnswer.SetMeetingData(toFriend, meetType, meet_url,isGroup,message.fromUserId);
            frmMeetingAnswer.Show();
        }

        /// <summary>
        /// 显示会议
        /// </summary>
        /// <param name="meetType"></param>
        /// <param name="meet_id"></param>
        internal void ShowMeetingMain(MeetType meetType, string meet_id)
        {
             
            // A null friend with isGroup false sends OpenVideo down its one-to-one path with no
            // friend.
            Friend toFriend = null;
            ShowMeetingMain(toFriend, meetType, meet_id,false);
        }

        internal void ShowMeetingMain(MessageObject message, MeetType meetType, string meet_url, bool isGroup)
        {
            Friend toFriend = message.GetLastFriend();
            ShowMeetingMain(toFriend, meetType, meet_url, isGroup);
        }

        internal void ShowMeetingMain(Friend friend, MeetType meetType, string meetId, bool isGroup)
        {
            // Any other meeting type opens nothing.
            switch (meetType)
            {
                case MeetType.screen:
                case MeetType.class_video:
                case MeetType.tell:
                case MeetType.video:
                case MeetType.voice:
                    OpenVideo(friend, meetType, meetId,isGroup);
                    break;
            }
        }

        /// <summary>
        /// 打开视频会议室
        /// </summary>
        /// <param name="friend"></param>
        /// <param name="meetType"></param>
        /// <param name="meet_url"></param>
        /// <param name="isGroup"></param>
        private void OpenVideo(Friend friend, MeetType meetType, string meet_url,bool isGroup)
        {

            
            // Group meetings are registered on the server first; a window opens only if the
            // request succeeds.
            if (isGroup)
            {
                string roomName = meet_url;
                bool eabled_audio = MediaLibrary.MediaHelper.ExistAudioDevice();
                bool isAudio = false;
                bool isCamera = false;
                // Camera and audio start on only if a matching device exists; tell matches no
                // case, so both flags stay false.
                switch (meetType)
                {
                    case MeetType.video://打开会议室，直接视频会议，声音开启，视频开启
                        isCamera = MediaLibrary.MediaHelper.ExistCameraDevice();
                        isAudio = eabled_audio;
                        break;
                    case MeetType.voice://声音会议，声音开启
                        isAudio = eabled_audio;
                        break;
                    case MeetType.class_video://实时课程，声音开启
                    case MeetType.screen:
                        isAudio = eabled_audio;
                        break;

                }

                string url = Applicate.URLDATA.data.apiUrl + "conference/add";
                // silence is sent as "1" when audio is on; a failed request opens nothing and
                // shows no message.
                HttpUtils.Instance.Get().
                     Url(url).
                    AddParams("access_token", Applicate.Access_Token).
                    AddParams("silence", isAudio ? "1" : "0").
                    AddParams("camera", isCamera ? "1" : "0").
                    AddParams("conferenceID", roomName).
                    Build(false).
                    Execute((sccess, result) =>
                    {
                        if (sccess)
                        {
                            string roomId = UIUtils.DecodeString(result, "roomId");
                            long startTime = UIUtils.DecodeLong(result, "startTime");

                            // Speech meetings open the speech room with the server's roomId and
                            // start time instead of the main meeting window.
                            if (MeetType.tell == meetType)
                            {
                                OpenSpeech(roomId, meetType, meet_url, startTime);
                                return;
                            }

                            // Only one main meeting window is opened; a second open message while
                            // one exists is ignored.
                            if (Applicate.GetWindow<FrmMeetMain>() == null)
                            {
                                FrmMeetMain FrmMeetMain = new FrmMeetMain();
                                FrmMeetMain.SetContentData(roomName, roomId, isCamera, isAudio);
                                FrmMeetMain.Show();
                            }
                        }
                    });

                return;
            }
            


            // One-to-one calls open the video window directly, with no server call.
            FrmMeetingVideo frmMeetingVideo = new FrmMeetingVideo();
            frmMeetingVideo.SetMeetingData(friend,   meetType, meet_url, isGroup);
            frmMeetingVideo.Show();
        }

        private void OpenSpeech(string roomId, MeetType meetType, string meet_url, long startTime)
        {
            if (Applicate.GetWindow<FrmMeetingSpeech1>() == null)
            {
                FrmMeetingSpeech1 FrmMeetingVideo = new FrmMeetingSpeech1();
                FrmMeetingVideo.SetContentData(meet_url, roomId, startTime);
                FrmMeetingVideo.Show();
            }

        }

        internal void ReceiptMessage(MessageObject message)
        {
            string meet_url = "Audio" + message.objectId;

            // Group open messages go to the meeting room, and one-to-one call requests open a dial
            // window keyed by the sender's id.
            switch ((kWCMessageType)message.type)
            {

                //会议成功
                case kWCMessageType.AudioMeetingGroupOpen:
                    // Example: objectId "123" gives "Audio123" for audio, "talk123" for talk, and
                    // "123" for video and screen.
                    meet_url = "Audio" + message.objectId;
                    ShowMeetingMain(message, MeetType.voice, meet_url, true);
                    break;

                case kWCMessageType.VideoMeetingGroupOpen:
                    meet_url = message.objectId;
                    ShowMeetingMain(message, MeetType.video, meet_url, true);
                    break;

                case kWCMessageType.TalkMeetingGroupOpen:
                    meet_url = "talk" + message.objectId;
                    ShowMeetingMain(message, MeetType.tell, meet_url, true);
                    break;
                case kWCMessageType.ScreenMeetOpen:
                    meet_url = message.objectId;
                    ShowMeetingMain(message, MeetType.screen, meet_url, true);
                    break;
                 
                case kWCMessageType.AudioChatAsk:
                    meet_url = message.fromUserId;
                    ShowDial(message, MeetType.voice, meet_url, false);
                    break;

                case kWCMessageType.VideoChatAsk:
                    meet_url = message.fromUserId;
                    ShowDial(message, MeetType.video, meet_url, false);
                    break;



            }
        }

        internal void ReceiveMessage(MessageObject message)
        {
            string meet_url = "Audio" + message.objectId;
            // Every handled invite opens an answer window: group invites carry the objectId, and
            // one-to-one requests carry the sender's id.
            switch ((kWCMessageType)message.type)
            {
                    //群视频会议邀请消息
                case kWCMessageType.VideoMeetingInvite:
                    meet_url = message.objectId;
                    ShowAnswer(message, MeetType.video, meet_url,true);
                    break;
                //群声音会议邀请消息
                case kWCMessageType.AudioMeetingInvite:
                    meet_url = message.objectId;
                    ShowAnswer(message, MeetType.voice, meet_url,true);
                    break;

                
                case kWCMessageType.TYPE_IS_MU_CONNECT_LIVE:
                    meet_url = message.objectId;
                    ShowAnswer(message, MeetType.class_video, meet_url, true);
                    break;
                case kWCMessageType.TalkMeetingInvite:
                    meet_url = message.objectId;
                    ShowAnswer(message, MeetType.tell, meet_url,true);
                    break;
                case kWCMessageType.ScreenMeetOpen:
                    meet_url = message.objectId;
                    ShowAnswer(message, MeetType.screen, meet_url, true);
                    break;

                
                case kWCMessageType.AudioChatAsk:
                    meet_url = message.fromUserId;
                    ShowAnswer(message, MeetType.voice, meet_url,false);
                    break;

                case kWCMessageType.VideoChatAsk:
                    meet_url = message.fromUserId;
                    ShowAnswer(message, MeetType.video, meet_url, false);
                    break;
                case kWCMessageType.ScreenMeetAsk:
                    meet_url = message.fromUserId;
                    ShowAnswer(message, MeetType.screen, meet_url, false);
                    break;
            }

            //通知刷新视频记录
            Messenger.Default.Send<string>("", "notify_refresh_meet_record");
        }
        /// <summary>
        /// 检测会议繁忙
        /// </summary>
        /// <returns></returns>
        public bool GetMeetBusyLined()
        {
            // Busy means any of the five call windows is open; they are checked in turn, and any
            // one of them alone gives true.
            if (Applicate.GetWindow<FrmMeetingDial>() != null)
            {
                return true;
            }

            if (Applicate.GetWindow<FrmMeetingAnswer>() != null)
            {
                return true;
            }

            if (Applicate.GetWindow<FrmMeetingVideo>() != null)
            {
                return true;
            }

            if (Applicate.GetWindow<FrmMeetingSpeech1>() != null)
            {
                return true;
            }

            if (Applicate.GetWindow<FrmMeetMain>() != null)
            {
                return true;
            }


            return false;
        }
        /// <summary>
        /// 获取我目前会议id
        /// </summary>
        /// <returns></returns>
        public string GetMeetUserId()
        {
            // The video window is checked first, so if both windows are open, its UserId is
            // returned.
            FrmMeetingVideo FrmMeetingVideo = Applicate.GetWindow<FrmMeetingVideo>();
            if (FrmMeetingVideo != null)
            {
                return FrmMeetingVideo.UserId;
            }

            FrmMeetingSpeech1 FrmMeetingSpeech = Applicate.GetWindow<FrmMeetingSpeech1>();
            if (FrmMeetingSpeech != null)
            {
                return FrmMeetingSpeech.MeetName;
            }


            // An empty string means neither a video nor a speech window is open.
            return "";
        }

        internal void PlayWiatSound()
        {
            // The guard keeps a second ring from starting; the wav file is loaded by a relative
            // path.
            if (soundPlayer == null)
            {
                soundPlayer = new System.Media.SoundPlayer(@"Ring.wav");
                soundPlayer.PlayLooping();
            }

        }

        internal void StopWiatSound()
        {
            if (soundPlayer != null)
            {
                soundPlayer.Stop();
                soundPlayer = null;
            }
        }

        #region 请求信息

        /// <summary>
        /// Example: 2 gives voice, 3 gives tell, 4 gives class_video, and any other value, such as
        /// 1, gives video.
        /// </summary>
        public static MeetType HttpTypeToMeet(int type)
        {
            if (type == 2)
            {
                return MeetType.voice;
            }
            else if (type == 3)
            {
                return MeetType.tell;
            }
            else if (type == 4)
            {
                return MeetType.class_video;
            }

            return MeetType.video;
        }
        #endregion


        internal string GetLocationMeetid(Friend toFriend)
        {
            if (toFriend != null && !UIUtils.IsNull(toFriend.UserId))
            {
                // int.Parse throws if either user id is not numeric.
                int fromUserId = int.Parse(Applicate.MyAccount.userId);
                int toUserId = int.Parse(toFriend.UserId);

                // The smaller id always comes first, so both users get the same id: 20 and 10 give
                // "location1020" from either side, with no separator between the ids.
                if (fromUserId > toUserId)
                {
                    return "location" + toUserId + fromUserId;
                }
                else
                {
                    return "location" + fromUserId + toUserId;
                }
            }

            // Without a usable friend, the caller's own user id is returned instead.
            return Applicate.MyAccount.userId;


        }
    }
}
