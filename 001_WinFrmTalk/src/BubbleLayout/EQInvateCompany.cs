/*
 * Renders a company invitation card and lets the receiver accept it with a click. The message's
 * isDownload field records the outcome: 1 once joined and -1 once the server refuses. Only 1 stops
 * further clicks. The join request sends objectId as the company id and fileName as the department
 * id.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.BubbleControl;
using WinFrmTalk.Model;

namespace WinFrmTalk.BubbleLayout
{
  public class EQInvateCompany : EQBaseControl
  {
    public CardInfoLayout invatePanel;

    public EQInvateCompany(MessageObject messageObject)
      : base(messageObject)
    {
    }

    public override Control ContentControl()
    {
      this.invatePanel = new CardInfoLayout();
      this.invatePanel.Cursor = Cursors.Hand;
      this.invatePanel.SetCompanyData(this.messageObject);
      return this.invatePanel;
    }

    public override Color GetBackColor(bool isLeft)
    {
      return Color.White;
    }

    internal override bool AvailableRedPoint()
    {
      // Red dot for an unread, non read-and-delete invitation in a left bubble.
      return this.isLeftBubble && !this.AvailableReadDel() && this.messageObject.isRead == 0;
    }

    internal override bool OnClickInterceptEvent()
    {

      if (this.messageObject.isDownload == 1 )
            {
               
                return true;

            }
      // The invitation is marked read before the join request is sent.
      this.SendReadMessage(true);
      this.HttpJoinCompany(this.messageObject);
      return true;

    }

    protected override void Dispose(bool disposing)
    {
      if (this.invatePanel != null)
      {
        this.invatePanel.Dispose();
        this.invatePanel = (CardInfoLayout) null;
      }
      base.Dispose(disposing);
    }

    public void HttpJoinCompany(MessageObject message)
    {
      // On success the card shows a joined label, the state is saved as 1, and "join_company" is
      // broadcast with the company id. Otherwise the card shows an expired label and the state is
      // saved as -1. Both outcomes show a tip first.
      HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "org/company/user/confirm/join").AddParams("companyId", message.objectId).AddParams("departmentId", message.fileName).Build(false).Execute((Action<bool, Dictionary<string, object>>) ((suss, data) =>
      {
        if (suss)
        {
          HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("joined_successfully", "加入成功", false), false);
                    message.isDownload = 1;
                    message.UpdateDownloadState(message.messageId, 1);
                    this.invatePanel.DisableClick(LanguageXmlUtils.GetValue("joined", "已加入", false));
          Messenger.Default.Send<string>(message.objectId, "join_company");
        }
        else
        {
          HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("invitation_has_expired", "邀请已失效", false), false);
                    message.isDownload = -1;
                    message.UpdateDownloadState(message.messageId, -1);
                    this.invatePanel.DisableClick(LanguageXmlUtils.GetValue("expired", "已失效", false));
        }
      }));
    }

    private void HttpRequestCompanyData()
    {
      HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "org/company/get").AddParams("companyId", this.messageObject.objectId).Build(false).Execute((Action<bool, Dictionary<string, object>>) ((suss, data) => {}));
    }
  }
}
