/*
 * Lists the red packets in a room that are still unclaimed and lets the user claim them all at
 * once. The Load handler requests redPacket/getRoomUnclaimed for the room set by SetFriend. It
 * converts each returned packet to a MessageObject and appends it to a HistotyChatAdapter bound to
 * the list view. The claim-all label calls redPacket/openRoomManyRedPacket and, on success, tells
 * the adapter to change the packets' state.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WinFrmTalk.Model;
using WinFrmTalk.View.list;


// 红包列表界面
namespace WinFrmTalk.View
{
    public partial class FrmRedpacketList : FrmBase
    {
        private HistotyChatAdapter mAdapter;
        private Friend mFriend;

        /// <summary>
        /// Returns an empty string until SetFriend has supplied a friend.
        /// </summary>
        public String UserId
        {
            get
            {
                if (mFriend != null)
                {
                    return mFriend.UserId;
                }
                return "";
            }
        }

        private void LoadLanguageText()
		{
			if(!Applicate.ENABLE_MULTI_LANGUAGE)
			{
				return;
			}
		}

		public FrmRedpacketList()
        {
            InitializeComponent();
            this.Load += FrmRedpacketList_Load;

             this.mAdapter = new HistotyChatAdapter();
		}

        /// <summary>
        /// Must be called before the form loads, because both requests read mFriend.UserId without
        /// a null check.
        /// </summary>
        public void SetFriend(Friend mfriend)
        {
            this.mFriend = mfriend;
        }

        private void FrmRedpacketList_Load(object sender, EventArgs e)
        {
            //获取收到红包的列表

            requestListData();
            // The adapter is bound right after the request is issued; the response appends its
            // messages through this same adapter.
            mAdapter.BindListView(xListView1);
        }


        private void requestListData()
        {

            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "redPacket/getRoomUnclaimed")
              .AddParams("access_token", Applicate.Access_Token)
              .AddParams("roomJid", mFriend.UserId)
                .Build().Execute((sccess, datas) =>
                {
                    if (sccess && !UIUtils.IsNull(datas))
                    {
                        int count = UIUtils.DecodeInt(datas, "count");
                        int total = UIUtils.DecodeInt(datas, "total");
                        List<Redpackges> redpackges = JsonConvert.DeserializeObject<List<Redpackges>>(UIUtils.DecodeString(datas, "data"));
                        // When UIUtils.IsNull rejects the decoded list, nothing is appended and
                        // the list stays empty.
                        if (!UIUtils.IsNull(redpackges))
                        {
                            List<MessageObject> list = new List<MessageObject>();
                            foreach (Redpackges temp in redpackges)
                            {
                                
                                MessageObject messageObject = temp.ToMessage();
                                list.Add(messageObject);
                            }
                            mAdapter.AppendMessages(list, "");
                            }
                            }
                });
        }

        private void lblNotread_Click(object sender, EventArgs e)
        {
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "redPacket/openRoomManyRedPacket")
              .AddParams("access_token", Applicate.Access_Token)
              .AddParams("roomJid", mFriend.UserId)
                .Build().Execute((sccess, datas) =>
                {
                    // A failed claim-all request leaves the list unchanged.
                    if (sccess)
                    {
                       
                        mAdapter.ChangeRedpacketState(true);
                    }
                });
        }
    }
}
