using System.Collections.Generic;

namespace WinFrmTalk.Model
{
    /// <summary>
    /// A shared card (ShareNormal / ShareNormal_Work), the JSON in the message content: a cover or a
    /// title, an optional mark, description rows, the sharing app and buttons. clickNative names a
    /// native page the card opens instead of url (e.g. "OA_DETAILS").
    /// </summary>
    public class ShareNormal
    {
        public string url { get; set; }
        public string clickNative { get; set; }
        public string cover { get; set; }
        public string title { get; set; }
        /// <summary>1: description rows side by side (text beside a picture), else one under another.</summary>
        public int layout { get; set; }
        public List<ShareDescription> desc { get; set; }
        public List<ShareBtn> btns { get; set; }
        public string markIcon { get; set; }
        public string markText { get; set; }
        public string appIcon { get; set; }
        public string appName { get; set; }
    }

    /// <summary>
    /// A button of a shared card: type 1 calls url and shows sucText on success, type 3 is done
    /// (shows sucText, greyed), others open url. id and navtive tie it to the native page whose
    /// notification may replace it.
    /// </summary>
    public class ShareBtn
    {
        public int type { get; set; }
        public string text { get; set; }
        public string sucText { get; set; }
        public string url { get; set; }
        public string id { get; set; }
        public string navtive { get; set; }
    }

    /// <summary>
    /// A description row of a shared card: type 0 text (linkText highlighted, url opened on click),
    /// 1 a picture or video address, 2 a form (content is the JSON list of ShareForm).
    /// showLine 1 draws a line under it.
    /// </summary>
    public class ShareDescription
    {
        public int type { get; set; }
        public string content { get; set; }
        public int showLine { get; set; }
        public string linkText { get; set; }
        public string url { get; set; }
    }

    /// <summary>
    /// One "k:v" line of a form row.
    /// </summary>
    public class ShareForm
    {
        public string k { get; set; }
        public string v { get; set; }
    }
}
