namespace WinFrmTalk.Helper
{
    /// <summary>
    /// Courseware: a recorded run of the user's own messages in a chat, kept by the server under
    /// a name so that it can be played back to others.
    /// </summary>
    public static class TeachUlUtils
    {
        /// <summary>
        /// Asks the server to make a courseware named courseName of the messages messageIds
        /// ("id1,id2,..."), recorded in the group roomJid ("0" in a single chat). Nothing is sent
        /// without messages (the recording then had none to keep and said so).
        /// </summary>
        public static void CourseMade(string courseName, string roomJid, string messageIds)
        {
            if (UIUtils.IsNull(messageIds) || UIUtils.IsNull(courseName))
            {
                return;
            }
            HttpUtils.Instance.Post().Url(Applicate.URLDATA.data.apiUrl + "user/course/add")
                .AddParams("courseName", courseName)
                .AddParams("roomJid", roomJid)
                .AddParams("messageIds", messageIds)
                .AddParams("createTime", TimeUtils.CurrentTime().ToString())
                .Build()
                .Execute((success, data) =>
                {
                    if (success)
                    {
                        HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("courseware_recorded", "课件录制成功"));
                    }
                });
        }
    }
}
