/*
 * A panel that manages who can access a cloud-disk folder. SetContentData must run first: it
 * stores the pan type, affiliate id, file id and category that every request sends. Category 3
 * puts the page in admin mode, with an admin list and an upload switch. Any other category puts it
 * in accessor mode, showing the current access mode and the nominators. Each add, remove or mode
 * change calls the server and, on success, reloads the list through HttpLoadAuthorList.
 */
using BaseControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TestListView;
using WinFrmTalk.Deskpan.Domain;
using WinFrmTalk.Deskpan.Items;
using WinFrmTalk.Properties;

namespace WinFrmTalk.Deskpan.Pages
{
    public partial class PanLayoutLimit : FrmSuspension
	{
		private LimitUserAdapter adapter;
		/// <summary>
		/// The constructor runs InitializeComponent before LoadLanguageText, because the language
		/// texts overwrite the designer texts. IsClose starts true; buttonEx1_Click turns it off
		/// while the friend picker is open.
		/// </summary>
		public PanLayoutLimit()
		{
			this.InitializeComponent();
			this.LoadLanguageText();
			this.Radius = 0;
			this.ControlBox = false;
			this.IsClose = true;
			this.Is_DropShadow = false;
			this.adapter = new LimitUserAdapter();
			// These callbacks reach every row through the adapter, so a row's remove action lands
			// in HttpRemoveAdmin.
			this.adapter.RemoveUser = new Action<AuthorityUser>(this.HttpRemoveAdmin);
			this.adapter.SwitchMode = new Action(this.SwitchLookMode);
		}

		/// <summary>
		/// Each key falls back to the control's current designer text when the lookup does not
		/// supply one.
		/// </summary>
		private void LoadLanguageText()
		{
			if (!Applicate.ENABLE_MULTI_LANGUAGE)
			{
				return;
			}
			this.label1.Text = LanguageXmlUtils.GetValue("can_member_upload", this.label1.Text, false);
			this.label2.Text = LanguageXmlUtils.GetValue("permission_management", this.label2.Text, false);
			this.tvLoadCount.Text = LanguageXmlUtils.GetValue("administrator", this.tvLoadCount.Text, false);
			this.buttonEx1.Text = LanguageXmlUtils.GetValue("add_admin", this.buttonEx1.Text, false);
			this.itemSendLocate.Text = LanguageXmlUtils.GetValue("full_access", this.itemSendLocate.Text, false);
			this.itemLocateShare.Text = LanguageXmlUtils.GetValue("designated_person_access", this.itemLocateShare.Text, false);
		}

		private int PanType { get; set; }

		private int Category { get; set; }

		private string AffiliateId { get; set; }

		private string FileId { get; set; }

		/// <summary>
		/// This flag picks the admin endpoints over the nominator endpoints and decides how the
		/// list is built.
		/// </summary>
		private bool manager
		{
			get
			{
				return this.Category == 3;
			}
		}

		/// <summary>
		/// Outside admin mode, the upload row is hidden and the list moves up. tvLoadCount goes
		/// from 163 to 123, and the list goes from 190 to 150 with its height growing from 352 to
		/// 392. The list bottom stays at 542.
		/// </summary>
		internal void SetContentData(int panType, string affiliateId, PanDataInfo data)
		{
			this.PanType = panType;
			this.AffiliateId = affiliateId;
			this.FileId = data.id;
			this.Category = data.category;
			this.tvName.Text = data.name;
			this.ivIcon.Image = Resources.ic_pan_floder;

			if (data.category == 3)
			{
				this.buttonEx1.Text = LanguageXmlUtils.GetValue("add_admin", "添加管理员", false);
				this.label1.Visible = true;
				this.checkUpload.Visible = true;
			}
			else
			{
				this.label1.Visible = false;
				this.checkUpload.Visible = false;
				this.xListView1.Height = 392;
				this.tvLoadCount.Location = new Point(this.tvLoadCount.Location.X, 123);
				this.xListView1.Location = new Point(this.xListView1.Location.X, 150);
				this.buttonEx1.Text = LanguageXmlUtils.GetValue("add_accessor", "添加访问人", false);
			}
			// The list loads last, so the request can use FileId, AffiliateId and PanType set
			// above.
			this.HttpLoadAuthorList(data.id);
		}

