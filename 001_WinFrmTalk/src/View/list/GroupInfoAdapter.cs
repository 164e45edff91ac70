/*
 * Builds 119-pixel RoominfoItem cards for the members of a group room. BindFriendData stores the
 * member list, the viewer's role and the UseGroupInfo whose Pics_Click handles avatar clicks. Each
 * card gets that viewer role, the member's own role in Tag and through ChangeRole, a display name
 * from NicknameDictionary and an avatar loaded by AvatarLoader into pic_head.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Dictionarys;
using WinFrmTalk.Model;

namespace WinFrmTalk.View.list
{
    class GroupInfoAdapter : IBaseAdapter
    {
        private List<RoomMember> memberlsts;

        private int CurrentRole;

        public UseGroupInfo useGroupInfo;

        public override int GetItemCount()
        {
            // When UIUtils.IsNull reports the list as null or empty the adapter shows no rows.
            if (UIUtils.IsNull(memberlsts))
            {
                return 0;
            }

            return memberlsts.Count;
        }

        public void BindFriendData(List<RoomMember> data, int CurrentRole, UseGroupInfo useGroupInfo)
        {
            memberlsts = data;
            this.CurrentRole = CurrentRole;
            this.useGroupInfo = useGroupInfo;
        }

        public override Control OnCreateControl(int index)
        {

            var items = new RoominfoItem();
            items.CurrentRole = CurrentRole;
            items.Tag = memberlsts[index].role;
            // NickName must be set here because the next call passes it to DisplayAvatar.
            items.NickName = NicknameDictionary.Instance.GetUserName(memberlsts[index].userId, "", memberlsts[index].nickName);
            items.Createtime = memberlsts[index].createTime;
            items.Userid = memberlsts[index].userId;
            AvatarLoader.Instance.DisplayAvatar(memberlsts[index].userId, items.NickName, items.pic_head);
            items.ChangeRole(memberlsts[index].role);
            items.Margin = new System.Windows.Forms.Padding(12, 0, 0, 12);
            items.pic_head.Click += useGroupInfo.Pics_Click;
            return items;
        }

        public override int OnMeasureHeight(int index)
        {
            return 119;
        }

        public override void RemoveData(int index)
        {
        }

    }
}
