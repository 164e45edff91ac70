/*
 * Plain data holders for a meeting. MeetInfo carries the meeting's ids, title, times, type,
 * participants and attached files. Appendix pairs a file name with its url. MeetInfoAdvance
 * extends MeetInfo with participant names and ids, a user name and a minutesFront string.
 */
using System.Collections.Generic;

namespace WinFrmTalk.Meeting
{
    public class MeetInfo
    {
        // 会议ID
        public string meetId;
        // 会议主题
        public string title;
        // 主持人Id
        public string userId;
        // room Id
        public string roomId;
        // 描述
        public string detail;
        // 创建时间

        public long createTime;
        // 会议结束时间 期望
        public long endTime;
        // 会议开始时间
        public long startTime;

        public long endTime2;

        // 会议类型
        public int type;
        // 总时长
        public long totalTime;
        // 参会人员
        public List<MeetUsers> userList;

        /// <summary>
        /// Attached files of the meeting, each one an Appendix.
        /// </summary>
        public List<Appendix> files;
    

    }

    public class Appendix
    {
        public string name;

        public string url;
    }

    public class MeetInfoAdvance: MeetInfo
    {
        public List<string> userNameList;

        public List<string> userIds;

        public string userName;

        public string minutesFront;
    }

    
}