		/// <summary>
		/// Shows the access-mode menu at the cursor; its items hand off to itemSendLocate_Click.
		/// </summary>
		private void SwitchLookMode()
		{
			this.lookMenuStrip.Show(Cursor.Position);
		}

		/// <summary>
		/// Nothing changes on failure. In admin mode, the server's admin list is shown as is.
		/// Otherwise the rows are the admins, then one synthetic mode row, then the converted
		/// nominators. The nominators are added only when the scope is designated and
		/// UIUtils.IsNull reports a list. Example: scope 1 with 2 admins and 3 nominators gives 6
		/// rows; scope 0 gives 3 rows and hides the add button.
		/// </summary>
		private void HttpLoadAuthorList(string fileId)
		{
			HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "sysApp/cloudDisk/authority/list").AddParams("fileId", fileId)
				.AddParams("affiliateId", this.AffiliateId)
				.AddParams("isTeam", Convert.ToString(this.PanType))
				.Build(false)
				.ExecuteJson<AuthorityData>(delegate (bool success, AuthorityData dataList)
				{
					if (success)
					{
						if (this.manager)
						{
							this.adapter.SetListData(dataList.admin_list, this.manager);
							this.xListView1.SetAdapter(this.adapter);
							this.checkUpload.Checked = (dataList.isUpload == 1);
						}
						else
						{
							if (UIUtils.IsNull<AuthorityUser>(dataList.admin_list))
							{
								dataList.admin_list = new List<AuthorityUser>();
							}
							AuthorityUser authorityUser = new AuthorityUser();
							if (dataList.authorityType == 0)
							{
								authorityUser.adminName = LanguageXmlUtils.GetValue("full_access", "全员可访问", false) + ">";
								this.buttonEx1.Visible = false;
							}
							else
							{
								authorityUser.adminName = LanguageXmlUtils.GetValue("designated_person_access", "指定人可访问", false) + ">";
								this.buttonEx1.Visible = true;
							}
							// Marks the synthetic mode row. Because this id sits in ListData, it
							// is also included in the id string that buttonEx1_Click builds.
							authorityUser.adminId = "-55";
							dataList.admin_list.Add(authorityUser);
							if (UIUtils.IsNull<NominatorUser>(dataList.nominator_list) || dataList.authorityType == 0)
							{
								this.adapter.SetListData(dataList.admin_list, this.manager);
								this.xListView1.SetAdapter(this.adapter);
							}
							else
							{
								foreach (NominatorUser nominatorUser in dataList.nominator_list)
								{
									dataList.admin_list.Add(nominatorUser.ToAuthorityUser());
								}
								this.adapter.SetListData(dataList.admin_list, this.manager);
								this.xListView1.SetAdapter(this.adapter);
							}
						}
					}
				});
		}

		/// <summary>
		/// Focuses an open picker instead of opening a second one. It passes the current row ids,
		/// joined by spaces, to the picker. On confirm it sends the picked ids joined by commas
		/// with a trailing comma, for example "a,b,". It then calls the admin or nominator add, and
		/// turns IsClose back on.
		/// </summary>
		private void buttonEx1_Click(object sender, EventArgs e)
		{
			var frmFriendSelect = Applicate.GetWindow<FrmFriendSelect>();
			if (frmFriendSelect != null)
			{
				frmFriendSelect.Activate();
				return;
			}
			this.IsClose = false;
			string text = "";
			if (!UIUtils.IsNull<AuthorityUser>(this.adapter.ListData))
			{
				StringBuilder stringBuilder = new StringBuilder();
				foreach (AuthorityUser authorityUser in this.adapter.ListData)
				{
					stringBuilder.Append(authorityUser.adminId);
					stringBuilder.Append(" ");
				}
				text = stringBuilder.ToString();
			}
			frmFriendSelect = new FrmFriendSelect();
			frmFriendSelect.LoadCompanyListData(text);
			frmFriendSelect.Show();
			frmFriendSelect.AddConfrmListener(delegate (Dictionary<string, WinFrmTalk.Model.Friend> list)
			{
				if (list.Count > 0)
				{
					StringBuilder stringBuilder2 = new StringBuilder();
					foreach (WinFrmTalk.Model.Friend friend in list.Values)
					{
						stringBuilder2.Append(friend.UserId);
						stringBuilder2.Append(",");
					}
					if (this.manager)
					{
						this.HttpAdditionAdmin(stringBuilder2.ToString());
					}
					else
					{
						this.HttpAdditionNominator(stringBuilder2.ToString());
					}
				}
				this.IsClose = true;
			});
		}

