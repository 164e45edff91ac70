/*
 * Opens the viewer window for a room's live stream. It fetches the live card from the server and
 * refuses to open it if the card is already open or if a live stream closed less than 2 time units
 * ago. Otherwise it compares the caller's local member role with the broadcaster's. When the
 * broadcaster has no local role, it fetches and caches their membership before showing FrmLive.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using WinFrmTalk.Controls;
using WinFrmTalk.Model;

namespace WinFrmTalk.Live
{ 
    /// <summary>
    /// 直播间
    /// </summary>
    public class RoomLive
    { 
        /// <summary>
        /// roomId serves both as the liveRoomId query value and as the room whose members are
        /// looked up.
        /// </summary>
        public void GetRoom_Live(string roomId)
        {
            string url = Applicate.URLDATA.data.apiUrl + "/liveRoom/getLiveByRoomId";
            HttpUtils.Instance.Get().Url(url).AddParams("access_token", Applicate.Access_Token).AddParams("liveRoomId", roomId).Build(false).Execute((success, result) =>
            {
                // A failed request ends silently with no tip, unlike the empty-data case below.
                if (!success)
                {
                    return;
                }
                // A result with more than two entries counts as live data; anything smaller falls
                // to the "no data" tip at the end.
                if (result.Count > 2)
                {
                    // Serializing the result dictionary and deserializing it again maps its keys
                    // onto LiveCardBean fields.
                    LiveCardBean liveCard = (LiveCardBean)Newtonsoft.Json.JsonConvert.DeserializeObject<LiveCardBean>(
                        Newtonsoft.Json.JsonConvert.SerializeObject(result));
                    // When the server leaves liveRoomId empty, roomId fills it so that the later
                    // LiveRoomNotice.lives lookups still find a key.
                    if (string.IsNullOrEmpty(liveCard.liveRoomId))
                    {
                        liveCard.liveRoomId = roomId;
                    } 
                    if (liveCard.isOpen)
                    {
                        Applicate.GetWindow<FrmMain>().ShowTip(LanguageXmlUtils.GetValue("this_studio_has_been_opened", "该直播间已打开", false), true);
                        return;
                    }
                    // For example, a stream closed at ColseLiveTime 100 and reopened at 101 gives
                    // a difference of 1, so the cached card is cleared and the user is asked to
                    // wait.
                    if (TimeUtils.CurrentIntTime() - Applicate.ColseLiveTime < 2)
                    {
                        LiveCardBean closedLive = LiveRoomNotice.lives.Where(live => live.Key == liveCard.liveRoomId).Select(l => l.Value).FirstOrDefault();
                        if (closedLive != null) closedLive.ClearLiveData();
                        HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("please_wait", "请稍候", false), false);
                        return;
                    }
                    try
                    {
                        int myRole = new RoomMember { roomId = roomId, userId = Applicate.MyAccount.userId }.GetRoleByUserId();
                        int liverRole = new RoomMember { roomId = roomId, userId = liveCard.userId }.GetRoleByUserId();
                        // A role of 0 means the broadcaster has no usable local record, so their
                        // membership is fetched from the server before the window opens.
                        if (liverRole == 0)
                        {
                            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "/room/member/get").AddParams("access_token", Applicate.Access_Token).AddParams("roomId",roomId).AddParams("userId", liveCard.userId).Build(false).Execute((success1, result1) => {
								if (success1 && result1.Count > 2)
								{
									try
									{
                                        // A missing or non-numeric role throws here and falls into
                                        // the catch that clears the cached live data.
                                        liverRole = Convert.ToInt32(result1["role"]);
                                        // Caching the broadcaster's membership lets the next open
                                        // take the local branch. An empty talkTime is stored as 0.
                                        new RoomMember
                                        {
                                            userId = liveCard.userId,
                                            roomId = liveCard.liveRoomId,
                                            role = liverRole,
                                            talkTime = string.IsNullOrEmpty(UIUtils.DecodeString(result1, "talkTime")) ? 0 : Convert.ToInt64(result1["talkTime"]),
                                            nickName = result1["nickname"].ToString(),
                                        }.InsertOrUpdate();
                                        // The close-live option shows only when the caller's role
                                        // is 1 or 2 and the broadcaster's is at most 2. For
                                        // example, myRole 2 and liverRole 3 gives false.
                                        bool isShowCloseLive = ((myRole == 1 || myRole == 2) && liverRole <= 2);
                                        FrmLive frmLive = new FrmLive() { usertitle = { isShowCloseLive = isShowCloseLive } };
                                        frmLive.LiveStart(liveCard.url, liveCard, 3, false);
                                        Console.WriteLine("click");
                                        frmLive.Show();
                                    }
                                    catch
                                    {
                                        LiveCardBean live = LiveRoomNotice.lives.Where(l => l.Key == liveCard.liveRoomId).Select(l => l.Value).FirstOrDefault();
                                        if (live != null) live.ClearLiveData();
                                    }
								}
								else
								{
                                    // A failed or too-short member response clears the cached card
                                    // the same way a parsing error does.
                                    LiveCardBean live = LiveRoomNotice.lives.Where(l => l.Key == liveCard.liveRoomId).Select(l => l.Value).FirstOrDefault();
                                    if (live != null) live.ClearLiveData();
                                }
							});
                        }
						else
						{
							// Same rule as the fetched branch, applied to the locally known roles.
							bool isShowCloseLive = ((myRole == 1 || myRole == 2) && liverRole <= 2);
							FrmLive frmLive = new FrmLive();
							frmLive.usertitle.isShowCloseLive = isShowCloseLive;
							frmLive.LiveStart(liveCard.url, liveCard,3, false);
                            Console.WriteLine("click");
							frmLive.Show();
						}
						
                    }
                    catch(Exception e)
                    {
                        // Errors from the role lookups or from building the window in this branch
                        // are logged without telling the user.
                        LogHelper.log.Error("----------------打开直播间失败:", e);
                    }
                    
                }
                else
                {
                    HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("no_data", "暂无数据", false), false);
                }
            });
        }
    }
}
