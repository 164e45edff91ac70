using WinFrmTalk.Model;

namespace WinFrmTalk
{
    /// <summary>
    /// Handler that receives one chat message.
    /// </summary>
    public delegate void DelegateMessage(MessageObject msg);
}
