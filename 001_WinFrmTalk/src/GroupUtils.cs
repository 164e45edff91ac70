/*
 * Creates chat groups. A group is first created over the chat socket to obtain its jid, then
 * registered through the room/add HTTP call with fixed location fields. On success the current
 * account is stored locally as a member with role 1, and invitees are added through
 * room/member/update. That reply's msg text is saved into the room as a Remind message and
 * broadcast a second later when Applicate.IsChatFriend reports the room. The secret variant
 * creates a random chat key, encrypts it with each member's RSA public key, and sends the results
 * as JSON keyed by user id.
 */
using Encryptx;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk
{
    public class GroupUtils
    {
        /**
         * 群聊有创建群聊
         */
        public static void HttpCreateRoom(string name, string desc, string inviteIds, string jid = null)
        {
            //创建群并返回jid
            jid = ChatMessageManager.mSocketCore.CreateGroup(name, desc, jid);
            // The location parameters are fixed values sent with every room created here.
            HttpUtils.Instance.Get()
                .Url(Applicate.URLDATA.data.apiUrl + "room/add")
                .AddParams("jid", jid)
                .AddParams("desc", desc)
                .AddParams("name", name)
                .AddParams("showRead", "0")
                .AddParams("cityId", "440300")
                .AddParams("countryId", "1")
                .AddParams("provinceId", "440000")
                .AddParams("areaId", "440307")
                .AddParams("longitude", "114.066307")
                .AddParams("latitude", "22.609084")
                .Build(false)
                .Execute((sccess, data) =>
                {
                    if (sccess)
                    {
                        // The server's jid and id for the room drive the local member record and
                        // the invite.
                        string roomJId = UIUtils.DecodeString(data, "jid");
                        string roomId = UIUtils.DecodeString(data, "id");

                        SaveMyselfRoom(roomId); //自己保存到群里
                        if (!UIUtils.IsNull(inviteIds))
                        {
                            InviteToGroup(roomJId, roomId, inviteIds, "", false, "");
                        }
                    }
                });
        }

        /// <summary>
        /// Writes the current account into the local member table for roomId with role 1.
        /// </summary>
        private static void SaveMyselfRoom(string roomId)
        {
            var member = new RoomMember();
            member.roomId = roomId;
            member.userId = Applicate.MyAccount.userId;
            member.nickName = Applicate.MyAccount.nickname;
            member.role = 1;
            RoomMemberDao.Instance.InsertOrUpdate(member);
        }

        /// <summary>
        /// Adds users to roomId, and groups too when groupIds is non-empty. keys is sent only for a
        /// secret group. A failed request shows the server's error as a tip. A successful one posts
        /// the reminder and then a "created" tip.
        /// </summary>
        private static void InviteToGroup(string roomJId, string roomId, string inviteIds, string groupIds = "", bool secreted = false, string memkeys = "")
        {
            Dictionary<string, string> paramz = new Dictionary<string, string>();
            paramz.Add("roomId", roomId);
            paramz.Add("text", inviteIds);
            paramz.Add("operationType", "2");
            paramz.Add("version", "1");
            paramz.Add("isSecretGroup", secreted ? "1" : "0");
            if (secreted)
                paramz.Add("keys", memkeys);
            if (!UIUtils.IsNull(groupIds))
                paramz.Add("roomIds", groupIds);
            HttpUtils.Instance.Get()
                .Url(Applicate.URLDATA.data.apiUrl + "room/member/update")
                .AddParams(paramz)
                .AddErrorListener((code, err) =>
                {
                    HttpUtils.Instance.ShowTip(err, true);
                })
                .Build(false)
                .Execute((state, data) =>
                {
                    if (!state) return;
                    InviateRoomTip(roomJId, data);
                    HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("created_successfully", "创建成功", false), true);
                });
        }

        /**
         * 异步提示邀请消息
         */
        public static void InviateRoomTip(string roomJId, Dictionary<string, object> data)
        {
            // An empty or missing msg in the reply adds no message.
            string msg = UIUtils.DecodeString(data, "msg");
            if (!UIUtils.IsNull(msg))
            {
                var objmsg = ChatMessageManager.GetMessageObject(null);
                objmsg.toUserId = roomJId;
                objmsg.ToId = roomJId;
                objmsg.type = kWCMessageType.Remind;
                objmsg.content = msg;
                // Stored before the delayed broadcast, so the message exists whether or not the
                // room is open.
                objmsg.InsertData();
                if (Applicate.IsChatFriend(roomJId))
                {
                    //这消息的时间还有更新session 不能取到
                    Task.Factory.StartNew(() =>
                    {
                        Thread.Sleep(1000);
                        Messenger.Default.Send<MessageObject>(objmsg, "update_normal_message");
                    });
                }
            }
        }


        /**
         * 创建加密群
         */
        public static void HttpCreateEncryptRoom(string name, string desc, Dictionary<string, Friend> joinFriend, bool secreted = false)
        {
            //chatKey在加入群聊邀请好友是使用自己的公钥加密的
            //成员的chatKey是使用各自公钥加密的
            string chatKey = string.Empty;
            //有创建群聊
            string jid = ChatMessageManager.mSocketCore.CreateGroup(name, desc, null);
            Dictionary<string, string> paramz = new Dictionary<string, string>();
            paramz.Add("jid", jid);
            paramz.Add("desc", desc);
            paramz.Add("name", name);
            paramz.Add("isLook", "0");
            paramz.Add("showRead", "0");
            paramz.Add("cityId", "440300");
            paramz.Add("countryId", "1");
            paramz.Add("provinceId", "440000");
            paramz.Add("areaId", "440307");
            paramz.Add("longitude", "114.066307");
            paramz.Add("latitude", "22.609084");
            paramz.Add("isSecretGroup", secreted ? "1" : "0");
            if (secreted)
            {
                //生成聊天密钥
                chatKey = Guid.NewGuid().ToString("N");

                //使用公钥加密chatKey
                string globalPublicKey = Applicate.MyAccount.rsaPublicKey;
                string chatKeyCryto = RSA.EncryptBase64Pk1(chatKey, globalPublicKey);
                var memkeys = new JObject();
                memkeys.Add(Applicate.MyAccount.userId, chatKeyCryto);
                string memkeyss = memkeys.ToString();
                // At creation only the creator's encrypted key is sent. The other members' keys go
                // with the invite once the room exists.
                paramz.Add("keys", memkeyss);
            }
            HttpUtils.Instance.Get()
                .Url(Applicate.URLDATA.data.apiUrl + "room/add")
                .AddParams(paramz)
                .Build(false)
                .Execute((sccess, data) =>
                {
                    if (sccess)
                    {
                        string roomJId = UIUtils.DecodeString(data, "jid");
                        string roomId = UIUtils.DecodeString(data, "id");

                        SaveMyselfRoom(roomId); //自己保存到群里
                        // With no friends to add, the room is created with only its creator.
                        if (null != joinFriend && joinFriend.Count > 0)
                        {
                            //需要通知服务器其他成员的chatKey，需要outPutMap作为请求参数
                            //自己的公钥加密
                            JArray jarr = new JArray();
                            JArray jarrGroup = new JArray();
                            JObject memkeys = new JObject();
                            foreach (string key in joinFriend.Keys)
                            {
                                var friend = joinFriend[key];

                                if (friend.IsGroup == 1)
                                    jarrGroup.Add(friend.RoomId);
                                else
                                    jarr.Add(friend.UserId);
                                // a group has no key of its own (its members join through roomIds), and only a secret group has a chatKey
                                if (!secreted || friend.IsGroup == 1)
                                    continue;
                                //公钥加密的chatKey
                                string encryCk = RSA.EncryptBase64Pk1(chatKey, friend.RsaPublicKey);
                                memkeys.Add(friend.UserId, encryCk);
                            }
                            string strArr = jarr.ToString();
                            // An empty string makes InviteToGroup leave out roomIds.
                            string strGroupArr = jarrGroup.Count == 0 ? "" : jarrGroup.ToString();
                            if (secreted)
                            {
                                string memkey = memkeys.ToString();
                                InviteToGroup(roomJId, roomId, strArr, strGroupArr, secreted, memkey);
                            }
                            else
                            {
                                // A non-secret room is invited with the default arguments, so no
                                // keys are sent.
                                InviteToGroup(roomJId, roomId, strArr, strGroupArr);
                            }
                        }

                    }
                    // a failure has no data; HttpUtils shows the server's message as a tip
                });
        }
    }
}
