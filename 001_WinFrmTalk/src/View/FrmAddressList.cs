using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BaseControls;
using WinFrmTalk.Controls.CustomControls.ItemControl;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;

namespace WinFrmTalk.View
{
    /// <summary>
    /// 通讯录管理 (friend management): every friend as an AddressListItem row (tick, remark
    /// edited in place, who may see whom), a search by name over the rows, a tick for all, and a
    /// mass message (FrmMassMsg) to the ticked friends.
    /// </summary>
    public class FrmAddressList : FrmBase
    {
        private const int RowHeight = 50;
        private readonly Panel pnlWrap, pnlRows;
        private readonly TextBox txtSearch;
        private readonly CheckBox chkAll;
        private readonly Label lblCount;
        private readonly List<AddressListItem> rows = new List<AddressListItem>();
        private readonly Dictionary<string, Friend> ticked = new Dictionary<string, Friend>();

        public FrmAddressList()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            Font = Applicate.myFont;
            ClientSize = new Size(640, 560);
            Text = LanguageXmlUtils.GetValue("Friend_management", "通讯录管理");
            txtSearch = new TextBox { Bounds = new Rectangle(20, 50, 240, 26), BorderStyle = BorderStyle.FixedSingle };
            txtSearch.TextChanged += (s, e) => LayoutRows();
            chkAll = new CheckBox { Bounds = new Rectangle(20, 86, 120, 24), Text = LanguageXmlUtils.GetValue("select_all", "全选") };
            chkAll.Click += (s, e) => TickAll(chkAll.Checked);
            lblCount = new Label { Bounds = new Rectangle(150, 86, 200, 24), TextAlign = ContentAlignment.MiddleLeft, ForeColor = Color.Gray };
            // A row takes the width of its parent's parent: the rows sit in a panel inside one as
            // wide as the scrolled area left of the scroll bar.
            var pnlScroll = new Panel { Bounds = new Rectangle(1, 116, 638, 390), AutoScroll = true, BackColor = Color.White };
            pnlWrap = new Panel { Width = pnlScroll.ClientSize.Width - SystemInformation.VerticalScrollBarWidth };
            pnlRows = new Panel { Dock = DockStyle.Fill };
            pnlWrap.Controls.Add(pnlRows);
            pnlScroll.Controls.Add(pnlWrap);
            var btnMass = new ButtonEx
            {
                Bounds = new Rectangle(516, 518, 104, 30), Raduis = 3, Cursor = Cursors.Hand, Text = LanguageXmlUtils.GetValue("mass_msg", "群发消息"),
                FillColor = Color.FromArgb(49, 201, 49), FrameColor = Color.FromArgb(49, 201, 49), EnterColor = Color.FromArgb(26, 173, 25), ForeColor = Color.White
            };
            btnMass.Click += (s, e) => SendMass();
            Controls.AddRange(new Control[] { txtSearch, chkAll, lblCount, pnlScroll, btnMass });
            // a remark changed elsewhere (the profile card) shows in its row
            Messenger.Default.Register<Friend>(this, "update_friend_remarks", f =>
            {
                if (IsHandleCreated && !IsDisposed)
                {
                    BeginInvoke(new MethodInvoker(() =>
                    {
                        AddressListItem row = rows.FirstOrDefault(r => r.ItemData.UserId == f.UserId);
                        if (row != null && row.ItemData != f)
                        {
                            row.ItemData = f;
                        }
                    }));
                }
            });
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            foreach (Friend friend in FriendDao.Instance.GetFriends().Where(f => f.UserType <= 1 && !f.IsDevice()).OrderBy(f => f.GetFristASCIICode()).ThenBy(f => f.GetRemarkName()))
            {
                var row = new AddressListItem { Width = pnlWrap.Width };
                row.ItemData = friend;
                row.OnCheckedChange += (check, item) => Tick(item, check);
                rows.Add(row);
            }
            pnlRows.Controls.AddRange(rows.ToArray());
            LayoutRows();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Messenger.Default.Unregister(this);
            base.OnFormClosed(e);
        }

        /// <summary>The rows whose nickname or remark holds the search text, one under the other.</summary>
        private void LayoutRows()
        {
            string key = txtSearch.Text.Trim();
            int top = 0;
            foreach (AddressListItem row in rows)
            {
                Friend f = row.ItemData;
                row.Visible = key.Length == 0 || (f.NickName ?? "").Contains(key) || (f.RemarkName ?? "").Contains(key);
                if (row.Visible)
                {
                    row.Location = new Point(0, top);
                    top += RowHeight;
                }
            }
            pnlWrap.Height = top;
            lblCount.Text = string.Format(LanguageXmlUtils.GetValue("selected_count", "已选择 {0} 人"), ticked.Count);
        }

        private void Tick(Friend friend, bool check)
        {
            if (check)
            {
                ticked[friend.UserId] = friend;
            }
            else
            {
                ticked.Remove(friend.UserId);
            }
            chkAll.Checked = ticked.Count == rows.Count && rows.Count > 0;
            LayoutRows();
        }

        private void TickAll(bool check)
        {
            foreach (AddressListItem row in rows.Where(r => r.Visible))
            {
                row.CheckedAllChange(check);
                Tick(row.ItemData, check);
            }
        }

        private void SendMass()
        {
            if (ticked.Count == 0)
            {
                ShowTip(LanguageXmlUtils.GetValue("please_select_friend", "请选择好友"), true);
                return;
            }
            var mass = Applicate.GetWindow<FrmMassMsg>() ?? new FrmMassMsg();
            mass.SetFriendList(ticked.Values.ToList());
            mass.Show();
            mass.Activate();
        }
    }
}
