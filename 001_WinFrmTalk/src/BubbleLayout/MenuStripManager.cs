/*
 * Configures a shared chat-bubble context menu for a single message by switching item visibility
 * and captions on the existing strip, keyed by each item's Name. UpdateMenuStrip works out the
 * recall and recording state, then passes control to one per-type helper based on message.type.
 * Each helper walks every item, shows the ones that type supports and hides all others. A helper's
 * bool result tells UpdateMenuStrip whether to then set the recall and recording items itself.
 * Items are changed in place and never added or removed, so the same strip can be reused from one
 * message to the next.
 */
using System.Windows.Forms;
using CCWin.SkinControl;
using WinFrmTalk.Model;

namespace WinFrmTalk.BubbleLayout
{
    internal class MenuStripManager
    {
        /// <summary>
        /// Precondition: for Voice messages control must be an EQVoiceControl and for File messages
        /// an EQFileControl, otherwise the cast in the switch throws InvalidCastException. When the
        /// helper returns false, the strip must contain items named menuItem_Recall, separator_one
        /// and menuItem_Transcribe, since they are looked up by name.
        /// </summary>
        public static bool UpdateMenuStrip(ref SkinContextMenuStrip contextMenuScript, EQBaseControl control, Model.MessageObject message, double recordTime, bool manager, bool isDevice)
        {
            // Recall is offered for the user's own messages whose isSend is 1, or for any message
            // when manager is true.
            bool isShow = (message.isMySend2 && message.isSend == 1) || manager;
            // A withdrawMsgTime of zero or less turns the time limit off. Otherwise, for example,
            // withdrawMsgTime 120, timeSend 1000 and CurrentTime 1130 give 130 > 120, so recall is
            // hidden; exactly 120 elapsed still allows it. The manager path is limited by the same
            // check.
            if (isShow && Applicate.URLDATA.data.withdrawMsgTime > 0 && (TimeUtils.CurrentTime() - (message.timeSend)) > Applicate.URLDATA.data.withdrawMsgTime)
            {
                isShow = false;
            }

            bool isReadDel = message.isReadDel == 1;
            // Recording is offered only where recall is offered, and never for read-delete
            // messages or when isDevice is set. With recordTime 0, every message with a timeSend
            // of 0 or more passes the time test. With a nonzero recordTime, only messages sent at
            // or after that time pass.
            bool isTranscribe = isShow && !isReadDel && message.timeSend >= recordTime && !isDevice;
            bool isDelete = false;
            // Each helper's default branch hides menuItem_Recall, separator_one and
            // menuItem_Transcribe. The switch therefore has to run before the block below, which
            // turns them back on; in the reverse order they would always end up hidden.
            switch (message.type)
            {
                case kWCMessageType.Text:
                    isDelete = UpdateText(ref contextMenuScript, message, isReadDel);
                    break;
                case kWCMessageType.Image:
                    isDelete = UpdateImage(ref contextMenuScript, isReadDel);
                    break;
                case kWCMessageType.Voice:
                    isDelete = UpdateVoice(ref contextMenuScript, (EQVoiceControl)control, isReadDel, message);
                    break;
                case kWCMessageType.Video:
                    isDelete = UpdateVideo(ref contextMenuScript, isReadDel, message);
                    break;
                case kWCMessageType.File:
                    isDelete = UpdateFile(ref contextMenuScript, (EQFileControl)control, message);
                    break;
                case kWCMessageType.Reply:
                    isDelete = UpdateReply(ref contextMenuScript, message, isReadDel);
                    break;
                case kWCMessageType.Location:
                    // Location, Gif, Card and History allow both forwarding and replying through
                    // UpdateNormal.
                    isDelete = UpdateNormal(ref contextMenuScript, true, true);
                    break;
                case kWCMessageType.Gif:
                case kWCMessageType.Card:
                case kWCMessageType.History:
                    isDelete = UpdateNormal(ref contextMenuScript, true, true);
                    break;
                case kWCMessageType.Type_Dice:
                case kWCMessageType.Type_Rps:
                case kWCMessageType.PokeMessage:
                    // Dice, rock-paper-scissors and poke messages allow neither forward nor reply,
                    // so only separator_four, multi-select and delete stay visible.
                    isDelete = UpdateNormal(ref contextMenuScript, false, false);
                    break;
                case kWCMessageType.MeetingGroupShare:
                case kWCMessageType.LiveShare:
                case kWCMessageType.RoomVerityConfirm:
                case kWCMessageType.InformationShare:
                case kWCMessageType.WeGameShare:
                    // Share-style and room-verification messages can be forwarded but not replied
                    // to.
                    isDelete = UpdateNormal(ref contextMenuScript, true, false);
                    break;
                case kWCMessageType.RedPacket:
                case kWCMessageType.TRANSFER:
                case kWCMessageType.RoomVote:
                    // These types keep only Delete. DeleteItem returns true, so recall and
                    // recording stay hidden as well.
                    isDelete = DeleteItem(ref contextMenuScript);
                    break;
                case kWCMessageType.MeetAdvance:
                    // Both meeting-advance types show an empty menu. HideAllItem returns true, so
                    // nothing is turned back on below.
                    isDelete = HideAllItem(ref contextMenuScript);
                    break;
                case kWCMessageType.MeetAdvanceCancel:
                    isDelete = HideAllItem(ref contextMenuScript);
                    break;
                case kWCMessageType.AudioChatCancel:
                case kWCMessageType.AudioChatEnd:
                case kWCMessageType.VideoChatCancel:
                case kWCMessageType.VideoChatEnd:
                case kWCMessageType.AudioMeetingSetSpeaker:
                case kWCMessageType.TYPE_TALK_END:
                case kWCMessageType.ScreenMeetCancel:
                case kWCMessageType.ScreenMeetEnd:
                    isDelete = UpdateMeet(ref contextMenuScript);
                    break;
                default:
                    // Any type not listed keeps only multi-select and delete. Returning true stops
                    // the recall and recording items from being shown.
                    isDelete = DeleteAndMultiItem(ref contextMenuScript);
                    break;
            }



            // This runs only for helpers that return false. DeleteAndMultiItem, DeleteItem,
            // HideAllItem and the first two branches of UpdateFile return true, so their menus
            // stay exactly as the helper left them.
            if (!isDelete)
            {
                contextMenuScript.Items["menuItem_Recall"].Visible = isShow;
                contextMenuScript.Items["separator_one"].Visible = isTranscribe;
                contextMenuScript.Items["menuItem_Transcribe"].Visible = isTranscribe;
                // The caption follows recordTime alone: 0 means no recording is active, so the
                // item offers to start one; any other value offers to stop it. LanguageXmlUtils
                // supplies the localized text, and the literal is the default.
                contextMenuScript.Items["menuItem_Transcribe"].Text = recordTime == 0 ? LanguageXmlUtils.GetValue("start_transcribe", "开始录制", false) : LanguageXmlUtils.GetValue("stop_transcribe", "停止录制", false);
            }
            return false;
        }

