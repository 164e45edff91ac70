/*
 * Pop-up menu of six actions for the recent-chat list, shown as a borderless form that is hidden
 * rather than closed after use. Most item handlers look up an open window of the target type
 * through Applicate.GetWindow and reuse it, or create and show a new one, then hide the menu. The
 * clear item asks for confirmation first, and the filter item hands off to FilterAction. Starting
 * from false, isDeactivate is toggled on each Deactivate event, so only every second deactivation
 * hides the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Model;

namespace WinFrmTalk.View
{
    public partial class FrmRecentMenu : FrmBase
    {

		/// <summary>
		/// Each label passes its designer text as the fallback, so a key missing from the language
		/// data leaves the Chinese caption in place; nothing changes when multi-language support is
		/// off.
		/// </summary>
		private void LoadLanguageText()
		{
			if (!Applicate.ENABLE_MULTI_LANGUAGE)
			{
				return;
			}
			itemBuildGroup.LblName = LanguageXmlUtils.GetValue("create_group", itemBuildGroup.LblName);
			itemAddFd.LblName = LanguageXmlUtils.GetValue("add_friend", itemAddFd.LblName);
			itemAddGroup.LblName = LanguageXmlUtils.GetValue("add_group", itemAddGroup.LblName);
			itemAccount.LblName = LanguageXmlUtils.GetValue("search_account", itemAccount.LblName);
			itemClearChat.LblName = LanguageXmlUtils.GetValue("clear_chat_lists", itemClearChat.LblName);
			 ItemFilter.LblName = LanguageXmlUtils.GetValue("filter_chats", ItemFilter.LblName);
		}
		public  bool   isDeactivate = false;

        public FrmRecentMenu()
        {
            this.ControlBox = false;
            PushStack = false;
            InitializeComponent();
			// Must follow InitializeComponent, because it reads and overwrites the captions of the
			// items that the designer code creates.
			LoadLanguageText();
			this.Deactivate += FrmRecentMenu_Deactivate;
			this.VisibleChanged += FrmRecentMenu_VisibleChanged;
		}

		private void FrmRecentMenu_VisibleChanged(object sender, EventArgs e)
		{
		}

		public ILabelFilter FilterAction { get; internal set; }

		private void FrmRecentMenu_Deactivate(object sender, EventArgs e)
		{
			if (isDeactivate)
			{
				this.Hide();
			}
			isDeactivate = !isDeactivate;
		}


		private void ItemBuildGroup_MouseClick(object sender, MouseEventArgs e)
        {
			// When room creation is disabled, only a tip is shown on the main window and the menu
			// stays visible.
			if (Applicate.DisabelCreateRoom())
			{
				Applicate.GetWindow<FrmMain>().ShowTip(LanguageXmlUtils.GetValue("admin_prohibited_from_building_groups", "后台管理员已禁止普通成员建群"), true);
				return;
			}
			FrmMain fm = Applicate.GetWindow<FrmMain>();
            FrmBuildGroups frm = Applicate.GetWindow<FrmBuildGroups>();
            //从已经打开窗体列表中查询是否已经存在群聊窗体,如果有那么就直接定位该窗体。
            if (frm == null) {
                frm = new FrmBuildGroups();
                // Centres the new window on the main window: with the main window at X 100 and 900
                // wide and a 500-wide form, X is 100 + (900 - 500) / 2 = 300; Y is worked out the
                // same way.
                frm.Location = new Point(fm.Location.X + (fm.Width - frm.Width) / 2, fm.Location.Y + (fm.Height - frm.Height) / 2);
                frm.Show();
            }
            else {
                // An existing window is shown through Applicate.FormShow and then recentred, so
                // repeated clicks reuse one instance.
                Applicate.FormShow(frm);
                frm.Location = new Point(fm.Location.X + (fm.Width - frm.Width) / 2, fm.Location.Y + (fm.Height - frm.Height) / 2);
            }
            this.Hide();
        }
        private void ItemAddFd_MouseClick(object sender, MouseEventArgs e)
        {
            FrmFriendQuery frm = Applicate.GetWindow<FrmFriendQuery>();
            if (frm == null)
            {
                frm = new FrmFriendQuery();
                frm.Show();
            }
            else
            {
                // A window already open is activated, restored to normal size and raised instead
                // of being opened a second time.
                frm.Activate();
                frm.WindowState = FormWindowState.Normal;
                frm.BringToFront();
            }
            this.Hide();
        }
        private void ItemAddGroup_MouseClick(object sender, MouseEventArgs e)
        {
			// A server setting decides what this item does: 0 opens the group search window, and
			// any other value runs the same create-group flow as the first item, including its
			// disabled check.
			if (Applicate.URLDATA.data.isOpenRoomSearch == 0)
			{
				FrmGroupQuery frm = Applicate.GetWindow<FrmGroupQuery>();
				FrmMain fm = Applicate.GetWindow<FrmMain>();
				if (frm == null)
				{
					frm = new FrmGroupQuery();
					frm.Location = new Point(fm.Location.X + (fm.Width - frm.Width) / 2, fm.Location.Y + (fm.Height - frm.Height) / 2);
					frm.Show();
				}
				else
				{
					frm.Activate();
					frm.WindowState = FormWindowState.Normal;
					frm.BringToFront();
				}
			}
			else
			{
				if (Applicate.DisabelCreateRoom())
				{
					Applicate.GetWindow<FrmMain>().ShowTip(LanguageXmlUtils.GetValue("admin_prohibited_from_building_groups", "后台管理员已禁止普通成员建群"), true);
					return;
				}
				FrmMain fm = Applicate.GetWindow<FrmMain>();
				FrmBuildGroups frm = Applicate.GetWindow<FrmBuildGroups>();
				//从已经打开窗体列表中查询是否已经存在群聊窗体,如果有那么就直接定位该窗体。
				if (frm == null)
				{
					frm = new FrmBuildGroups();
					frm.Location = new Point(fm.Location.X + (fm.Width - frm.Width) / 2, fm.Location.Y + (fm.Height - frm.Height) / 2);
					frm.Show();
				}
				else
				{
					Applicate.FormShow(frm);
					frm.Location = new Point(fm.Location.X + (fm.Width - frm.Width) / 2, fm.Location.Y + (fm.Height - frm.Height) / 2);
				}
			}
            this.Hide();
        }

        private void ItemAccount_MouseClick(object sender, MouseEventArgs e)
        {
            FrmOfficialAccount frm = Applicate.GetWindow<FrmOfficialAccount>();
            if (frm == null)
            {
                frm = new FrmOfficialAccount();
                frm.Show();
            }
            else
            {
                frm.Activate();
                frm.WindowState = FormWindowState.Normal;
                frm.BringToFront();
            }
            this.Hide();
        }

        private void ItemClearChat_MouseClick(object sender, MouseEventArgs e)
        {
			// The menu hides only on confirmation; cancelling leaves it open.
			string title = LanguageXmlUtils.GetValue("comfirm_clear_record", "您确定要清空消息列表中的记录吗?");
			if (ShowPromptBox(title, 12F))
			{
				// Sends the clear request to the recent list through Messenger, then clears the
				// stored last-message context in FriendDao.
				Messenger.Default.Send("RecentListLayout",
	   "clear_list_view");
				var dao = Model.dao.FriendDao.Instance;
				dao.ClearLastContext();
				this.Hide();
			}
        }

		private void ItemFilter_MouseClick(object sender, MouseEventArgs e)
		{
			// FilterAction is assigned by code outside this form; while it is null, the click only
			// hides the menu.
			FilterAction?.OnFilterEditClick();
			Hide();
		}
	}
}
