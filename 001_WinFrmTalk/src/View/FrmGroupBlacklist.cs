using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TestListView;
using WinFrmTalk.Controls;
using WinFrmTalk.Model;
using WinFrmTalk.View.list;

namespace WinFrmTalk.View
{
    /// <summary>
    /// A group's blacklist (room/blacklist/list), for its owner and managers: one row a person
    /// (GroupBlackLstAdapter); the row's remove mark takes them off it (ClearToBlack,
    /// room/blacklist/delete), so they may join or be invited again.
    /// </summary>
    public class FrmGroupBlacklist : FrmBase
    {
        private readonly SuperListView listView = new SuperListView();
        private readonly GroupBlackLstAdapter adapter = new GroupBlackLstAdapter();
        private readonly Label lblEmpty = new Label();
        private Friend room;

        public FrmGroupBlacklist()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.White;
            Font = Applicate.myFont;
            ClientSize = new Size(340, 460);
            Text = LanguageXmlUtils.GetValue("group_blacklist", "群黑名单");
            listView.SetBounds(1, 41, 338, 418);
            listView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblEmpty.SetBounds(20, 120, 300, 40);
            lblEmpty.TextAlign = ContentAlignment.MiddleCenter;
            lblEmpty.ForeColor = Color.Gray;
            lblEmpty.Text = LanguageXmlUtils.GetValue("blacklist_is_empty", "黑名单为空");
            adapter.FrmGroupBlacklist = this;
            // Starts bound to an empty list until the server's reply arrives.
            adapter.Bingdata(new List<Friend>());
            Controls.Add(lblEmpty);
            Controls.Add(listView);
        }

        /// <summary>Shows room's blacklist, as the server has it.</summary>
        public void LoadData(Friend room)
        {
            this.room = room;
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "room/blacklist/list")
                .AddParams("roomId", room.RoomId)
                .Build()
                .ExecuteList<GroupBlack>((success, black) =>
                {
                    // A failed reply leaves the list as it was. A reply after closing is dropped.
                    if (success && !IsDisposed)
                    {
                        // A reply without data shows as an empty list. Only the user id and
                        // nickname of each person are kept.
                        Show((black?.data ?? new List<Backitem>()).Select(b => new Friend { UserId = b.userId, NickName = b.nickname }).ToList());
                    }
                });
        }

        /// <summary>A row's remove mark: takes its person off the blacklist.</summary>
        public void ClearToBlack(object sender, MouseEventArgs e)
        {
            // The remove mark sits inside its row (UserSelectItem). Anything else, or a click
            // before LoadData has set room, is ignored.
            if (!((sender as Control)?.Parent is UserSelectItem item) || room == null)
            {
                return;
            }
            Friend friend = item.Friend;
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "room/blacklist/delete")
                .AddParams("roomId", room.RoomId)
                .AddParams("userId", friend.UserId)
                .Build()
                .Execute((success, data) =>
                {
                    if (success && !IsDisposed)
                    {
                        // The list is rebuilt locally without that user id and not read again from
                        // the server.
                        Show(adapter.mdatas.Where(f => f.UserId != friend.UserId).ToList());
                        ShowTip(LanguageXmlUtils.GetValue("removed_from_blacklist", "已移出黑名单"), true);
                    }
                });
        }

        private void Show(List<Friend> friends)
        {
            adapter.Bingdata(friends);
            listView.SetAdapter(adapter);
            lblEmpty.Visible = friends.Count == 0;
            // Kept above the list, whose bounds cover it.
            lblEmpty.BringToFront();
        }
    }
}