        /// <summary>
        /// Read-delete text hides copy, relay, collect, reply and separator_two, but keeps
        /// multi-select, delete and search. The translate item depends on
        /// AppDataConst.EnabelBaiduImage, and its caption switches to the cancel wording once
        /// message.ExistTranslate is set.
        /// </summary>
        public static bool UpdateText(ref SkinContextMenuStrip contextMenuScript, Model.MessageObject message, bool isReadDel)
        {
            // Any item not named in the switch falls to default and is hidden, which clears
            // whatever the previous message's menu had shown.
            foreach (ToolStripItem item in contextMenuScript.Items)
            {
                switch (item.Name)
                {
                    case "separator_two":
                        item.Visible = !isReadDel;
                        break;
                    case "separator_three":
                        item.Visible = true;
                        break;
                    case "menuItem_Copy":
                    case "menuItem_Relay":
                    case "menuItem_Collect":
                    case "menuItem_Reply":
                        item.Visible = !isReadDel;
                        break;
                    case "menuItem_MultiSelect":
                    case "menuItem_Delete":
                        item.Visible = true;
                        break;
                    case "menuItem_Translate":
                        item.Visible = AppDataConst.EnabelBaiduImage;
                        item.Text = message.ExistTranslate ? LanguageXmlUtils.GetValue("untranslate", "取消翻译", false) : LanguageXmlUtils.GetValue("translate", "翻译", false);
                        break;
                    case "menuItem_Search":
                        item.Visible = true;
                        break;
                    default:
                        item.Visible = false;
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Same rules as UpdateText, except translate and search drop to the default branch and are
        /// hidden.
        /// </summary>
        public static bool UpdateReply(ref SkinContextMenuStrip contextMenuScript, Model.MessageObject message, bool isReadDel)
        {
            foreach (ToolStripItem item in contextMenuScript.Items)
            {
                switch (item.Name)
                {
                    case "separator_two":
                        item.Visible = !isReadDel;
                        break;
                    case "separator_three":
                        item.Visible = true;
                        break;
                    case "menuItem_Copy":
                    case "menuItem_Relay":
                    case "menuItem_Collect":
                    case "menuItem_Reply":
                        item.Visible = !isReadDel;
                        break;
                    case "menuItem_MultiSelect":
                    case "menuItem_Delete":
                        item.Visible = true;
                        break;
                    default:
                        item.Visible = false;
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Call-end and meeting notices keep reply, multi-select and delete; separators and all
        /// other items are hidden.
        /// </summary>
        public static bool UpdateMeet(ref SkinContextMenuStrip contextMenuScript)
        {
            foreach (ToolStripItem item in contextMenuScript.Items)
            {
                switch (item.Name)
                {
                    case "menuItem_Reply":
                    case "menuItem_MultiSelect":
                    case "menuItem_Delete":
                        item.Visible = true;
                        break;
                    default:
                        item.Visible = false;
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// 更新图片右键菜单
        /// </summary>
        static bool UpdateImage(ref SkinContextMenuStrip contextMenuScript, bool isReadDel)
        {
            // For images, isReadDel hides copy, reply, relay, collect, the save and open-folder
            // items, SavePan and the separators two and four. Multi-select, delete and
            // separator_three stay visible either way.
            foreach (ToolStripItem item in contextMenuScript.Items)
            {
                switch (item.Name)
                {
                    case "separator_two":
                    case "separator_four":
                        item.Visible = !isReadDel;
                        break;
                    case "separator_three":
                        item.Visible = true;
                        break;
                    case "menuItem_Copy":
                    case "menuItem_Reply":
                    case "menuItem_Relay":
                    case "menuItem_Collect":
                    case "menuItem_SaveCustomize":
                    case "menuItem_SaveAs":
                    case "menuItem_OpenFileFolder":
                        item.Visible = !isReadDel;
                        break;
                    case "menuItem_MultiSelect":
                    case "menuItem_Delete":
                        item.Visible = true;
                        break;
                    case "menuItem_SavePan":
                        item.Visible = !isReadDel;
                        break;
                    case "menuItem_ImageOcr":
                        // OCR needs both the AppDataConst.EnabelBaiduImage flag and a message that
                        // is not read-delete.
                        item.Visible = AppDataConst.EnabelBaiduImage && !isReadDel;
                        break;
                    default:
                        item.Visible = false;
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// 更新视频右键菜单
        /// </summary>
        private static bool UpdateVideo(ref SkinContextMenuStrip contextMenuScript, bool isReadDel, Model.MessageObject message)
        {
            // Video follows the image rules, except that OpenFileFolder also needs the local file.
            // SavePan sits with multi-select and delete, so isReadDel does not hide it.
            foreach (ToolStripItem item in contextMenuScript.Items)
            {
                switch (item.Name)
                {
                    case "separator_two":
                    case "separator_four":
                        item.Visible = !isReadDel;
                        break;
                    case "separator_three":
                        item.Visible = true;
                        break;
                    case "menuItem_Copy":
                    case "menuItem_Relay":
                    case "menuItem_Collect":
                    case "menuItem_Reply":
                    case "menuItem_SaveAs":
                        item.Visible = !isReadDel;
                        break;
                    case "menuItem_OpenFileFolder":
                        // System.IO.File.Exists returns false for a null or empty fileName, so a
                        // video with no local path has no open-folder item.
                        item.Visible = !isReadDel && System.IO.File.Exists(message.fileName);
                        break;
                    case "menuItem_MultiSelect":
                    case "menuItem_Delete":
                    case "menuItem_SavePan":
                        item.Visible = true;
                        break;
                    default:
                        item.Visible = false;
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// 更新语音右键菜单
        /// </summary>
        static bool UpdateVoice(ref SkinContextMenuStrip contextMenuScript, EQVoiceControl voice, bool isReadDel, Model.MessageObject message)
        {
            // The file check runs once before the loop. Both separator_four and
            // menuItem_AudioToText depend on it, so a voice note that has not been downloaded
            // offers neither.
            bool isExistsFile = System.IO.File.Exists(message.fileName);
            foreach (ToolStripItem item in contextMenuScript.Items)
            {
                switch (item.Name)
                {
                    case "separator_four":
                        item.Visible = isExistsFile;
                        break;
                    case "separator_three":
                        item.Visible = true;
                        break;
                    case "menuItem_Reply":
                    case "menuItem_Relay":
                    case "menuItem_Collect":
                        item.Visible = !isReadDel;
                        break;
                    case "menuItem_MultiSelect":
                        item.Visible = true;
                        break;
                    case "menuItem_Delete":
                        // Delete is hidden while voice.isPlaying is true and is shown again the
                        // next time the menu is built after playback stops.
                        item.Visible = !voice.isPlaying;
                        break;
                    case "menuItem_AudioToText":
                        item.Visible = isExistsFile && AppDataConst.EnabelBaiduImage;
                        break;
                    default:
                        item.Visible = false;
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// 更新其它类型右键菜单
        /// </summary>
        static bool UpdateNormal(ref SkinContextMenuStrip contextMenuScript, bool isForward, bool isReply)
        {
            // isForward controls only menuItem_Relay and isReply controls only menuItem_Reply.
            // separator_four, multi-select and delete are always shown, and everything else is
            // hidden.
            foreach (ToolStripItem item in contextMenuScript.Items)
            {
                switch (item.Name)
                {
                    case "separator_four":
                        item.Visible = true;
                        break;
                    case "menuItem_Relay":
                        item.Visible = isForward;
                        break;
                    case "menuItem_Reply":
                        item.Visible = isReply;
                        break;
                    case "menuItem_MultiSelect":
                    case "menuItem_Delete":
                        item.Visible = true;
                        break;
                    default:
                        item.Visible = false;
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// 更新文件右键菜单
        /// </summary>
        static bool UpdateFile(ref SkinContextMenuStrip contextMenuScript, EQFileControl control, Model.MessageObject message)
        {
            // While a transfer is in progress, menuItem_CancelUpload is the only visible item. Its
            // caption comes from control.isLeftBubble: the pause-download wording when true, the
            // cancel-upload wording when false. Returning true keeps recall and recording hidden.
            if (control.isDownloading)
            {
                foreach (ToolStripItem item in contextMenuScript.Items)
                {
                    switch (item.Name)
                    {
                        case "menuItem_CancelUpload":
                            item.Visible = true;
                            item.Text = control.isLeftBubble ? "暂停下载" : "取消上传";
                            break;
                        default:
                            item.Visible = false;
                            break;
                    }
                }
                return true;
            }


            // An isSend of -1 with no content marks a file whose upload did not complete. The menu
            // then offers the re-upload caption on menuItem_CancelUpload plus delete, and returns
            // true for the same reason as above.
            if (message.isSend == -1 && UIUtils.IsNull(message.content))
            {
                foreach (ToolStripItem item in contextMenuScript.Items)
                {
                    switch (item.Name)
                    {
                        case "menuItem_CancelUpload":
                            item.Visible = true;
                            item.Text = "重新上传";
                            break;
                        case "menuItem_Delete":
                            item.Visible = true;
                            break;
                        default:
                            item.Visible = false;
                            break;
                    }
                }
                return true;
            }


            bool isReadDel = message.isReadDel == 1;
            // isCrypt is true when the message has an objectId and its messageId is not in
            // Applicate.Filepwds. In that case the copy, relay, collect, save, open-folder,
            // SavePan and separator items are hidden, while reply depends on isReadDel alone.
            bool isCrypt = !UIUtils.IsNull(message.objectId) && !Applicate.Filepwds.Contains(message.messageId);
            foreach (ToolStripItem item in contextMenuScript.Items)
            {
                switch (item.Name)
                {
                    case "separator_two":
                    case "separator_four":
                        item.Visible = !isReadDel && !isCrypt;
                        break;
                    case "separator_three":
                        item.Visible = true;
                        break;
                    case "menuItem_Reply":
                        item.Visible = !isReadDel;
                        break;
                    case "menuItem_Copy":
                    case "menuItem_Relay":
                    case "menuItem_Collect":
                    case "menuItem_SaveAs":
                    case "menuItem_OpenFileFolder":
                    case "menuItem_SavePan":
                        item.Visible = !isReadDel && !isCrypt;
                        break;
                    case "menuItem_MultiSelect":
                    case "menuItem_Delete":
                        item.Visible = true;
                        break;
                    default:
                        item.Visible = false;
                        break;
                }
            }

            // Files that reach this point return false, so UpdateMenuStrip goes on to set the
            // recall and recording items.
            return false;
        }

        /// <summary>
        /// Returns true so that the caller leaves recall and recording hidden and the menu contains
        /// only multi-select and delete.
        /// </summary>
        static bool DeleteAndMultiItem(ref SkinContextMenuStrip contextMenuScript)
        {
            foreach (ToolStripItem item in contextMenuScript.Items)
            {
                switch (item.Name)
                {
                    case "menuItem_MultiSelect":
                    case "menuItem_Delete":
                        item.Visible = true;
                        break;
                    default:
                        item.Visible = false;
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Keeps delete as the only visible item and returns true, so UpdateMenuStrip adds nothing
        /// further.
        /// </summary>
        static bool DeleteItem(ref SkinContextMenuStrip contextMenuScript)
        {
            foreach (ToolStripItem item in contextMenuScript.Items)
            {
                switch (item.Name)
                {
                    case "menuItem_Delete":
                        item.Visible = true;
                        break;
                    default:
                        item.Visible = false;
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// ToolStripItemCollection enumerates as object, so each element is cast back to
        /// ToolStripItem before its visibility is set. Returning true means the caller leaves the
        /// menu fully hidden.
        /// </summary>
        public static bool HideAllItem(ref SkinContextMenuStrip contextMenuScript)
        {
            foreach (var item in contextMenuScript.Items)
            {
                ((ToolStripItem)item).Visible = false;
            }
            return true;
        }

    }
}
