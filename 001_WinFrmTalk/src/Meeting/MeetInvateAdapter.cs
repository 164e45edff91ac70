/*
 * Feeds a list view from a Friendinfo tree. Rows are read by flat index through GetNode: title
 * nodes become section headers, and the rest become invite rows sharing the InvateClick callback.
 * Members can be appended into the first group, and removed or found by user id.
 */
using System.Windows.Forms;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Model;
using WinFrmTalk.Model.DrawModel;

namespace WinFrmTalk.Meeting
{
    public class MeetInvateAdapter : IBaseAdapter
    {
        private Friendinfo mData;
        public System.Action<Friend> InvateClick { get; internal set; }

        public void BindFriendData(Friendinfo data)
        {
            this.mData = data;
        }

        public Friendinfo GetData(int index)
        {
            Nodex<Friendinfo> nodex = mData.GetNode(index);
            return (nodex as Friendinfo);
        }

        public override int GetItemCount()
        {
            if (mData != null)
            {
                return mData.Count;
            }
            return 0;
        }

        public override Control OnCreateControl(int index)
        {
            Friendinfo info = this.GetData(index);
            // Title rows show only their text with the divider hidden, and measure 34 pixels
            // against 72 for member rows.
            if (info.isTitle)
            {
                var title_item = new FriendColumnItem();
                title_item.FristText = info.title;
                title_item.HideLine();
                return title_item;
            }
            else
            {

                var item = new MeetingInviateItem();
                item.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
                item.itemData =info.Friends;
                item.InvateClick = this.InvateClick;
                return item;
            }
        }

        public override int OnMeasureHeight(int index)
        {
            if (this.GetData(index).isTitle)
            {
                return 34;
            }
            return 72;
        }

        public override void RemoveData(int index)
        {
        }

        /// <summary>
        /// Scans every row, and for a non-title row with this user id removes that node from each
        /// child group of the root. Returns true once a match has been handled, provided the root
        /// has at least one child group.
        /// </summary>
        public bool RemoveMember(string userId)
        {
            bool result = false;
            Friendinfo friendinfo = null;
            for (int i = 0; i < this.GetItemCount(); i++)
            {
                friendinfo = this.mData.GetNode(i) as Friendinfo;
                if (!friendinfo.isTitle && friendinfo.Friends.UserId == userId)
                {
                    foreach (Nodex<Friendinfo> nodex in this.mData.childNode)
                    {
                        ((Friendinfo)nodex).RemoveNode(friendinfo);
                        result = true;
                    }
                    
                }
            }
           
            return result;
        }
        /// <summary>
        /// Wraps the user as a Friend with a zero message count, one level deeper than its group,
        /// and inserts it at the top of the first child group only. Returns 2 at once, or -1 when
        /// there is no data or no child group.
        /// </summary>
        public int AppendMember(MeetUsers user)
        {
            if (mData != null && mData.childNode != null)
            {
                foreach (Friendinfo type in mData.childNode)
                {
                    
                    var data = new Friend();
                    data.UserId = user.userId ;
                    data.NickName = user.userName ;
                    data.MsgNum = 0;
                    Friendinfo friendinfo = new Friendinfo();
                    friendinfo.NodeLevel = type.NodeLevel + 1;
                    friendinfo.Friends = data;
                    type.InsertNode(friendinfo, 0);
                    return 2;
                }
            }
            return -1;
        }

        /// <summary>
        /// Title rows are skipped, so the result is the member's flat row index or -1.
        /// </summary>
        public int GetIndexByUserId(string userId)
        {
            for (int i = 0; i < this.GetItemCount(); i++)
            {
                var info = this.GetData(i);
                if (info.isTitle==false && info.Friends.UserId == userId)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
