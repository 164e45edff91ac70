using WinFrmTalk.Model;

namespace WinFrmTalk
{
    /// <summary>
    /// A row of a contact tree: a section title, or a contact (Friends) under it.
    /// </summary>
    public class Friendinfo : Nodex<Friendinfo>
    {
        public string title { get; set; }

        public bool isTitle { get; set; }

        /// <summary>The contact of this row; null for a title or group row.</summary>
        public Friend Friends { get; set; }

        public bool Selected { get; set; }
    }
}
