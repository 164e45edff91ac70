using CefSharp;

namespace WinFrmTalk.Model
{
    /// <summary>
    /// The mini program browser's life-span handler (FrmWeProgram registers it). The browser here is
    /// CefSharp's stand-in, which opens no pop-up windows and asks its handler nothing, so this handler
    /// has no member to answer with.
    /// </summary>
    public class OpenPageHandler : ILifeSpanHandler
    {
    }
}
