using System;
using System.Windows.Forms;

namespace WinFrmTalk
{
    /// <summary>
    /// A borderless side panel floated beside its owner window (no title, not in the taskbar).
    /// While IsClose is set it closes as soon as it loses focus; callers clear IsClose while they
    /// open another window from it. The drop-shadow setting is kept but not drawn.
    /// </summary>
    public class FrmSuspension : FrmBase
    {
        public FrmSuspension()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TitleNeed = false;
            PushStack = false;
        }

        /// <summary>
        /// Close when the panel loses focus.
        /// </summary>
        public bool IsClose { get; set; }

        public bool Is_DropShadow { get; set; }

        /// <summary>
        /// Set once the panel has started closing, so queued work can skip it.
        /// </summary>
        public bool Closesing { get; set; }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            // A dialog this panel opened (a prompt) takes the focus without closing it.
            if (IsClose && !Closesing && OwnedForms.Length == 0)
            {
                Closesing = true;
                Close();
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!e.Cancel)
            {
                Closesing = true;
            }
        }
    }
}
