/*
 * Feeds chat history messages to a SuperListView: messages are appended singly or in ranges, each
 * row is a HistoryItem built from its MessageObject, and row heights are estimated per message
 * type. BindListView attaches the adapter and records a width taken from the list, and text
 * measurement wraps against that width, so binding has to come before rows are measured. A
 * highlight string passed with appended messages is handed to every row created afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.BubbleLayout;
using WinFrmTalk.Controls;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;

namespace WinFrmTalk.View.list
{
    public class HistotyChatAdapter : IBaseAdapter
    {
        public SuperListView xListview { get; set; }
        private List<MessageObject> datas;
        /// <summary>
        /// Width available to a row, 10 pixels less than the list; text bubbles wrap at 66 pixels
        /// less than this.
        /// </summary>
        public int list_width;
        private string lighlight;

        public Action<ContextMenu, MessageObject> OnBindItemMenu { get; set; }

        internal void BindListView(SuperListView xListview)
        {
            this.xListview = xListview;
            xListview.SetAdapter(this);
            UpdateListWidth();
        }

        /// <summary>
        /// Call again after the list is resized, since the value is only read when rows are
        /// measured or created.
        /// </summary>
        public void UpdateListWidth()
        {
            //窗口改变按照气泡最大适度调整
            this.list_width = xListview.Width - 10;
        }

        public override int GetItemCount()
        {
            // No messages have been appended yet, so the list has no rows.
            if (datas != null)
                return datas.Count;
            return 0;
        }

        public override Control OnCreateControl(int index)
        {
            MessageObject value = GetMessageObject(index);
            var item = new HistoryItem
            {
                OnBindItemMenu = OnBindItemMenu
            };
            item.SetItemData(value, list_width, lighlight);
            return item;
        }

        public override int OnMeasureHeight(int index)
        {
            // Each case yields the bubble height, and 40 is added for the row around it; a voice
            // message gives 64 + 40 = 104.
            MessageObject value = GetMessageObject(index);
            int hight = 0;
            //计算指定行的高度
            switch (value.type)
            {
                case kWCMessageType.Text:
                    {
                        hight = CalculateWidthAndHeight_Text(value, true);
                    }
                    break;
                case kWCMessageType.File:
                case kWCMessageType.RoomFileUpload:
                    {
                        hight = 96;
                    }
                    break;
                case kWCMessageType.Image:
                    {
                        hight = BubbleUtils.CalculateWidthAndHeight_Image(value);
                    }
                    break;
                case kWCMessageType.Gif:
                    {
                        hight = 120;
                    }
                    break;
                case kWCMessageType.Video:
                    {
                        hight = BubbleUtils.CalculateWidthAndHeight_Video(value);
                    }
                    break;
                case kWCMessageType.Voice:
                    {
                        hight = 64;
                    }
                    break;
                case kWCMessageType.Location:
                    {
                        hight = 144;
                    }
                    break;
                case kWCMessageType.History:
                    {
                        hight = BubbleUtils.CalculateWidthAndHeight_History(value);
                    }
                    break;
                case kWCMessageType.Reply:
                    {
                        hight = CalculateWidthAndHeight_Text(value, true);
                    }
                    break;
                case kWCMessageType.Type_Dice:
                case kWCMessageType.Type_Rps:
                case kWCMessageType.PokeMessage:
                    {
                        hight = 60;
                    }
                    break;
                case kWCMessageType.RedPacket:
                case kWCMessageType.TRANSFER:
                    {
                        hight = 96;
                    }
                    break;
                case kWCMessageType.Remind:
                    {
                        // Reminders are measured as plain text, without the emoji RTF check.
                        hight = CalculateWidthAndHeight_Text(value);
                    }
                    break;
                default:
                    {
                        //others
                        hight = 25;
                    }
                    break;
            }
            return hight + 40;
        }

        public override void RemoveData(int index)
        {
            datas.RemoveAt(index);
        }

        public MessageObject GetMessageObject(int index)
        {
            return datas[index];
        }

        //计算文本气泡
        int CalculateWidthAndHeight_Text(MessageObject data, bool check_rtf = false)
        {
            string text = data.content;
            // With check_rtf set, the result of BubbleUtils.CheckTextExistEmojiRtf goes into the
            // measurement; otherwise an empty string is passed.
            string emoji_rtf = check_rtf ? BubbleUtils.CheckTextExistEmojiRtf(text, Color.White) : "";
            // With list_width 490 the text wraps at 424 pixels; the measured size is then stored
            // on the message as its bubble size.
            Size text_bound = MeasureUtils.MeasureString(text, Applicate.myFont, this.list_width - 66, emoji_rtf);
            data.BubbleWidth = text_bound.Width;
            data.BubbleHeight = text_bound.Height;
            // When isReadDel is 1 and isMySend2 is false the height is a fixed 35, though the
            // measured bubble size has already been stored.
            if (data.isReadDel == 1 && !data.isMySend2)
                return 35;
            return data.BubbleHeight + 10;
        }

        internal void ClearList()
        {
            // Clears the list view only when there is data; RemoveAll below checks the data and
            // the list view separately.
            if (!datas.IsNull())
            {
                datas.Clear();
                xListview.ClearList();
            }
        }

        internal void AppendMessage(MessageObject message)
        {
            if (datas == null)
            {
                datas = new List<MessageObject>();
            }
            // The old count is the index of the new message, so the list inserts exactly one row
            // at the end.
            var start = datas.Count;
            datas.Add(message);
            xListview.InsertItem(start);
        }

        internal void AppendMessages(List<MessageObject> data, string lighlight = "")
        {
            // The highlight is replaced on every call, even when data is null and nothing is
            // added.
            this.lighlight = lighlight;
            if (data.IsNull())
            {
                return;
            }
            if (datas == null)
            {
                datas = new List<MessageObject>();
            }
            var start = datas.Count;
            datas.AddRange(data);
            xListview.InsertRange(start);
        }

        internal void ChangeRedpacketState(bool state)
        {
            // Rows whose control is null or not a HistoryItem are skipped.
            for (int i = 0; i < GetItemCount(); i++)
            {
                var view = xListview.GetItemControl(i);
                if (view != null && view is HistoryItem)
                {
                    var item = view as HistoryItem;
                    item.ChangeRedpacketState(state);
                }
            }
        }

        internal void RemoveAll()
        {
            if (datas != null)
            {
                datas.Clear();
            }
            if (xListview != null)
            {
                xListview.ClearList();
            }

        }
    }
}
