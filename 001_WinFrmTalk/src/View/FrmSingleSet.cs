/*
 * Hosts a USESingleSet panel for one friend in a floating window and scrolls it by moving the
 * panel's Y. Wheel events from the panel and its nested controls, and the custom scroll bar, both
 * move the panel and keep the other in step. Remark, phone and encryption notices for the same
 * friend are run on the UI thread and passed to the panel. Label-list notices rebind it, and a
 * delete_friend notice closes the window. friend must be set before Load, which binds it to the
 * panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TestListView;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Model;

namespace WinFrmTalk.View
{
    public partial class FrmSingleSet : FrmSuspension
    {
        /// <summary>
        /// The last scroll-bar value applied, so a change event with the same value doesn't move
        /// the panel again.
        /// </summary>
        private int last_progress;
        public Model.Friend friend { set; get; }
        public FrmSingleSet()
        {
            InitializeComponent();
            this.IsClose = true;
            this.Is_DropShadow = false;
            this.Radius = 0;
            // Handlers are attached only to the controls that exist now, so controls the panel
            // adds later don't scroll the window.
            AddCrlMouseWheel(useSingleSet1);
            this.vScrollBar.ScrollChangeListener += VScrollBar_ScrollChangeListener;
            Messenger.Default.Register<WinFrmTalk.Model.Friend>(this, "delete_friend", OnDeleteFriend);//删除好友
            Messenger.Default.Register<WinFrmTalk.Model.Friend>(this, "update_friend_encrypt", OnChangeEncrpt);//修改加密
            Messenger.Default.Register<WinFrmTalk.Model.Friend>(this, "update_friend_remarks", UpdateRemarks);//修改好友备注
            Messenger.Default.Register<WinFrmTalk.Model.Friend>(this, "update_friend_remarkphone", UpdateRemarkPhone);//修改好友备注电话
            Messenger.Default.Register<string>(this, "update_lable_list", UpdateLabelText);
        }

        private void UpdateRemarks(Friend item)
        {
            // Notices for other friends are ignored. friend is read here without a null check, so
            // it must be set before any notice arrives.
            if (this.friend.UserId != item.UserId)
            {
                return;
            }
            // Invoke runs the update on the UI thread and needs a created handle. The state is
            // checked again inside because the form may start closing before the delegate runs.
            if (this.IsHandleCreated && !this.Closesing)
            {
                this.Invoke(new Action(()=> {
                    if (!this.IsDisposed && !this.Disposing && !this.Closesing)
                    {
                        this.useSingleSet1.UpdateRemarks(item);
                    }
                }));
            }
        }
        private void UpdateRemarkPhone(Friend item)
        {
            if (this.friend.UserId != item.UserId)
            {
                return;
            }
            if (this.IsHandleCreated && !this.Closesing)
            {
                this.Invoke(new Action(() => {
                    if (!this.IsDisposed && !this.Disposing && !this.Closesing)
                    {
                        this.useSingleSet1.UpdateRemarkPhone(item);
                    }
                }));
            }
        }

        private void UpdateLabelText(string obj)
        {
            if (this.IsHandleCreated && !this.Closesing)
            {
                this.Invoke(new Action(() => {
                    if (!this.IsDisposed && !this.Disposing && !this.Closesing)
                    {
                        this.useSingleSet1.bindLable();
                    }
                }));
            }
        }

        private void OnDeleteFriend(Friend obj)
        {
            // Unregisters first so that no further notices reach a closing window. No UserId is
            // compared, so a notice about any deleted friend closes this window.
            Messenger.Default.Unregister(this);//取消注册通知
            Console.WriteLine("OnDeleteFriend");
            if (this.IsHandleCreated && !this.Closesing)
            {
                this.Invoke(new Action(() => {
                    if (!this.IsDisposed && !this.Disposing && !this.Closesing)
                    {
                        // Closesing is set before Close so that delegates still queued by the
                        // other handlers skip their work.
                        this.Closesing = true; this.Close();
                    }
                }));
            }
          
        }

        private void OnChangeEncrpt(Friend item)
        {
            if (this.friend.UserId != item.UserId)
            {
                return;
            }
            if (this.IsHandleCreated && !this.Closesing)
            {
                this.Invoke(new Action(() => {
                    if (!this.IsDisposed && !this.Disposing && !this.Closesing)
                    {
                        this.friend.IsEncrypt = item.IsEncrypt;
                        this.useSingleSet1.friend.IsEncrypt = item.IsEncrypt;
                        this.useSingleSet1.ChangeEncryptUI(item.IsEncrypt);
                    }
                })) ;
            }
        }

        private void FrmSingleSet_Load(object sender, EventArgs e)
        {
            this.useSingleSet1.BackColor = Color.White;
            // Binding runs on Load, so friend has to be assigned between construction and showing.
            this.useSingleSet1.BindViewData(this.friend);
        }

        private void AddCrlMouseWheel(Control crl)
        {
            //给每个控件加一个鼠标滚轮事件
            crl.MouseWheel += View_MouseWheel;
            AddCrlMouseWheelList(crl.Controls);

        }

        private void AddCrlMouseWheelList(Control.ControlCollection controls)
        {
            if (controls == null)
            {
                return;
            }
            foreach (Control crl in controls)
            {
                AddCrlMouseWheel(crl);
            }
        }

        private void View_MouseWheel(object sender, MouseEventArgs e)
        {
            // dif is how far up the panel can move: a 1080-high panel in a 650-high window gives
            // 430.
            var dif = this.useSingleSet1.Height - this.Height;//能下滑的最大距离
            // Each notch moves 40 pixels, and the move is clipped so that Y stays in [-dif, 0]. At
            // Y -20, wheeling up by +40 becomes +20 and stops at 0. At Y -420 with dif 430,
            // wheeling down by -40 becomes 420-430 = -10 and stops at -430.
            int amount = e.Delta > 0 ? 40 : -40;
            if (this.useSingleSet1.Location.Y + amount > 0)
            {
                amount = -this.useSingleSet1.Location.Y;
            }
            else if (this.useSingleSet1.Location.Y + amount < -dif)
            {
                amount = System.Math.Abs(this.useSingleSet1.Location.Y) - dif;
            }

            ModifyLocation(this.useSingleSet1, amount,false);
            // The scrolled share as a percentage: Y -215 out of a dif of 430 gives 50.
            float progress = ((float)Math.Abs(this.useSingleSet1.Location.Y)) / ((float)dif) * 100;
            this.vScrollBar.SetProgress((int)(progress));
        }
        /// <summary>
        /// When abs is true, Y is set to loc_y. When it is false, loc_y is added to the current Y.
        /// X stays the same.
        /// </summary>
        private void ModifyLocation(Control control, int loc_y,bool abs = true)
        {
            System.Drawing.Point point = control.Location;
            if (abs)
            {
                point.Y = loc_y;
            }
            else
            { 
                point.Y += loc_y;
            }
            control.Location = point;
        }

        private void VScrollBar_ScrollChangeListener()
        {
            //滚动条发生改变引发面板滚动
            if (this.vScrollBar.Value == this.last_progress)
            {
                return;
            }
            // When the window is taller than the panel there is nothing to scroll, and dif below
            // would be negative.
            if (this.Height > this.useSingleSet1.Height)
            {
                return;
            }
            this.last_progress = this.vScrollBar.Value;
            var dif = (float)(this.useSingleSet1.Height - this.Height);
            // Maps the 0–100 value back to an offset: a value of 50 with dif 430 gives 215, so the
            // panel is placed at Y -215.
            var val = Convert.ToInt32((this.last_progress / 100f) * dif) * -1;
            ModifyLocation(this.useSingleSet1, val, true);
        }

        private void FrmSingleSet_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Unregistering here also covers every way of closing other than a friend deletion.
            Messenger.Default.Unregister(this);//取消注册通知
        }

        private void FrmSingleSet_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.textBox1.Focus();
        }
    }
}
