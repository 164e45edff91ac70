/*
 * Shows one friend as a row: avatar, nickname, an editable remark and permission icons, plus a
 * checkbox for selection. Setting ItemData fills every part of the row. Ticking the box, or
 * left-clicking the row, reports the new state through OnCheckedChange. Pressing Enter in the
 * remark box saves the remark over HTTP, updates the Friend and broadcasts it. Clicking the
 * permission area opens one shared FrmFriendsLimit window, and its OnSetLimit callback is moved to
 * whichever row was clicked last. Hover events from child controls are passed on to the row
 * itself, so the whole row highlights as one unit.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;
using WinFrmTalk.Properties;
using WinFrmTalk.View;

namespace WinFrmTalk.Controls.CustomControls.ItemControl
{
    public partial class AddressListItem : UserControl
    {
        /// <summary>
        /// Backing field for ItemData. Only btnRemarkName_MouseLeave checks it for null, so
        /// ItemData must be set before the user can interact with the row.
        /// </summary>
        private Friend _itemData;

        /// <summary>
        /// Row whose LoadLimitIcon is currently bound to the open permissions window.
        /// </summary>
        private static AddressListItem limitOwner;

        /// <summary>
		///  选择事件
		/// </summary>
		public delegate void CheckedChange(bool itemCheck, Friend itemData);

        /// <summary>
        /// 选择事件
        /// </summary>
        public event CheckedChange OnCheckedChange;

        /// <summary>
        /// Reads or writes the checkbox directly. The setter does not raise OnCheckedChange itself;
        /// that event comes only from checkRecBoxEx1_Click.
        /// </summary>
        public bool isChecked
        {
            get
            {
                return checkRecBoxEx1.Checked;
            }
            set
            {
                checkRecBoxEx1.Checked = value;
            }
        }

        #region 属性
        public Friend ItemData
        {
            get { return _itemData; }
            set
            {
                _itemData = value;
                lblNickName.Text = _itemData.NickName;
                LoadHead();
                // An empty remark leaves lblRemarkName as it was: the grey, hidden "添加备注"
                // placeholder from the designer, or the text from an earlier assignment.
                if(!UIUtils.IsNull(_itemData.RemarkName))
                {
                    lblRemarkName.Text = _itemData.RemarkName;
                    lblRemarkName.ForeColor = SystemColors.ControlText;
                    lblRemarkName.Visible = true;
                }

                LoadLimitIcon(_itemData.notLetSeeHim, _itemData.notSeeHim);
            }
        }
        #endregion

        /// <summary>
        /// 加载头像
        /// </summary>
        private void LoadHead()
        {
            // Uses the ItemData getter, so it must run after _itemData has been assigned.
            AvatarLoader.Instance.DisplayAvatar(ItemData, pic_head);
        }

        /// <summary>
        /// 加载限制图标
        /// </summary>
        /// <param name="NotLetSeeHim"></param>
        /// <param name="NotSeeHim"></param>
        private void LoadLimitIcon(bool NotLetSeeHim, bool NotSeeHim)
        {
            // Each icon is created once, found by its Name key in pnlLimit.Controls, and after
            // that only shown or hidden. Later calls never add a second copy.
            if(NotLetSeeHim)
            {
                if(!pnlLimit.Controls.ContainsKey("picNotLetSeeHim"))
                {
                    PictureBox pic = new PictureBox
                    {
                        Name = "picNotLetSeeHim",
                        Size = new Size(18, 18),
                        SizeMode = PictureBoxSizeMode.Zoom,
                        Image = Resources.ic_NotLetLook,
                        Location = new Point(0, 15),
                        Cursor = Cursors.Hand
                    };
                    pic.MouseClick += lblLimit_MouseClick;
                    pic.MouseEnter += Parent_MouseEnter;
                    pic.MouseLeave += Parent_MouseLeave;
                    pnlLimit.Controls.Add(pic);
                }
                else
                {
                    pnlLimit.Controls["picNotLetSeeHim"].Visible = true;
                }
            }
            else
            {
                if(pnlLimit.Controls.ContainsKey("picNotLetSeeHim"))
                {
                    pnlLimit.Controls["picNotLetSeeHim"].Visible = false;
                }
            }

            if (NotSeeHim)
            {
                if (!pnlLimit.Controls.ContainsKey("picNotSeeHim"))
                {
                    PictureBox pic = new PictureBox
                    {
                        Name = "picNotSeeHim",
                        Size = new Size(18, 18),
                        SizeMode = PictureBoxSizeMode.Zoom,
                        Image = Resources.ic_NotLook,
                        Cursor = Cursors.Hand
                    };
                    // The second icon sits beside the first only while the first is visible. This
                    // is why the NotLetSeeHim block must run first. With both flags true the icons
                    // sit at x 0 and 28; with only NotSeeHim true this icon moves to x 0.
                    pic.Location = (pnlLimit.Controls.ContainsKey("picNotLetSeeHim") && pnlLimit.Controls["picNotLetSeeHim"].Visible) ? new Point(28, 15) : new Point(0, 15);
                    pic.MouseClick += lblLimit_MouseClick;
                    pic.MouseEnter += Parent_MouseEnter;
                    pic.MouseLeave += Parent_MouseLeave;
                    pnlLimit.Controls.Add(pic);
                }
                else
                {
                    PictureBox pic = (PictureBox)pnlLimit.Controls["picNotSeeHim"];
                    // The icon is placed again on every call, because the first icon may have been
                    // shown or hidden since it was created.
                    pic.Location = (pnlLimit.Controls.ContainsKey("picNotLetSeeHim") && pnlLimit.Controls["picNotLetSeeHim"].Visible) ? new Point(28, 15) : new Point(0, 15);
                    pic.Visible = true;
                }
            }
            else
            {
                if(pnlLimit.Controls.ContainsKey("picNotSeeHim"))
                {
                    pnlLimit.Controls["picNotSeeHim"].Visible = false;
                }
            }
        }

        public AddressListItem()
        {
            InitializeComponent();
            // LostFocus is hooked up here, not in the designer, and it ends inline editing.
            this.txtRemarkName.LostFocus += TxtRemarkName_LostFocus;
        }

        /// <summary>
        /// Changes selection without raising OnCheckedChange, for example when a list selects or
        /// clears all rows at once.
        /// </summary>
        public void CheckedAllChange(bool isCheck)
        {
            checkRecBoxEx1.Checked = isCheck;
        }

        private void checkRecBoxEx1_Click(object sender, EventArgs e)
        {
            // By the time Click fires, the box has already toggled, so the event carries the new
            // state.
            OnCheckedChange?.Invoke(checkRecBoxEx1.Checked, ItemData);
        }

        #region 备注事件
        private void btnRemarkName_MouseEnter(object sender, EventArgs e)
        {
            OnMouseEnter(e);
            // While the box has focus the user is editing, so hovering must not swap it back to
            // the label.
            if (!txtRemarkName.Focused)
            {
                lblRemarkName.Visible = true;
                txtRemarkName.Visible = false;
            }
        }

        private void btnRemarkName_MouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave(e);
            if(ItemData == null || UIUtils.IsNull(ItemData.RemarkName))
            {
                lblRemarkName.Visible = false;
            }
        }

        private void lblRemarkName_MouseClick(object sender, MouseEventArgs e)
        {
            lblRemarkName.Visible = false;
            // With no remark saved, the box starts empty instead of showing the placeholder text.
            // The Select call puts the caret after the last character.
            txtRemarkName.Text = UIUtils.IsNull(ItemData.RemarkName) ? string.Empty : lblRemarkName.Text;
            txtRemarkName.Visible = true;
            txtRemarkName.Focus();
            txtRemarkName.Select(txtRemarkName.Text.Length, 0);
        }

        private void TxtRemarkName_LostFocus(object sender, EventArgs e)
        {
            txtRemarkName.Visible = false;
            // Hiding the box discards any unsaved text from view. The label comes back only if a
            // saved remark exists.
            if (!UIUtils.IsNull(ItemData.RemarkName))
            {
                lblRemarkName.Visible = true;
            }
        }

        private void txtRemarkName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Key char 13 is Enter. Setting Handled keeps the TextBox from processing it. The
            // trimmed text is sent, so an empty box clears the remark on the server.
            if(e.KeyChar == 13)
            {
                e.Handled = true;
                HttpUtils.Instance.Get()
                    .Url(Applicate.URLDATA.data.apiUrl + "friends/remark")
                    .AddParams("access_token", Applicate.Access_Token)
                    .AddParams("toUserId", ItemData.UserId)
                    .AddParams("remarkName", txtRemarkName.Text.Trim())
                    .Build(false)
                    .Execute((suss, data) =>
                    {
                        // The callback reads txtRemarkName.Text again when it runs, not the value
                        // captured when the request was sent.
                        if (suss)
                        {
                            if (UIUtils.IsNull(txtRemarkName.Text.Trim()))
                            {
                                // The placeholder is restored in grey. The label stays hidden
                                // until the next hover shows it.
                                lblRemarkName.Text = "添加备注";
                                lblRemarkName.ForeColor = Color.FromArgb(185, 185, 185);
                                txtRemarkName.Visible = false;
                            }
                            else
                            {
                                lblRemarkName.Text = txtRemarkName.Text.Trim();
                                lblRemarkName.ForeColor = SystemColors.ControlText;
                                lblRemarkName.Visible = true;
                                txtRemarkName.Visible = false;
                            }

                            // The local Friend is updated and UpdateRemarkName is called after the
                            // server accepts the change. The "update_friend_remarks" message then
                            // lets other views show the new remark.
                            Applicate.UpdateUserId = ItemData.UserId;
                            ItemData.RemarkName = txtRemarkName.Text.Trim();
                            ItemData.UpdateRemarkName();

                            Messenger.Default.Send(ItemData, "update_friend_remarks");
                        }
                    });
            }
        }
        #endregion
        #region 限制
        private void btnLimit_MouseEnter(object sender, EventArgs e)
        {
            OnMouseEnter(e);
            // The "修改权限" text sits at x 0, the same spot as the icons, so it appears only when
            // neither restriction is set.
            if(!ItemData.notLetSeeHim && !ItemData.notSeeHim)
            {
                lblLimit.Visible = true;
            }
        }

        private void btnLimit_MouseLeave(object sender, EventArgs e)
        {
            lblLimit.Visible = false;
            OnMouseLeave(e);
        }

        private void lblLimit_MouseClick(object sender, MouseEventArgs e)
        {
            if(e.Button == MouseButtons.Left)
            {
                // Only one permissions window exists, and limitOwner is static, shared by all
                // rows. Example: row A opens the window and subscribes A. If row B is clicked
                // while it is open, A is unsubscribed, B is subscribed and the window is given B's
                // Friend.
                FrmFriendsLimit fWin = Applicate.GetWindow<FrmFriendsLimit>();
                if (fWin == null)
                {
                    fWin = new FrmFriendsLimit();
                    fWin.mFriends = ItemData;
                    // A new window starts with no subscribers, so nothing needs to be removed
                    // here.
                    fWin.OnSetLimit += LoadLimitIcon;
                    limitOwner = this;
                    fWin.Show();
                }
                else
                {
                    if (limitOwner != null)
                    {
                        fWin.OnSetLimit -= limitOwner.LoadLimitIcon;
                    }
                    fWin.mFriends = this.ItemData;
                    fWin.OnSetLimit += LoadLimitIcon;
                    limitOwner = this;
                    fWin.Activate();
                }
            }
        }
        #endregion
        #region 鼠标事件
        private void Parent_MouseEnter(object sender, EventArgs e)
        {
            // OnMouseEnter raises this control's MouseEnter event, which runs
            // AddressListItem_MouseEnter. So hovering any child highlights the whole row.
            OnMouseEnter(e);
        }

        private void Parent_MouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave(e);
        }

        private void Parent_MouseClick(object sender, MouseEventArgs e)
        {
            OnMouseClick(e);
        }

        private void AddressListItem_MouseEnter(object sender, EventArgs e)
        {
            BackColor = Color.FromArgb(236, 236, 236);
            txtRemarkName.BackColor = Color.FromArgb(236, 236, 236);
        }

        private void AddressListItem_MouseLeave(object sender, EventArgs e)
        {
            BackColor = Color.White;
            txtRemarkName.BackColor = Color.White;
            // MouseLeave also fires when the cursor moves onto a child control. This bounds check
            // hides the remark and permission labels only when the cursor has really left the row.
            if (!RectangleToScreen(ClientRectangle).Contains(Control.MousePosition))
            {
                if (UIUtils.IsNull(ItemData.RemarkName))
                {
                    lblRemarkName.Visible = false;
                }
                lblLimit.Visible = false;
            }
        }

        private void AddressListItem_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Clicks on the avatar, nickname or nickname panel also arrive here through
                // Parent_MouseClick. A left click toggles the box and then reports it the same way
                // a direct box click does.
                checkRecBoxEx1.Checked = !checkRecBoxEx1.Checked;
                checkRecBoxEx1_Click(sender, e);
            }
        }
        #endregion
        #region 窗体事件
        private void AddressListItem_SizeChanged(object sender, EventArgs e)
        {
            if (Parent != null)
            {
                // The row is stretched to its grandparent's width, so a non-null Parent must
                // itself have a parent.
                Width = Parent.Parent.Width;
            }
            // The remark panel fills the space up to the right-anchored permission panel, less a
            // 15-pixel gap. At the default width of 600: 385 − 215 − 15 = 155. At a width of 800,
            // pnlLimit moves to 585, giving 355.
            pnlRemarkName.Width = (pnlLimit.Left - pnlRemarkName.Left) - 15;
            lblRemarkName.Width = pnlRemarkName.Width;
            txtRemarkName.Width = pnlRemarkName.Width;
        }
        #endregion
    }
}
