/*
 * A single-field name editor used by several callers. ShowThis sets the title, the label and the
 * length rule, then shows or raises the window. ColleagueName sets where the result goes. Confirm
 * is reached by OK or Enter; it trims and validates the text, then passes it on without closing
 * the window when a callback is set. Cancel removes the window through HttpUtils.PopView and
 * closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BaseControls;

namespace WinFrmTalk.View
{
    /// <summary>
    /// Small window to enter or edit one name (company, department, label, courseware). Confirm
    /// hands the trimmed, non-empty text to the ColleagueName callback; the callback closes the
    /// window when it is done (so it may wait for a server reply first).
    /// </summary>
    public class FrmMyColleagueEidt : FrmBase
    {
        /// <summary>
        /// Most characters allowed when ShowThis limits the length.
        /// </summary>
        public int maxLength = 20;

        private readonly Label lblName;
        private readonly TextBox txtName;
        private readonly Label lblCount;
        private Action<string> onName;
        /// <summary>
        /// Set by ShowThis. UpdateCount and Confirm both read it, so the limit follows the latest
        /// ShowThis call.
        /// </summary>
        private bool limitLength;

        public FrmMyColleagueEidt()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            Font = Applicate.myFont;
            ClientSize = new Size(300, 180);
            lblName = new Label { AutoSize = false, Bounds = new Rectangle(20, 48, 260, 24), ForeColor = Color.FromArgb(51, 51, 51) };
            // A grey panel with one-pixel padding around a white inner panel draws a thin border
            // around the borderless text box.
            var frame = new Panel { Bounds = new Rectangle(20, 76, 260, 32), BackColor = Color.FromArgb(220, 220, 220), Padding = new Padding(1) };
            var inner = new Panel { Dock = DockStyle.Fill, BackColor = Color.White, Padding = new Padding(6, 6, 6, 0) };
            txtName = new TextBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None, Font = Applicate.myFont };
            inner.Controls.Add(txtName);
            frame.Controls.Add(inner);
            lblCount = new Label { AutoSize = false, Bounds = new Rectangle(180, 108, 100, 24), TextAlign = ContentAlignment.MiddleRight, ForeColor = Color.Gray, Visible = false };
            var btnOk = new ButtonEx
            {
                Text = LanguageXmlUtils.GetValue("btn_ok", "确定"),
                Bounds = new Rectangle(200, 136, 80, 30),
                Raduis = 3,
                Cursor = Cursors.Hand,
                FillColor = Applicate.BackColor,
                EnterColor = Applicate.EnterColor,
                FrameColor = Applicate.FrameColor,
                ForeColor = Color.White
            };
            var btnCancel = new ButtonEx
            {
                Text = LanguageXmlUtils.GetValue("btn_cancel", "取消"),
                Bounds = new Rectangle(110, 136, 80, 30),
                Raduis = 3,
                Cursor = Cursors.Hand,
                FillColor = Color.White,
                EnterColor = Color.FromArgb(242, 242, 242),
                FrameColor = Color.FromArgb(210, 210, 210),
                ForeColor = Color.FromArgb(51, 51, 51)
            };
            btnOk.Click += (s, e) => Confirm();
            // PopView is called before Close only on cancel; Confirm leaves closing to the
            // callback.
            btnCancel.Click += (s, e) => { HttpUtils.Instance.PopView(this); Close(); };
            txtName.TextChanged += (s, e) => UpdateCount();
            txtName.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    // Keeps the Enter keypress from going on to the text box once Confirm has
                    // handled it.
                    e.SuppressKeyPress = true;
                    Confirm();
                }
            };
            Controls.AddRange(new Control[] { lblName, frame, lblCount, btnOk, btnCancel });
        }

        /// <summary>
        /// The text in the box.
        /// </summary>
        public string NameEdit
        {
            get { return txtName.Text; }
            set
            {
                // Null becomes an empty string. Selecting all lets the user's typing replace the
                // preset name at once.
                txtName.Text = value ?? "";
                txtName.SelectAll();
            }
        }

        /// <summary>
        /// Sets the callback that gets the confirmed name.
        /// </summary>
        public void ColleagueName(Action<string> action)
        {
            onName = action;
        }

        /// <summary>
        /// Shows the window (or brings it back) with this title and field label. limitLength keeps
        /// the name within maxLength characters and shows a count.
        /// </summary>
        public void ShowThis(string title, string label, bool limitLength)
        {
            this.limitLength = limitLength;
            Text = title;
            lblName.Text = label;
            // A maxLength of zero or less turns the limit off; 32767 is the TextBox default
            // maximum. For example, maxLength 20 with limitLength true stops typing at 20
            // characters.
            txtName.MaxLength = limitLength && maxLength > 0 ? maxLength : 32767;
            lblCount.Visible = limitLength && maxLength > 0;
            UpdateCount();
            // When the window already has a non-zero location, the manual start position keeps it
            // where it is on showing instead of centring it again.
            if (Location != Point.Empty)
            {
                StartPosition = FormStartPosition.Manual;
            }
            if (!Visible)
            {
                Show();
            }
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }
            Activate();
            txtName.Focus();
        }

        private void UpdateCount()
        {
            if (limitLength && maxLength > 0)
            {
                // The count uses the trimmed length. For example, "  abc " shows 3/20 while the
                // box holds 6 characters.
                lblCount.Text = string.Format("{0}/{1}", txtName.Text.Trim().Length, maxLength);
            }
        }

        private void Confirm()
        {
            string name = txtName.Text.Trim();
            if (UIUtils.IsNull(name))
            {
                ShowTip(LanguageXmlUtils.GetValue("input_is_empty", "输入为空"), true);
                return;
            }
            // Text set through NameEdit is not cut by MaxLength, so the length is checked again
            // here before the name is passed on.
            if (limitLength && maxLength > 0 && name.Length > maxLength)
            {
                ShowTip(string.Format(LanguageXmlUtils.GetValue("enter_at_most_characters", "最多输入{0}个字符"), maxLength), true);
                return;
            }
            // Without a callback the confirmed name goes nowhere, and the window just closes.
            if (onName == null)
            {
                Close();
                return;
            }
            // The window stays open here; the callback decides when to close it, for example after
            // a server reply.
            onName(name);
        }
    }
}
