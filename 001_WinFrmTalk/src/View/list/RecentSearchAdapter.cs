/*
 * Shows search hits as list rows, one per message. BindFriendData hands in the messages.
 * GetItemCount and OnMeasureHeight size each row from its message type. OnCreateControl builds a
 * HistoryItem with the search key marked and wires every part of it to open the chat. Recentlisst
 * must be set before rows are measured or built, because both read its list view's width.
 */
using RichTextBoxLinks;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Controls;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Model;
using WinFrmTalk;
using WinFrmTalk.BubbleLayout;

namespace WinFrmTalk.View.list
{
    class RecentSearchAdapter : IBaseAdapter
    {
        private RichTextBoxEx richText = new RichTextBoxEx();
        private PictureBox pictureBoxGif = new PictureBox();
        private FilePanelLeft panel_file = new FilePanelLeft();
        private Panel pnlReplay = new Panel();
        private List<MessageObject> datas;
        public UserRecentList Recentlisst { get; set; }
        public bool isclickFileButton = false;

        public void BindFriendData(List<MessageObject> data)
        {
            this.datas = data;
        }

        public override int GetItemCount()
        {
            if (datas != null)
                return datas.Count;
            return 0;
        }

        public override Control OnCreateControl(int index)
        {
            int width = Recentlisst.xListView.Width;
            // Rows are looked up by position, so data must already be bound and index within
            // range.
            MessageObject item = datas[index];

            HistoryItem hi = new HistoryItem { Tag = item };
            // the text column as OnMeasureHeight measures it (width - 20 - 33 - 60), the searched text marked
            hi.SetItemData(item, width - 47, Recentlisst.SearchKey);
            // a click on the row, its text too (the records are text messages), opens the chat at it
            Action<Control> open = null;
            // The lambda is declared as null first so it can call itself. It walks the row's whole
            // control tree, giving each control one click handler that sends the captured message.
            open = crl =>
            {
                crl.MouseClick += (s, e) => Messenger.Default.Send(item, "show_single_message");
                foreach (Control child in crl.Controls)
                {
                    open(child);
                }
            };
            open(hi);
            return hi;
        }

        public override int OnMeasureHeight(int index)
        {
            int height = 0;
            // Text rows are measured from their real wrapped size. For a 400 pixel list the text
            // column is 287 pixels wide, and a bubble 40 high makes a row 95 high.
            if (datas[index].type == kWCMessageType.Text)
            {
                // The stored bubble size is cleared first, so the height read back comes from this
                // call's measuring.
                datas[index].BubbleWidth = 0;
                datas[index].BubbleHeight = 0;
                EQControlManager.CalculateWidthAndHeight_Text(datas[index], false, Recentlisst.xListView.Width - 20 - 33 - 60);
                height = datas[index].BubbleHeight + 55;
            }
            else if (datas[index].type == kWCMessageType.Image || datas[index].type == kWCMessageType.Video || datas[index].type == kWCMessageType.Gif)
            {
                height = 175;
            }
            else if (datas[index].type == kWCMessageType.Location)
            {
                height = 145;
            }
            else if (datas[index].type == kWCMessageType.File)
            {
                height = 100;
            }
            else if (datas[index].type == kWCMessageType.History)
            {
                height = 81;
            }
            else if (datas[index].type == kWCMessageType.Reply)
            {
                height = BubbleUtils.CalculateWidthAndHeight_Reply(datas[index], 380) + 20;
            }
            else if (datas[index].type == kWCMessageType.RedPacket
                || datas[index].type == kWCMessageType.Voice
                || datas[index].type == kWCMessageType.TRANSFER)
            {
                height = 100;
            }            
            else
            {
                // Other types use whatever bubble height the message already carries, plus 70.
                height = datas[index].BubbleHeight + 70;
            }

            return height;
        }

        public override void RemoveData(int index)
        {
            datas.RemoveAt(index);
        }
    }
}
