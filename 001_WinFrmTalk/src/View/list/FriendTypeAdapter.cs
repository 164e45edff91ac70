/*
 * Presents a Friendinfo tree as 30-pixel NodeFriend rows, with GetNode mapping each row index to a
 * node. The click and mouse-down handlers held in the two properties are attached to every row as
 * it is built. Null data yields zero rows.
 */
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Controls.CustomControls;
namespace WinFrmTalk.View.list
{
    public class FriendTypeAdapter : IBaseAdapter
    {
        private Friendinfo datas ;

        public MouseEventHandler Item_MouseClick { get; set; }

        public MouseEventHandler Item_MouseDown { get; set; }

        public override int GetItemCount()
        {
            if (datas != null)
            {
                return datas.Count;
            }
            else
            {
                return 0;
            }
        }

        public override Control OnCreateControl(int index)
        {
            var item = new NodeFriend();
            item.Size = new Size(276, 30);
            var ItemData = GetIndexData(index);
            item.SetData(ItemData);
            item.MouseClick += Item_MouseClick;
            item.MouseDown += Item_MouseDown;
            if (ItemData.Friends != null)
            {
                // Rows that carry a contact get that contact's UserId as their control Name; other
                // rows keep the default name.
                item.Name = ItemData.Friends.UserId;
            }
            return item;
        }

        private Friendinfo GetIndexData(int index)
        {
            // The as cast yields null for a node that is not a Friendinfo instead of throwing.
            return datas.GetNode(index) as Friendinfo;
        }

        public override int OnMeasureHeight(int index)
        {
            return 30;
        }

        public override void RemoveData(int index)
        {
        }

        public void BindFriendData(Friendinfo data)
        {
            datas = data;
        }

        /// <summary>
        /// The row of the first shown contact userId: only the children of expanded nodes are
        /// rows. Returns -1 when no row holds it.
        /// </summary>
        public int GetIndexById(string userId)
        {
            // The scan is linear over rows; the null-conditional skips nodes that failed the cast
            // or carry no contact, and matching is ordinal and case-sensitive.
            for (int i = 0; i < GetItemCount(); i++)
            {
                var friendinfo = GetIndexData(i);
                if (friendinfo?.Friends != null && friendinfo.Friends.UserId.Equals(userId))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
