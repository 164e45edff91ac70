/*
 * Shows the host's two leave choices as full-width buttons stacked in a 240×120 window. Each
 * button closes the window first and then runs its action (CloseClick or ExitClick) if one is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BaseControls;

namespace WinFrmTalk.Meeting
{
    /// <summary>
    /// The host's leave pop-up over the meeting toolbar: "end the meeting" (CloseClick, for
    /// everyone) and "leave the meeting" (ExitClick). Either choice, or losing focus, closes it.
    /// </summary>
    public class FrmMeetCloseTip : FrmSuspension
    {
        private readonly ButtonEx btnClose, btnExit;

        public Action ExitClick { get; set; }

        public Action CloseClick { get; set; }

        public FrmMeetCloseTip()
        {
            BackColor = Color.White;
            ClientSize = new Size(240, 120);
            IsClose = true;
            TopMost = true;
            btnClose = NewButton(LanguageXmlUtils.GetValue("end_meeting", "结束会议"), 20, Color.FromArgb(250, 81, 81), Color.White);
            btnExit = NewButton(LanguageXmlUtils.GetValue("leave_meeting", "离开会议"), 66, Color.White, Color.FromArgb(51, 51, 51));
            btnExit.FrameColor = Color.FromArgb(220, 220, 220);
            btnClose.Click += (s, e) => Choose(CloseClick);
            btnExit.Click += (s, e) => Choose(ExitClick);
            Controls.Add(btnClose);
            Controls.Add(btnExit);
        }

        /// <summary>
        /// Reads ClientSize, which the constructor sets before making the buttons, so each button
        /// is 240 − 40 = 200 wide with 20 px on each side.
        /// </summary>
        private ButtonEx NewButton(string text, int y, Color fill, Color fore)
        {
            return new ButtonEx
            {
                Text = text,
                Bounds = new Rectangle(20, y, ClientSize.Width - 40, 34),
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                FillColor = fill,
                FrameColor = fill,
                ForeColor = fore,
                Raduis = 3,
                Font = Applicate.myFont,
                Cursor = Cursors.Hand
            };
        }

        /// <summary>
        /// Closes before running the action, so the pop-up is already gone when the caller reacts.
        /// Null actions are skipped.
        /// </summary>
        private void Choose(Action action)
        {
            Closesing = true;
            Close();
            action?.Invoke();
        }
    }
}
