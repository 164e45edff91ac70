using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Live;
using WinFrmTalk.Model;

namespace WinFrmTalk.Controls
{
    /// <summary>
    /// The group's live banner ("xxx 正在直播，点击观看") in the chat's title strip. A group whose live
    /// is on has a card in lives (by room id), kept by the live signals (ChatMessageManager.Live.cs),
    /// which the banner, the toolbar's live button and RoomLive read. A click opens the room like the
    /// toolbar does.
    /// </summary>
    public class LiveRoomNotice : UserControl
    {
        /// <summary>The live cards of the groups whose live is on, by room id (= liveRoomId).</summary>
        public static Dictionary<string, LiveCardBean> lives = new Dictionary<string, LiveCardBean>();

        private readonly Label lblTip;

        /// <summary>The group whose banner this is.</summary>
        public Friend RoomData { get; set; }

        public LiveRoomNotice()
        {
            lblTip = new Label
            {
                Dock = DockStyle.Fill,
                Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel),
                ForeColor = Color.FromArgb(49, 201, 49),
                Padding = new Padding(15, 0, 0, 0),
                TextAlign = ContentAlignment.MiddleLeft,
                Cursor = Cursors.Hand
            };
            lblTip.MouseClick += LblTip_MouseClick;
            Controls.Add(lblTip);
            BackColor = Color.White;
            Size = new Size(611, 33);
        }

        /// <summary>The room's live card, or null when no live is known for it.</summary>
        public static LiveCardBean ExistRoomLive(string roomId)
        {
            if (UIUtils.IsNull(roomId))
            {
                return null;
            }
            lives.TryGetValue(roomId, out LiveCardBean card);
            return card;
        }

        /// <summary>Shows that liveUserName is live in RoomData and keeps (or updates) the room's card.</summary>
        public void UpdateRoomLiveNotice(string liveUserName, string liveStatus)
        {
            lblTip.Text = liveUserName + " 正在直播，点击观看";
            if (RoomData == null || UIUtils.IsNull(RoomData.RoomId))
            {
                return;
            }
            LiveCardBean card = ExistRoomLive(RoomData.RoomId);
            if (card == null)
            {
                card = new LiveCardBean { liveRoomId = RoomData.RoomId, roomId = RoomData.RoomId, name = RoomData.NickName };
                lives[RoomData.RoomId] = card;
            }
            card.nickName = liveUserName;
            int.TryParse(liveStatus, out int status);
            card.status = status;
        }

        private void LblTip_MouseClick(object sender, MouseEventArgs e)
        {
            LiveCardBean card = RoomData == null ? null : ExistRoomLive(RoomData.RoomId);
            if (e.Button != MouseButtons.Left || card == null || card.isOpen)
            {
                return;
            }
            // set before the request so a second click does not open the room twice
            card.isOpen = true;
            try
            {
                new RoomLive().GetRoom_Live(RoomData.RoomId);
            }
            catch (Exception)
            {
                card.isOpen = false;
            }
        }
    }
}
