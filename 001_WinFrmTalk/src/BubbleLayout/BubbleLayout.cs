/*
 * Bubble alignment options and a callback reporting a message's new width and height.
 */
using WinFrmTalk.Model;

namespace WinFrmTalk.BubbleLayout
{
    public enum BubbleAlignment
    {
        Left,
        Center,
        Right
    }

    public delegate void SizeChangeedEvent(MessageObject data, int width, int height);
}
