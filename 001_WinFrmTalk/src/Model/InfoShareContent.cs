namespace WinFrmTalk.Model
{
    /// <summary>
    /// A shared social post (InformationShare), the JSON in the message content.
    /// </summary>
    public class InfoShareContent
    {
        /// <summary>0 a social-circle post, else a short video.</summary>
        public int source { get; set; }
        /// <summary>0 text, 1 picture, 2 voice, 3 video, 4 file.</summary>
        public int type { get; set; }
        /// <summary>Picture or video cover address.</summary>
        public string image { get; set; }
        /// <summary>Kind of a file post's file (the file-type icon to show).</summary>
        public int fileType { get; set; }
        public string text { get; set; }
        public string fileName { get; set; }
        public string publisherName { get; set; }
    }
}
