using System;
using System.Windows.Forms;

namespace WinFrmTalk.View.Common
{
    /// <summary>
    /// TextBox that pastes only plain text: line breaks are dropped unless it is Multiline, and the
    /// pasted text is cut to what MaxLength still allows.
    /// </summary>
    public class NoPraseTextBox : TextBox
    {
        private const int WM_PASTE = 0x0302;

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_PASTE)
            {
                PastePlainText();
                return;
            }
            base.WndProc(ref m);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.Control | Keys.V) || keyData == (Keys.Shift | Keys.Insert))
            {
                PastePlainText();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void PastePlainText()
        {
            if (ReadOnly || !Clipboard.ContainsText())
            {
                return;
            }
            string text = Clipboard.GetText();
            if (!Multiline)
            {
                text = text.Replace("\r", string.Empty).Replace("\n", string.Empty);
            }
            int room = MaxLength - (TextLength - SelectionLength);
            if (text.Length > room)
            {
                text = text.Substring(0, Math.Max(room, 0));
            }
            SelectedText = text;
        }
    }
}
