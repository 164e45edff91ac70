/*
 * Provides the rows of a live meeting chat list. Each MessageObject becomes a panel holding a
 * read-only rich text box, with the sender prefix shown in blue. OnMeasureHeight measures the
 * prefixed text and stores its size on the message. OnCreateControl then sizes the text box from
 * that stored BubbleHeight, so a row must be measured before it is created. Messages are added
 * with AppendData or InsertData and looked up by id with a linear scan.
 */
using RichTextBoxLinks;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;

namespace WinFrmTalk.Meeting
{
    public class MeetChatAdapter : IBaseAdapter
    {
        private int view_width;
        public List<MessageObject> msgLst = new List<MessageObject>();
        public MeetChatAdapter(int view_width)
        {
            this.view_width = view_width;
        }
        public override int GetItemCount()
        {
            return msgLst.Count;
        }
        public override Control OnCreateControl(int index)
        {
            //会议直播的聊天组件中没有气泡
            //气泡底座:
            Panel panel = new Panel();        //创建panel面板
            RichTextBoxEx richTextEx = new RichTextBoxEx();
            richTextEx.Font = BubbleLayout.BubbleUtils.TextFont;
            BubbleLayout.BubbleUtils.WrapAtWidthWhenShown(richTextEx);
            //气泡数据
            richTextEx.Location = new Point(10, 3);     //panel相对区域的位置
            // The 20 pixels taken from the width are the 10-pixel left offset plus a matching
            // right margin. The height is the value OnMeasureHeight stored earlier.
            richTextEx.Size = new Size(view_width - 20, msgLst[index].BubbleHeight); //面板的大小
            richTextEx.BackColor = System.Drawing.Color.White;       //背景颜色
            string from = GetFromUserName(msgLst[index]);       //获取发送者昵称
            richTextEx.Text = from + msgLst[index].content;         //获取聊天信息（包括昵称：）
            richTextEx.BorderStyle = BorderStyle.None;
            richTextEx.ScrollBars = RichTextBoxScrollBars.None;
            richTextEx.ReadOnly = true;
            richTextEx.SetReadMode();
            // Selects only the prefix so that only it is coloured. For example, sender "ab" gives
            // the 4 characters "ab: ".
            richTextEx.Select(0, from.Length);
            richTextEx.SelectionColor = System.Drawing.Color.FromArgb(0, 170, 255);
            richTextEx.Multiline = true;
            panel.Size = new Size(view_width, richTextEx.Height + 5);
            panel.Controls.Add(richTextEx);
            return panel;
        }
        internal int AppendData(MessageObject msg)
        {
            msgLst.Add(msg);
            // The item is appended, so its index is always the last position.
            return msgLst.Count - 1;
        }
        public void InsertData(int index, MessageObject data)
        {
            msgLst.Insert(index, data);
        }
        public override int OnMeasureHeight(int index)
        {


            //获取内容大小，就是高度
            MessageObject msgObj = msgLst[index];
            string from = GetFromUserName(msgObj);
            // Measures at the same width as the text box in OnCreateControl, so the stored height
            // fits that box. The returned row height adds 5 pixels, which matches the panel
            // padding.
            Size size = MeasureUtils.MeasureString(from + msgObj.content, Applicate.myFont, view_width - 20, null, false);
            msgObj.BubbleWidth = size.Width;
            msgObj.BubbleHeight = size.Height;
            //文字内容高度外加5
            return msgObj.BubbleHeight + 5;
        }
        public override void RemoveData(int index)
        {
            msgLst.RemoveAt(index);
        }
        public int GetIndexById(string Messigeid)
        {
            for (int i = 0; i < GetItemCount(); i++)
            {
                // Returns the first matching position, or -1 once every item has been checked
                // without a match.
                if (GetDatas(i).messageId.Equals(Messigeid))
                {
                    return i;
                }
            }
            return -1;
        }
        private MessageObject GetDatas(int i)
        {
            return msgLst[i];
        }
        private string GetFromUserName(MessageObject data)
        {

            // Room enter and exit notices are labelled as system messages instead of showing a
            // user's name.
            if (data.type == kWCMessageType.TYPE_SEND_ENTER_LIVE_ROOM || data.type == kWCMessageType.TYPE_LIVE_EXIT_ROOM)
            {
                return "系统: ";
            }
            else
            {
                return data.fromUserName + ": ";
            }
        }

    }
}
