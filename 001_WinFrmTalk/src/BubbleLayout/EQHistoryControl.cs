/*
 * Renders a forwarded chat-history message whose content is a JSON array of serialized messages.
 * ContentControl hands the parsed array to a HistoryLayout preview. A click either brings forward
 * the record window already showing this message or builds a new one from the same JSON.
 * ContentControl must run before the first click, because the new window's title is read from the
 * layout.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.BubbleControl;
using WinFrmTalk.Model;
using WinFrmTalk.View;

namespace WinFrmTalk.BubbleLayout
{
  public class EQHistoryControl : EQBaseControl
  {
    public HistoryLayout layout;

    public EQHistoryControl(MessageObject messageObject)
      : base(messageObject)
    {
    }

    public override Control ContentControl()
    {
      List<object> objectList = JsonConvert.DeserializeObject<List<object>>(this.messageObject.content);
      this.layout = new HistoryLayout();
      this.layout.Cursor = Cursors.Hand;
      this.layout.SetDataContent(objectList, this.messageObject.objectId);
      return this.layout;
    }

    public override Color GetBackColor(bool isLeft)
    {
      return Color.White;
    }

    internal override bool AvailableRedPoint()
    {
      // The red dot appears only for a left bubble that is unread and not a read-and-delete
      // message.
      return this.isLeftBubble && !this.AvailableReadDel() && this.messageObject.isRead == 0;
    }

    internal override bool OnClickInterceptEvent()
    {
      this.SendReadMessage(true);
      FrmHistoryRecord window = Applicate.GetWindow<FrmHistoryRecord>();
      if (window != null && window.MsgId == this.messageObject.messageId)
      {
        Applicate.FormShow(window);
      }
      else
      {
        window = new FrmHistoryRecord();
        window.TitleText = this.layout.TitleText;
        // Each array element is turned back into text with ToString and parsed again as a full
        // MessageObject for the record window.
        List<object> objectList = JsonConvert.DeserializeObject<List<object>>(this.messageObject.content);
        List<MessageObject> messages = new List<MessageObject>();
        foreach (object obj in objectList)
        {
          MessageObject messageObject = JsonConvert.DeserializeObject<MessageObject>(obj.ToString());
          messages.Add(messageObject);
        }
        window.SetMessageList(messages, this.messageObject.messageId);
        window.Show();
      }
      return true;
    }

    protected override void Dispose(bool disposing)
    {
      if (this.layout != null)
      {
        this.layout.Dispose();
        this.layout = (HistoryLayout) null;
      }
      base.Dispose(disposing);
    }
  }
}
