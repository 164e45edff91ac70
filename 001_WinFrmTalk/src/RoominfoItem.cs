/*
 * Shows one member of a room as a tile: the avatar and name label come from the FriendItem base,
 * and this class adds a role badge and a creation-date line. The NickName and Createtime setters
 * store the raw value and also write display text to the labels. ChangeRole restyles the badge.
 * The constructor wires the hover events so the tile and its child controls work together.
 */
using System;
using System.Windows.Forms;
using WinFrmTalk.Controls;

namespace WinFrmTalk
{
    public partial class RoominfoItem : FriendItem
    {
        private string _nickName;
        private double _cratetime;
        private string _userid;
        private string _roomjid;
        private int _memberRole;
        private int _myRole;

        public RoominfoItem()
        {
            // 初始化组件
            InitializeComponent();
            // 订阅事件
            this.MouseLeave += RoominfoItem_MouseLeave;
            // In WinForms, moving the pointer onto a child control raises the tile's own
            // MouseLeave. So each child's enter and leave events are also routed to the Parent
            // handlers, which keeps the hover effect consistent while the pointer is over a child.
            this.pic_head.MouseLeave += Parent_MouseLeave;
            this.lab_name.MouseLeave += Parent_MouseLeave;
            this.lblrole.MouseLeave += Parent_MouseLeave;
            this.lblcretetime.MouseLeave += Parent_MouseLeave;
            // 这里主要是为了过渡的，因为涉及到两明一暗
            this.pic_head.MouseEnter += Parent_MouseEnter;
            this.lab_name.MouseEnter += Parent_MouseEnter;
            this.lblcretetime.MouseEnter += Parent_MouseEnter;
            this.lblrole.MouseEnter += Parent_MouseEnter;
        }

        /// <summary>
        /// Restores the white background whenever the pointer leaves the tile surface, including
        /// when it moves onto a child.
        /// </summary>
        private void RoominfoItem_MouseLeave(object sender, EventArgs e)
        {
            this.BackColor = System.Drawing.Color.White;
        }
        public string Userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        public string roomjid
        {
            set { _roomjid = value; }
            get { return _roomjid; }
        }
        // 我的房间权限
        public int CurrentRole { get { return _myRole; } set { _myRole = value; } }

        /// <summary>
        /// The getter returns the full name, while the label may show a shortened form.
        /// </summary>
        public string NickName
        {
            set
            {
                _nickName = value;
                this.lab_name.Text = _nickName;
                // Trims the text with an ellipsis so it fits the label's current width in the
                // label's font.
                this.lab_name.Text = EQControlManager.StrAddEllipsis(value, this.lab_name.Font, this.lab_name.Width);
            }
            get
            {
                return _nickName;
            }
        }

        /// <summary>
        /// The raw timestamp is kept for the getter. The label shows only the year-month-day part
        /// of the converted DateTime.
        /// </summary>
        public double Createtime
        {
            set
            {
                this._cratetime = value;
                this.lblcretetime.Text = Helpers.StampToDatetime(value).ToString("yyyy-MM-dd");
            }
            get
            {
                return _cratetime;
            }
        }

        /// <summary>
        /// Role codes 1 to 4 pick the badge text, with a localized lookup and a Chinese fallback,
        /// plus the badge colours and width. Any other code stores the role but leaves the badge
        /// unchanged.
        /// </summary>
        internal void ChangeRole(int role)
        {
            this._memberRole = role;
            switch (role)
            {
                case 1:
                    this.lblrole.Text = LanguageXmlUtils.GetValue("leader", "群主",false);
                    this.lblrole.ForeColor = System.Drawing.Color.FromArgb(239, 140, 53);
                    // Each width and x pair centres the badge in the 114-pixel tile, for example
                    // 33 + 48/2 = 57.
                    this.lblrole.Size = new System.Drawing.Size(48, 21);
                    this.lblrole.Location = new System.Drawing.Point(33, 86);
                    this.lblrole.FrameColor = System.Drawing.Color.FromArgb(253, 242, 230);
                    break;
                case 2:
                    this.lblrole.Text = LanguageXmlUtils.GetValue("administrator", "管理员", false);
                    this.lblrole.ForeColor = System.Drawing.Color.FromArgb(101, 204, 104);
                    this.lblrole.Size = new System.Drawing.Size(60, 21);
                    this.lblrole.Location = new System.Drawing.Point(27, 86);
                    this.lblrole.FrameColor = System.Drawing.Color.FromArgb(233, 248, 236);
                    break;
                case 3:
                    this.lblrole.Text = LanguageXmlUtils.GetValue("member", "普通成员", false);
                    this.lblrole.ForeColor = System.Drawing.Color.FromArgb(150, 151, 153);
                    this.lblrole.Size = new System.Drawing.Size(72, 21);
                    this.lblrole.Location = new System.Drawing.Point(21, 86);
                    this.lblrole.FrameColor = System.Drawing.Color.FromArgb(225, 227, 230);
                    break;
                case 4:
                    this.lblrole.Text = LanguageXmlUtils.GetValue("invisible", "隐身人", false);
                    this.lblrole.ForeColor = System.Drawing.Color.FromArgb(150, 151, 153);
                    this.lblrole.Size = new System.Drawing.Size(60, 21);
                    this.lblrole.Location = new System.Drawing.Point(27, 86);
                    this.lblrole.FrameColor = System.Drawing.Color.FromArgb(225, 227, 230);
                    break;
            }
        }
    }
}
