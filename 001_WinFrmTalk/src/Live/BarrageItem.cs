/*
 * Value type bundling a label control with the text, color, size, speed, position and measured
 * width for one barrage item; copies of the struct share the same label reference.
 */
using Newtonsoft.Json;
using PBMessage;
using System.Windows.Forms;
using WinFrmTalk.Controls;
using WinFrmTalk.Model;
using WinFrmTalk.socket;
using WinFrmTalk.View;

namespace WinFrmTalk.Live
{
    public struct BarrageItem
    {
        public LabelEx textView;
        public int textColor;
        public string text;
        public int textSize;
        public int moveSpeed;
        public int verticalPos;
        public int textMeasuredWidth;
    }
}
