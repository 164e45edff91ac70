/*
 * Shows room members as 48-pixel UserMembersinfo rows and forwards each row's avatar click to the
 * adapter's own AvatorMouseClick event, so listeners subscribe once on the adapter instead of on
 * every row. BindDatas keeps the caller's list, so RemoveData edits it, and GetIndexByFriendId
 * returns the first matching row or -1.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using WinFrmTalk.Controls;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Model;

namespace WinFrmTalk.View.list
{
    public class MembersLstAdapter : IBaseAdapter
    {
        private List<RoomMember> mdatas;

        public event MouseEventHandler AvatorMouseClick;
        public void BindDatas(List<RoomMember> data)
        {
            mdatas = data;
        }
        public int GetIndexByFriendId(string userId)
        {
            for (int i = 0; i < GetItemCount(); i++)
            {
                var friend = mdatas[i];
                // userId is the receiver of Equals, so a null userId argument throws instead of
                // matching.
                if (userId.Equals(friend.userId))
                {
                    return i;
                }
            }
            return -1;
        }
        public override int GetItemCount()
        {
            if (mdatas != null)
            {
                return mdatas.Count;
            }
            else
            {
                return 0;
            }
        }

        public override Control OnCreateControl(int index)
        {
            var item = new UserMembersinfo();
            item.SetData(mdatas[index]);
            item.AvatorMouseClick += AvatorMouse_Click;
            return item;
        }

        public override int OnMeasureHeight(int index)
        {
            return 48;
        }

        public override void RemoveData(int index)
        {
            mdatas.RemoveAt(index);
        }

        public void AvatorMouse_Click(object sender, MouseEventArgs e)
        {
            // With no subscribers the click is dropped; sender is still the row control that
            // raised it.
            AvatorMouseClick?.Invoke(sender, e);
        }

    }
}
