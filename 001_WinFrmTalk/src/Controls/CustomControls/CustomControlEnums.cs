/*
 * Option sets for check styles, dialog box modes and page direction; none carries behavior.
 */
namespace WinFrmTalk.Controls.CustomControls
{
    public enum CheckStyle
    {
        style1,
        style2,
        style3
    }

    public enum DialogBox
    {
        Normal,
        OfficialAccount,
        MultiSelect,
        HideInput
    }

    enum PageTuningType
    {
        PageUp,
        PageDown
    }
}
