namespace WinFrmTalk.Meeting
{
    /// <summary>
    /// The object the meeting page sees as jsObj: the page calls jsObj.close(count) when the call
    /// ends (count: members left), jsObj.userChange(tag, url, name) when a member joins
    /// ("user_join") or leaves ("user_exit"), and jsObj.load() once it has joined the room. The
    /// calls arrive on the browser's thread; MeetCoreView moves them to the UI thread.
    /// </summary>
    public class MeetCallEvent
    {
        private MeetCloseEventHandler closeListener;
        private UserChangeEventHandler userChangeListener;
        private MeetLoadEventHandler loadListener;

        public void SetCloseListener(MeetCloseEventHandler listener)
        {
            closeListener = listener;
        }

        public void SetUserChangeListener(UserChangeEventHandler listener)
        {
            userChangeListener = listener;
        }

        public void SetLoadListener(MeetLoadEventHandler listener)
        {
            loadListener = listener;
        }

        public void Close(int count)
        {
            closeListener?.Invoke(count);
        }

        public void UserChange(string tag, string url, string name)
        {
            userChangeListener?.Invoke(tag, url, name);
        }

        public void Load()
        {
            loadListener?.Invoke();
        }
    }
}
