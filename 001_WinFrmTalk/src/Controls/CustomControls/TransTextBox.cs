/*
 * Makes this RichTextBox create a RichEdit 5.0 window with the transparent extended style whenever
 * msftedit.dll loads, because that DLL registers the class. If the load fails, it falls back to
 * the base window class.
 */
using System;
using System.Windows.Forms;
using WinFrmTalk.Controls;

namespace WinFrmTalk.Controls.CustomControls
{ 
    public class TransTextBox : RichTextBox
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

        public TransTextBox() : base()
        {

        }
    }
}
