/*
 * Shows a searchable list of colleagues taken from employeesItems, which the caller must set
 * before the form loads, along with companytips. On Load the whole list is bound to the adapter
 * and shown in the list view. The query button narrows it by nickname, and emptying the search box
 * puts the full list back. When a list item's chat button is clicked, a chat is opened through the
 * messenger and the form closes.
 */
using BaseControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WinFrmTalk;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Model;
using WinFrmTalk.View;
using WinFrmTalk.Properties;
using WinFrmTalk.View.Common;
using Newtonsoft.Json;

namespace WinFrmTalk.Controls
{
    /// <summary>
    /// 查找同事
    /// </summary>
    public partial class FrmMycoolleageSearch : FrmBase
    {
        /// <summary>
        /// 最近的搜索词
        /// </summary>
        string lastSearchText;
        /// <summary>
        /// 数据处理类
        /// </summary>
        private MyCollageAdapter mAdapter;
        public delegate void CollageProcesOnClickItem(UserSearmycollage item);
        /// <summary>
        /// Trimmed text from the last query click, which RequestQueryRoom filters by.
        /// </summary>
        public string SeracTex;
        /// <summary>
        /// Full colleague list. LoadData does nothing while it is null, and both filtering and
        /// RevertData start from it.
        /// </summary>
        public List<employeesItem> employeesItems;
        /// <summary>
        /// 公司的提示信息
        /// </summary>
        public string companytips;
        #region 多语言
        private void LoadLanguageText()
        {
            // With multi-language off, the Chinese texts set by the designer stay in place.
            if (!Applicate.ENABLE_MULTI_LANGUAGE)
                return;
            // The current control text is passed as the fallback, so a missing key leaves the text
            // unchanged.
            lblTitle.Text = LanguageXmlUtils.GetValue("query_colleague", lblTitle.Text);  //查询同事
            btnQuery.Text = LanguageXmlUtils.GetValue("btn_check", btnQuery.Text);  //查询
            lblnear.Text = LanguageXmlUtils.GetValue("nearby_groups", lblnear.Text);
        }
        #endregion
        public FrmMycoolleageSearch()
        {
            InitializeComponent();
            #region 多语言
            this.LoadLanguageText();
            #endregion
            this.mAdapter = new MyCollageAdapter();
            this.Icon = System.Drawing.Icon.FromHandle(Properties.Resources.Icon.Handle);
            // The adapter gets the list view's group width and a reference to this form.
            this.mAdapter.PanelWidth = this.xListView1.ItemGroupWidth;
            this.mAdapter.frmMycoolleageSearch = this;
            
            txtKeyWord.tips = LanguageXmlUtils.GetValue("search_colleague", "搜索同事");
            this.txtKeyWord.SearchEvent += TxtKeyWord_SearchEvent;
        }
        /// <summary>
        /// 搜索联系人
        /// </summary>
        /// <param name="txtKey"></param>
        private void TxtKeyWord_SearchEvent(string txtKey)
        {
            // A non-empty key is only recorded. An empty key reloads the full list only if the
            // previous key was non-empty: "ab" followed by "" reloads, but a second "" does
            // nothing.
            if (string.IsNullOrEmpty(txtKey))
            {
                if (!string.IsNullOrEmpty(lastSearchText))
                {
                    lastSearchText = txtKey;
                    LoadData();
                }
            }
            else
            {
                lastSearchText = txtKey;
            }
        }

        private void FrmMycoolleageSearch_Load(object sender, EventArgs e)
        {
            this.LoadData();
        }
        private void LoadData()
        {
            if (employeesItems!=null)
            {
                // Replaces the designer label with the search-scope text followed by companytips.
                lblnear.Text = LanguageXmlUtils.GetValue("search_scope","搜索范围",true) + this.companytips;
                this.mAdapter.BindFriendData(this.employeesItems);
                this.xListView1.SetAdapter(this.mAdapter, true);
            }
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            // TrimStart with an empty char array trims white space, so "  Li " becomes "Li".
            string str = this.txtKeyWord.txt_Search.Text.TrimStart(new char[0]).Trim();
            if (UIUtils.IsNull(str))
            {
                ShowTip(LanguageXmlUtils.GetValue("input_is_empty", "输入为空"), true);
            }
            else
            {
                this.SeracTex = str;
                this.RequestQueryRoom();
            }
        }

