/*
 * Shows one employee search result as a row with avatar, nickname, position and a chat button.
 * Setting DataContext fills the row, and clicking the button passes this control to the
 * OnClickSend callback. Hovering the control or the button turns the background grey, and leaving
 * turns it transparent.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;
using BaseControls;

namespace WinFrmTalk.Controls.CustomControls
{
    public partial class UserSearmycollage : UserControl
    {
        public employeesItem _datacontext;
        private void LoadLanguageText()
        {
            // When multi-language is off, the button keeps its designer text.
            if (!Applicate.ENABLE_MULTI_LANGUAGE)
            {
                return;
            }
            btnChat.Text = LanguageXmlUtils.GetValue("chat", btnChat.Text, false);
        }

        public UserSearmycollage()
        {
            InitializeComponent();
            LoadLanguageText();

            // Moving the pointer from the row onto a child raises MouseLeave on the row.
            // Forwarding the child's MouseEnter re-raises the row's MouseEnter, so the grey
            // highlight comes back.
            picHead.MouseEnter += Parent_MouseEnter;
            lblNickName.MouseEnter += Parent_MouseEnter;

            picHead.MouseLeave += Parent_MouseLeave;
            lblNickName.MouseLeave += Parent_MouseLeave;
        }

        private void Parent_MouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave(e);
        }

        private void Parent_MouseEnter(object sender, EventArgs e)
        {
            OnMouseEnter(e);
        }
        public FrmMycoolleageSearch.CollageProcesOnClickItem OnClickSend { get; set; }

        public employeesItem DataContext
        {
            get { return _datacontext; }
            set
            {
                _datacontext = value;
                // Both texts go through StrAddEllipsis with a width of 100 for the nickname and
                // 120 for the position.
                var nickname = EQControlManager.StrAddEllipsis(_datacontext.nickname, lblDes.Font, 100);
                lblNickName.Text = nickname;
                lblDes.Text = EQControlManager.StrAddEllipsis(_datacontext.position, lblDes.Font, 120);
                toolTip1.SetToolTip(this.lblDes, "职位");
                AvatarLoader.Instance.DisplayAvatar(_datacontext.userId, _datacontext.nickname, this.picHead, 0);

                // The static string.Equals also accepts null ids. The chat button is hidden for
                // the signed-in user's own entry.
                if (string.Equals(value.userId, Applicate.MyAccount.userId))
                {
                    this.btnChat.Visible = false;
                }
            }
        }

        private void AddGroupItem_MouseEnter(object sender, EventArgs e)
        {
            BackColor = ColorTranslator.FromHtml("#D8D8D9");
        }

        private void AddGroupItem_MouseLeave(object sender, EventArgs e)
        {
            BackColor = Color.Transparent;
        }

        private void btnAdd_MouseEnter(object sender, EventArgs e)
        {
            BackColor = ColorTranslator.FromHtml("#D8D8D9");
        }

        private void btnAdd_MouseLeave(object sender, EventArgs e)
        {
            BackColor = Color.Transparent;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // With no callback assigned, a click does nothing.
            OnClickSend?.Invoke(this);
        }
    }
}