		/// <summary>
		/// The admin add sends no fileId, so it works on the affiliate rather than on this folder.
		/// </summary>
		private void HttpAdditionAdmin(string ids)
		{
			HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "sysApp/cloudDisk/authority/admin/add").AddParams("userIds", ids)
				.AddParams("affiliateId", this.AffiliateId)
				.AddParams("isTeam", Convert.ToString(this.PanType))
				.Build(false)
				.Execute(delegate (bool success, Dictionary<string, object> dataList)
				{
					if (success)
					{
						this.HttpLoadAuthorList(this.FileId);
					}
				});
		}

		private void HttpAdditionNominator(string ids)
		{
			// operate carries the raw Category value.
			HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "sysApp/cloudDisk/authority/nominator/add").AddParams("userIds", ids)
				.AddParams("fileId", this.FileId)
				.AddParams("affiliateId", this.AffiliateId)
				.AddParams("isTeam", Convert.ToString(this.PanType))
				.AddParams("operate", Convert.ToString(this.Category))
				.Build(false)
				.Execute(delegate (bool success, Dictionary<string, object> dataList)
				{
					if (success)
					{
						this.HttpLoadAuthorList(this.FileId);
					}
				});
		}

		/// <summary>
		/// The page mode picks the endpoint. For converted nominators, adminId holds the nominator
		/// id.
		/// </summary>
		private void HttpRemoveAdmin(AuthorityUser user)
		{
			if (this.manager)
			{
				HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "sysApp/cloudDisk/authority/admin/remove").AddParams("userId", user.adminId)
					.AddParams("affiliateId", this.AffiliateId)
					.AddParams("isTeam", Convert.ToString(this.PanType))
					.Build(false)
					.Execute(delegate (bool success, Dictionary<string, object> dataList)
					{
						if (success)
						{
							this.HttpLoadAuthorList(this.FileId);
						}
					});
				return;
			}
			HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "sysApp/cloudDisk/authority/nominator/remove").AddParams("userId", user.adminId)
				.AddParams("fileId", this.FileId)
				.AddParams("affiliateId", this.AffiliateId)
				.AddParams("isTeam", Convert.ToString(this.PanType))
				.Build(false)
				.Execute(delegate (bool success, Dictionary<string, object> dataList)
				{
					if (success)
					{
						this.HttpLoadAuthorList(this.FileId);
					}
				});
		}

		private void itemSendLocate_Click(object sender, EventArgs e)
		{
			// Tag "0" or "1" comes from the menu item and matches the authorityType values 0 and
			// 1. The reload afterwards updates the row text and the add button's visibility.
			string a = (sender as ToolStripMenuItem).Tag.ToString();
			HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "sysApp/cloudDisk/authority/update").AddParams("accessType", a)
				.AddParams("fileId", this.FileId)
				.AddParams("affiliateId", this.AffiliateId)
				.AddParams("isTeam", Convert.ToString(this.PanType))
				.Build(false)
				.Execute(delegate (bool success, Dictionary<string, object> dataList)
				{
					if (success)
					{
						this.HttpLoadAuthorList(this.FileId);
					}
				});
		}

		private void checkUpload_MouseClick(object sender, MouseEventArgs e)
		{
			// Sends the toggle's Checked state as "1" or "0"; the result is ignored and the list
			// is not reloaded.
			string text = this.checkUpload.Checked ? "1" : "0";
			HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "sysApp/isUpload").AddParams("onOff", text).AddParams("fileId", this.FileId)
				.Build(false)
				.Execute(delegate (bool success, Dictionary<string, object> dataList)
				{
				});
		}
	}
}
