/*
 * Shows a work-daily message. The JSON content is deserialized into DailyRootData and, only when
 * the message type is WorkDaily, its title and one line per entry are placed in a HistoryLayout. A
 * click marks the message read and hands objectId and fileName to HttpLoadApp.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using WinFrmTalk.BubbleControl;
using WinFrmTalk.Model;
using WinFrmTalk.WeGame.model;

namespace WinFrmTalk.BubbleLayout
{
    public class EQDailyControl : EQBaseControl
    {
        public HistoryLayout layout;

        public EQDailyControl(Model.MessageObject messageObject)
            : base(messageObject)
        {
            
        }

        public override Control ContentControl()
        {
            DailyRootData data = JsonConvert.DeserializeObject<DailyRootData>(this.messageObject.content);
            layout = new HistoryLayout();
            layout.Cursor = Cursors.Hand;
            if (this.messageObject.type == kWCMessageType.WorkDaily)//工作日报
            {
                List<string> list = new List<string>();
                if (!UIUtils.IsNull(data.contents))
                {
                    foreach (var d in data.contents)
                    {
                        // Each line is the entry title, a colon and the entry's items joined by
                        // toListStr, so title "Done" with items "a" and "b" becomes "Done: a b ".
                        list.Add(d.title + ": " + this.toListStr(d.content));
                    }
                }

                this.layout.SetDataContent_Daily(data.title, list);
            }
            return layout;
        }
        private string toListStr(List<string> content)
        {
            // Every item is followed by a space, including the last one; a null or empty list
            // gives an empty string.
            StringBuilder sb = new StringBuilder();
            if (!UIUtils.IsNull(content))
            {
                foreach (var item in content)
                {
                    sb.Append(item);
                    sb.Append(" ");
                }
            }
            return sb.ToString();
        }

        public override System.Drawing.Color GetBackColor(bool isLeft)
        {
            return System.Drawing.Color.White;
        }

        internal override bool AvailableRedPoint()
        {
            // The unread dot needs a left-side bubble, no read-delete and isRead still 0.
            return isLeftBubble && !AvailableReadDel() && this.messageObject.isRead == 0;
        }

        internal override bool OnClickInterceptEvent()
        {
            SendReadMessage(true);
            string appId = this.messageObject.objectId;
            HttpLoadApp(appId, this.messageObject.fileName);
            return true;
        }
        private void HttpLoadApp(string appId, string page)
        {
        }
        protected override void Dispose(bool disposing)
        {
            if (layout != null)
            {
                layout.Dispose();
                layout = null;
            }
            base.Dispose(disposing);
        }
    }
}
