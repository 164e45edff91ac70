/*
 * Converts a list of downloaded group-room records into Friend entries that represent group chats.
 * ToRoomFriends walks the list once and keeps the first usable record for each jid. It skips rooms
 * with no member record for the current account, and it skips rooms with encryptType 1 when
 * asymmetric encryption is off. For secret groups with that encryption on, the member's group chat
 * key is RSA-decrypted with the account's private key and then re-encrypted for that jid before it
 * is stored on the Friend.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WinFrmTalk.Model;
using Encryptx;

namespace WinFrmTalk
{
    class DownRoomBean
    {
        public DownRoomBean()
        {
            // Starts with a non-null empty list, so data is usable before anything is assigned.
            this.data = new List<DownRoom>();
        }

        public List<DownRoom> data
        {
            get;
            set;
        }

        /// <summary>
        /// Returns null when UIUtils.IsNull flags the data list; otherwise it returns a new list,
        /// possibly empty, in input order.
        /// </summary>
        public List<Friend> ToRoomFriends()
        {
            if (UIUtils.IsNull<DownRoom>(this.data))
            {
                return null;
            }
            // Holds the jids already converted, so a second record with the same jid is ignored
            // and the first one wins.
            HashSet<string> hash = new HashSet<string>();
            List<Friend> list = new List<Friend>();
            foreach (DownRoom current in this.data)
            {
                // Skipped records never enter the hash, so a later record with the same jid can
                // still be converted.
                if (current.member == null) {// 服务端bug，组内没有我的jid
                    LogUtils.Save("服务器bug，我已经不再这个群里了roomID:" + current.id);
                    continue;
                }
                else if (current.encryptType == 1 && !Applicate.ENABLE_ASY_ENCRYPT)
                {
                    //不支持加密旧版本
                    continue;
                }
                else if (!hash.Contains(current.jid))
                {
                    hash.Add(current.jid);
                    Friend friend = new Friend();
                    friend.UserId = current.jid;
                    friend.ShowRead = current.showRead;
                    friend.AllowUploadFile = current.allowUploadFile;
                    friend.AllowSpeakCourse = current.allowSpeakCourse;
                    friend.AllowConference = current.allowSpeakCourse;
                    friend.AllowConference = current.allowConference;
                    friend.AllowInviteFriend = current.allowInviteFriend;
                    friend.AllowOpenLive = current.allowOpenLive;
                    friend.ShowMember = current.showMember;
                    friend.isAttritionNotice = current.isAttritionNotice;
                    friend.AllowSendCard = current.allowSendCard;
                    // Any positive talkTime becomes 1 and zero or less becomes 0; for example,
                    // talkTime 0 gives 0.
                    friend.AllBannedTalk = (current.talkTime > 0L ? 1 : 0);
                    // Narrows the long createTime to int.
                    friend.CreateTime = (int)current.createTime;
                    friend.NickName = current.name;
                    friend.RoomId = current.id;
                    friend.Status = 2;
                    friend.IsGroup = 1;
                    friend.Description = current.desc;
                    friend.IsNeedVerify = current.isNeedVerify;
                    friend.IsSecretGroup = current.isSecretGroup;
                    friend.IsEncrypt = current.encryptType;
                    if (current.member != null)
                    {
                        // A shieldMsg of 1 overrides the member's offlineNoPushMsg with 2; any
                        // other value copies offlineNoPushMsg as it is.
                        if (current.member.shieldMsg == 1)
                        {
                            friend.Nodisturb = 2;
                        }
                        else
                        {
                            friend.Nodisturb = current.member.offlineNoPushMsg;
                        }
                        friend.TopTime = current.member.openTopChatTime;
                        friend.Role = current.member.role;
                        // Outside this case ChatKeyGroup is never assigned here.
                        if (current.isSecretGroup == 1
                            && Applicate.ENABLE_ASY_ENCRYPT)
                        {
                            string chatKeyGroup = current.member.chatKeyGroup;
                            if (!UIUtils.IsNull(chatKeyGroup))
                            {
                                string chatKeyGroupDec = RSA.DecryptFromBase64Pk1(chatKeyGroup, Applicate.MyAccount.rsaPrivateKey);
                                if (!UIUtils.IsNull(chatKeyGroupDec))
                                {
                                    // Stores the decrypted key only after SecureChatUtil
                                    // re-encrypts it with the room jid and the API key.
                                    string chatKey = SecureChatUtil.EncryptChatKey(current.jid, chatKeyGroupDec, AppDataConst.API_KEY);
                                    friend.ChatKeyGroup = chatKey;
                                }
                                else
                                {
                                    // An empty decryption result stores an empty string, while an
                                    // absent chatKeyGroup leaves the property untouched.
                                    friend.ChatKeyGroup = "";
                                }
                            }
                        }
                        list.Add(friend);
                    }
                }

            }
            return list;
        }
    }

}
