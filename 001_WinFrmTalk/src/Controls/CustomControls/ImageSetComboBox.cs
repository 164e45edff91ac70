namespace WinFrmTalk.Controls.CustomControls
{
    /// <summary>
    /// The drop-down fields of the settings page (language, export kind): an ImageComboBox whose
    /// leading image can be left out, the text then taking its room.
    /// </summary>
    public class ImageSetComboBox : ImageComboBox
    {
        public bool ShowHeadImg
        {
            get { return HeadVisible; }
            set { HeadVisible = value; }
        }
    }
}
