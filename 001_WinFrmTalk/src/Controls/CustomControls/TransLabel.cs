/*
 * When msftedit.dll loads, the label's native window is created as a RichEdit 5.0 control with the
 * transparent extended style. Otherwise the ordinary label window class is kept.
 */
using System.Windows.Forms;
using System;
using WinFrmTalk.Controls;

namespace WinFrmTalk.Controls.CustomControls
{
    public class TransLabel : Label
    {
        /// <summary>
        /// 设置文本框背景透明
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                if (APIUtils.LoadLibrary("msftedit.dll") != IntPtr.Zero)
                {
                    cp.ExStyle |= 0x20;//WS_EX_TRANSPARENT=0x20    
                    cp.ClassName = "RICHEDIT50W";
                }
                return cp;
            }
        }
    }
}