        public void OnItemClickJoin(UserSearmycollage item)
        {
            // Acts only when the button shows the localized chat label; any other label is
            // ignored.
            if (item.btnChat.Text.Equals(LanguageXmlUtils.GetValue("chat", "发消息")))  //聊天
            {
                //跳转会话界面
                OnItemClickSend(item);
                return;
            }
        }
        /// <summary>
        ///  发送消息
        /// </summary>
        /// <param name="item"></param>
        private void OnItemClickSend(UserSearmycollage item)
        {
            // A stand-alone Friend built from the item, used whenever the user is not found
            // locally.
            Friend friend1 = new Friend();
            friend1.UserId = item.DataContext.userId;
            friend1.NickName = item.DataContext.nickname;

            //判断是否为当前账户自己
            #region 同步方式
            if (item.DataContext.userId != Applicate.MyAccount.userId)
            {
                // A colleague who is not a local friend is chatted with as a stranger.
                Friend f = friend1.GetByUserId() ?? friend1;
                #region 发送消息状态
                // Statuses 16 and 17 get the deleted-friend tip, and -1, 18 and 19 get the
                // blacklist tip; both stop here. Any other status goes on to the chat.
                switch (f.Status)
                {
                    case 16:
                    case 17:
                        HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("deleted_friends_cannot_send_messages","已删除好友不能发送消息"));
                        return;
                    case -1:
                    case 18:
                    case 19:
                        HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("unable_to_send_message_in_blacklist_status", "黑名单状态不能发送消息"));
                        return;
                }
                #endregion
                // The chat is broadcast under the "START_NEW_CHAT" token and the form then closes.
                // Clicking the current account's own entry does nothing.
                Messenger.Default.Send<Friend>(f, "START_NEW_CHAT");
                //关闭当前窗口
                this.Close();
            }
            #endregion
        }
        /// <summary>
        /// 按昵称筛选同事
        /// </summary>
        private void RequestQueryRoom()
        {
            if (string.IsNullOrEmpty(SeracTex))
            {
                RevertData();
            }
            else
            {
                List<employeesItem> lstItems = new List<employeesItem>();
                // Contains is ordinal and case-sensitive, so "Li" matches "Lily" but not "lily".
                // Entries with an empty nickname are skipped.
                lstItems = this.employeesItems.Where(e => !UIUtils.IsNull(e.nickname) && e.nickname.Contains(SeracTex)).ToList();
                this.mAdapter.BindFriendData(lstItems);
                this.xListView1.SetAdapter(this.mAdapter, true);
            }
        }
        /// <summary>
        /// 重置数据
        /// </summary>
        private void RevertData()
        {
            // Rebinds the unfiltered list and refreshes the view.
            this.mAdapter.BindFriendData(this.employeesItems);
            this.xListView1.SetAdapter(this.mAdapter, true);
        }

        /// <summary>
        /// 回车键执行查询
        /// </summary>
        private void txtKeyWord_KeyPress(object sender, KeyPressEventArgs e)
        {
            // '\r' is the Enter key, which runs the same query as the button.
            if (e.KeyChar == '\r')
            {
                this.btnQuery_Click(sender, e);
            }
        }

        /// <summary>
        /// 输入框改变事件
        /// </summary>
        private void txtKeyWord_TextChanged(object sender, EventArgs e)
        {
            // Once UIUtils.IsNull reports the box empty, the full list is restored.
            if (UIUtils.IsNull(this.txtKeyWord.Text))
            {
                RevertData();
            }
        }

    }
}
