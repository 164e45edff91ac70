using CefSharp;

namespace WinFrmTalk.Model
{
    /// <summary>
    /// The context-menu handler of the app's embedded pages (meetings, mini programs): it adds no
    /// menu of its own, so a right click on a page opens no browser menu (the CefSharp stand-in's
    /// IContextMenuHandler asks for no member).
    /// </summary>
    public class MenuHandler : IContextMenuHandler
    {
    }
}
