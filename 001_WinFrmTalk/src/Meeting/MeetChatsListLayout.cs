/*
 * Runs the chat panel for a meeting: every message is appended to a MeetChatAdapter and drawn in a
 * SuperListView only while the panel is visible. ToggleVisible rebinds the list to the adapter or
 * clears the view, and the adapter keeps every message meanwhile. SetDatas wraps the meeting as a
 * group Friend, and that Friend must exist before the Enter key can send typed text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WinFrmTalk.Meeting
{
    /// <summary>
    /// 会议聊天
    /// </summary>
    public class MeetChatsListLayout : UserControl
    {
        private Label lblSelect;
        private MeetChatAdapter mAdapter;
        private Model.Friend mFriend;

        private IContainer components;
        private TestListView.SuperListView superListView1;
        private TextBox textBox1;
        private BaseControls.ButtonEx btn_all_mute;
        private Panel pl_top;
        private Label lblTab1;
        private Panel pl_line;
        private CCWin.SkinControl.SkinLine line;
        private Label skinLine1;

        public MeetChatsListLayout()
        {
            InitializeComponent();

            SwitchTab(lblTab1);

            // Created in the constructor, using the width set by InitializeComponent, so messages
            // can arrive before Load.
            mAdapter = new MeetChatAdapter(this.Width);

            this.Load += new EventHandler(MeetChatsListLayout_Load);
        }

        private void MeetChatsListLayout_Load(object sender, EventArgs e)
        {
            // Replaces the tab caption with the localized "send_msg" value and passes the current
            // text along with the key.
            this.lblTab1.Text = LanguageXmlUtils.GetValue("send_msg", this.lblTab1.Text);
        }

        private void BtnTabClick(object sender, EventArgs e)
        {
            if (lblSelect != sender)
            {
                Label lbl = sender as Label;
                SwitchTab(lbl);
            }
        }

        private void SwitchTab(Label sender)
        {
            if (lblTab1 == sender)
            {
                ChangeTabChecked(lblTab1, skinLine1, true);
            }
            else
            {
                ChangeTabChecked(lblTab1, skinLine1, false);
            }
            lblSelect = sender;
        }

        void ChangeTabChecked(Label tab, Label line, bool enabel)
        {
            if (enabel)
            {
                tab.Font = new System.Drawing.Font("微软雅黑", 16, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            }
            else
            {
                tab.Font = new System.Drawing.Font("微软雅黑", 13, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            }
            tab.ForeColor = enabel ? System.Drawing.Color.FromArgb(51, 112, 255) : System.Drawing.Color.DimGray;
            line.BackColor = enabel ? System.Drawing.Color.FromArgb(51, 112, 255) : this.BackColor;
        }

        /// <summary>
        /// 收到消息
        /// </summary>
        /// <param name="msg"></param>
        internal void HandlerMessage(Model.MessageObject msg)
        {
            int idx = mAdapter.AppendData(msg);
            // While hidden, the message only goes into the adapter; ToggleVisible(true) later
            // rebuilds the list from the adapter and scrolls to the end.
            if (this.Visible)
            {
                this.superListView1.InsertItem(idx);
                this.superListView1.ShowRangeEnd(idx, 0, true);
            }
        }

        internal void ToggleVisible(bool visible)
        {
            if (visible)
            {
                superListView1.SetAdapter(mAdapter);
                superListView1.ShowRangeEnd(mAdapter.GetItemCount() - 1, 0, true);
            }
            else
            {
                // Clears only the view; the messages stay in the adapter.
                superListView1.ClearList();
            }
        }

        internal void SetDatas(MeetInfo meet)
        {
            // The meeting id and title become a group Friend, so sent text goes to the meeting as
            // a group chat.
            mFriend = new Model.Friend();
            mFriend.UserId = meet.meetId;
            mFriend.NickName = meet.title;
            mFriend.IsGroup = 1;
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData must equal Return exactly, so Shift+Enter is not caught and the multiline
            // box inserts a newline.
            if (e.KeyData == Keys.Return)
            {
                e.Handled = true;
                // Stops the multiline box from adding the newline the Enter key would otherwise
                // type.
                e.SuppressKeyPress = true;
                string text = this.textBox1.Text.Trim();
                if (!UIUtils.IsNull(text))
                {
                    Model.MessageObject msg = ChatMessageManager.SendTextMessage(mFriend, text, true, false);
                    // The sent message goes through the same path as received ones, so it appears
                    // in the list immediately.
                    HandlerMessage(msg);
                    this.textBox1.Text = "";
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The borderless text box sits inside the rectangle of btn_all_mute, which draws a rounded
        /// border around the input area.
        /// </summary>
        private void InitializeComponent()
        {
            this.superListView1 = new TestListView.SuperListView();
            this.textBox1 = new TextBox();
            this.btn_all_mute = new BaseControls.ButtonEx();
            this.pl_top = new Panel();
            this.lblTab1 = new Label();
            this.pl_line = new Panel();
            this.line = new CCWin.SkinControl.SkinLine();
            this.skinLine1 = new Label();
            this.pl_top.SuspendLayout();
            this.pl_line.SuspendLayout();
            this.SuspendLayout();
            // 
            // superListView1
            // 
            this.superListView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.superListView1.Location = new System.Drawing.Point(0, 48);
            this.superListView1.Name = "superListView1";
            this.superListView1.NoMouseMove = false;
            this.superListView1.ScrollBarWidth = 10;
            this.superListView1.Size = new System.Drawing.Size(286, 523);
            this.superListView1.TabIndex = 166;
            // 
            // textBox1
            // 
            this.textBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.textBox1.BorderStyle = BorderStyle.None;
            this.textBox1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.textBox1.Location = new System.Drawing.Point(37, 596);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(212, 80);
            this.textBox1.TabIndex = 168;
            this.textBox1.KeyDown += new KeyEventHandler(this.textBox1_KeyDown);
            // 
            // btn_all_mute
            // 
            this.btn_all_mute.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btn_all_mute.BackColor = System.Drawing.Color.White;
            this.btn_all_mute.EnterColor = System.Drawing.Color.FromArgb(228, 228, 228);
            this.btn_all_mute.FillColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.btn_all_mute.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btn_all_mute.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            this.btn_all_mute.FrameColor = System.Drawing.Color.FromArgb(210, 210, 210);
            this.btn_all_mute.Location = new System.Drawing.Point(25, 589);
            this.btn_all_mute.Name = "btn_all_mute";
            this.btn_all_mute.Raduis = 3;
            this.btn_all_mute.Size = new System.Drawing.Size(237, 89);
            this.btn_all_mute.TabIndex = 167;
            // 
            // pl_top
            // 
            this.pl_top.Controls.Add(this.lblTab1);
            this.pl_top.Controls.Add(this.pl_line);
            this.pl_top.Location = new System.Drawing.Point(0, 0);
            this.pl_top.Name = "pl_top";
            this.pl_top.Size = new System.Drawing.Size(286, 48);
            this.pl_top.TabIndex = 169;
            // 
            // lblTab1
            // 
            this.lblTab1.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTab1.Location = new System.Drawing.Point(31, 14);
            this.lblTab1.Name = "lblTab1";
            this.lblTab1.Size = new System.Drawing.Size(85, 21);
            this.lblTab1.TabIndex = 3;
            this.lblTab1.Text = "聊天";
            // 
            // pl_line
            // 
            this.pl_line.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pl_line.Controls.Add(this.line);
            this.pl_line.Controls.Add(this.skinLine1);
            this.pl_line.Location = new System.Drawing.Point(0, 45);
            this.pl_line.Name = "pl_line";
            this.pl_line.Size = new System.Drawing.Size(286, 3);
            this.pl_line.TabIndex = 165;
            // 
            // line
            // 
            this.line.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.line.BackColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.line.LineColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.line.LineHeight = 1;
            this.line.Location = new System.Drawing.Point(0, 2);
            this.line.Name = "line";
            this.line.Size = new System.Drawing.Size(288, 1);
            this.line.TabIndex = 11;
            this.line.Text = "skinLine2";
            // 
            // skinLine1
            // 
            this.skinLine1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
            this.skinLine1.BackColor = System.Drawing.Color.FromArgb(212, 212, 212);
            this.skinLine1.Location = new System.Drawing.Point(21, 0);
            this.skinLine1.Name = "skinLine1";
            this.skinLine1.Size = new System.Drawing.Size(60, 3);
            this.skinLine1.TabIndex = 164;
            // 
            // MeetChatsListLayout
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.pl_top);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.btn_all_mute);
            this.Controls.Add(this.superListView1);
            this.Margin = new Padding(0);
            this.Name = "MeetChatsListLayout";
            this.Size = new System.Drawing.Size(286, 690);
            this.pl_top.ResumeLayout(false);
            this.pl_line.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
