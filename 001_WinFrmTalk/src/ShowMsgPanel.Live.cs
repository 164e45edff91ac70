using WinFrmTalk.Controls;
using WinFrmTalk.Model;

namespace WinFrmTalk
{
    public partial class ShowMsgPanel
    {
        /// <summary>The open group's live banner follows the live signals.</summary>
        private void InitLive()
        {
            Messenger.Default.Register<MessageObject>(this, "room_live_state", msg => RunOnUi(() =>
            {
                if (ChooseTarget?.IsGroup == 1 && ChooseTarget.UserId == msg.ChatJid)
                {
                    ShowLiveBanner(ChooseTarget);
                }
            }));
        }

        /// <summary>A group's live banner: shown while the group has a live card (LiveRoomNotice.lives).</summary>
        private void ShowLiveBanner(Friend friend)
        {
            if (friend.IsGroup != 1)
            {
                return;
            }
            LiveCardBean live = LiveRoomNotice.ExistRoomLive(friend.RoomId);
            titleManager.ShowRoomLive(live == null ? "0" : live.status.ToString(), live?.nickName ?? "");
        }
    }
}
