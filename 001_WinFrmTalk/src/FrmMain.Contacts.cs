using System.Linq;

namespace WinFrmTalk
{
    /// <summary>
    /// Contacts in the main window: the 通讯录 entry (ContactsLayout), and the recent list's search
    /// box, "+" menu and filter (RecentListLayout.Contacts.cs).
    /// </summary>
    public partial class FrmMain
    {
        private ContactsLayout contacts;

        partial void InitContacts()
        {
            contacts = new ContactsLayout();
            AddNavItem(LanguageXmlUtils.GetValue("address_book", "通讯录"), contacts);
            recentList.MainForm = this;
            recentList.InitSearch();
        }

        /// <summary>The chat with userId is open in a window of its own (FrmNewTable).</summary>
        public bool IsSeparateChatFriend(string userId)
        {
            return Applicate.GetWindows<FrmNewTable>().Any(f => f.showMsgPanel.ChooseTarget?.UserId == userId);
        }
    }
}
