using WinFrmTalk.Model;

namespace WinFrmTalk
{
    /// <summary>
    /// Company signals from the socket, both sent by the company notice account 10003: a request
    /// to join a company the user created (kept in that account's chat for FrmCompanyVerfiy,
    /// counted for the verify button's red dot) and a change of the user's companies (the company
    /// tree reloads, "join_company"). Neither shows in the recent chats.
    /// </summary>
    public static partial class ChatMessageManager
    {
        /// <summary>The account the join requests are kept under (MessageObjectDao.GetCompanyApplyMessage).</summary>
        internal const string CompanyNoticeJid = "10003";

        static partial void OnCompanyMessage(MessageObject msg, ref bool handled)
        {
            switch (msg.type)
            {
                case kWCMessageType.CompanyApplyJoin:
                    // objectId the company, content its name, fileName and fromUserName the user who asks
                    handled = true;
                    msg.FromId = CompanyNoticeJid;
                    msg.fromUserId = msg.fileName;
                    if (msg.InsertData() > 0)
                    {
                        string key = "company_notify" + Applicate.MyAccount.userId;
                        int count = LocalDataUtils.GetIntData(key) + 1;
                        LocalDataUtils.SetIntData(key, count);
                        Announce(count, "company_verify_notify");
                    }
                    break;
                case kWCMessageType.CompanyChange:
                    handled = true;
                    Announce(msg.objectId, "join_company");
                    break;
            }
        }
    }
}
