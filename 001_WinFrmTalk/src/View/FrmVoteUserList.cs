/*
 * Lists who chose one vote option: BindListData fills the title and voter-count labels and passes
 * the voters to the adapter behind the list view.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using WinFrmTalk.Customer.Vote;
using WinFrmTalk.Model;

namespace WinFrmTalk.View
{
    /// <summary>
    /// 投票人员列表
    /// </summary>
    public partial class FrmVoteUserList : FrmBase
    {
        public Friend GetFriend { get; set; }

        /// <summary>
        /// 界面目标信息 聊天对象 (单聊,群聊必须设置此属性)
        /// </summary>
        public MessageObject messageObject { get; set; }

        private void LoadLanguageText()
        {
            if (!Applicate.ENABLE_MULTI_LANGUAGE) return;
        }

        public FrmVoteUserList()
        {
            InitializeComponent();
            LoadLanguageText();
            // One adapter serves the whole window, so each BindListData call replaces its data.
            mAdapter = new VoteUserListAdapter();
        }

        internal void BindListData(string title, List<ParicUser> userList)
        {
            this.tvTitle.Text = $"选项:{title}";
            this.tvCount.Text = $"投此选项的人({userList.Count})";
            mAdapter.SetDatas(userList);
            xListView1.SetAdapter(mAdapter, true);
        }
    }
}
