// Replacement of the CCWin skin-control library: only the members WinFrmTalk uses.
namespace CCWin.SkinClass
{
    /// <summary>
    /// Which corners of a skinned shape are rounded.
    /// </summary>
    public enum RoundStyle
    {
        None,
        All
    }

    /// <summary>
    /// Mouse state of a skinned control.
    /// </summary>
    public enum ControlState
    {
        Normal,
        Hover,
        Pressed
    }
}
