/*
 * Keeps a running list of friends ticked elsewhere, shows their count in the title, and starts
 * batch actions on that list: creating a group, opening a video or voice meeting form, or opening
 * a mass-message form. UpdateData adds or removes one friend per call and refreshes the title, and
 * ClearFriend empties the list. Each action handler returns at once when UIUtils.IsNull judges the
 * list empty. The meeting and mass-message handlers bring forward an already open form instead of
 * building a new one.
 */
using System;
using System.Windows.Forms;
using WinFrmTalk.Model;
using WinFrmTalk.Meeting;
using System.Collections.Generic;
using System.Text;
using WinFrmTalk.View;
using Newtonsoft.Json;
using System.Linq;

namespace WinFrmTalk.Controls.CustomControls
{
    public partial class MultiListPrompt : UserControl
    {
        /// <summary>
        /// Stays null until the first checked friend is added, because UpdateData creates the list
        /// lazily.
        /// </summary>
        public List<Friend> ListData { set; get; }

        public MultiListPrompt()
        {
            // Must run before LoadLanguageText, which reads the designer's TitleText values as
            // fallbacks for missing translations.
            InitializeComponent();
            //加载语言
            LoadLanguageText();

        }

        /// <summary>
        /// 加载语言文字
        /// </summary>
        private void LoadLanguageText()
        {
            // With multi-language disabled, the designer texts stay as they are.
            if (!Applicate.ENABLE_MULTI_LANGUAGE)
                return;
            tvTitle.Text = LanguageXmlUtils.GetValue("batch_operation", "批量操作", false);
            btnCreateRoom.TitleText = LanguageXmlUtils.GetValue("create_group", btnCreateRoom.TitleText, false);
            btnVideoMeet.TitleText = LanguageXmlUtils.GetValue("video_meet", btnVideoMeet.TitleText, false);
            btnVoiceMeet.TitleText = LanguageXmlUtils.GetValue("audio_meet", btnVoiceMeet.TitleText, false);
            btnMassSend.TitleText = LanguageXmlUtils.GetValue("batch_send_msg", btnMassSend.TitleText, false);
        }

        /// <summary>
        /// 更新选择提示
        /// </summary>
        /// <param name="friend"></param>
        public void UpdateData(Friend friend, bool check)
        {
            // A checked friend is appended without looking for an existing entry, so the same
            // UserId can be counted twice; unchecking removes only the first match.
            if(check)
            {
                if(ListData==null)
                {
                    ListData = new List<Friend>();
                }
                ListData.Add(friend);
            }
            else
            {
                if(!UIUtils.IsNull(ListData))
                {
                    // Matching is by UserId, so a different Friend instance with the same id is
                    // still found.
                    int getIndex = ListData.FindIndex(f => {
                        return f.UserId.Equals(friend.UserId);
                    });
                    if (getIndex > -1)
                    {
                        ListData.RemoveAt(getIndex);
                    }
                }
            }
            if(UIUtils.IsNull(ListData))
            {
                tvTitle.Text = LanguageXmlUtils.GetValue("batch_operation", "批量操作", false);
            }
            else
            {
                // The label comes first and the count second, e.g. three selected friends with the
                // default text give "批量操作(3)".
                tvTitle.Text = string.Format("{1}({0})", ListData.Count, LanguageXmlUtils.GetValue("batch_operation", "批量操作", false));
            }
        }

        /// <summary>
        /// 清空
        /// </summary>
        internal void ClearFriend()
        {
            // When the list is already empty, the title is left unchanged.
            if (!UIUtils.IsNull(ListData))
            {
                ListData.Clear();
                tvTitle.Text = LanguageXmlUtils.GetValue("batch_operation", "批量操作", false);
            }
        }

        private void lblOneRelay_MouseClick(object sender, MouseEventArgs e)
        {
           // Re-raises the click as this control's own MouseClick, so handlers attached by the
           // parent receive clicks on the title.
           OnMouseClick(e);
        }

        /// <summary>
        /// 创建群组
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCreateRoom_TextClick(object sender, EventArgs e)
        {
            if (UIUtils.IsNull(ListData))
                return;
            if (Applicate.DisabelCreateRoom())
            {
                Applicate.GetWindow<FrmMain>().ShowTip(LanguageXmlUtils.GetValue("admin_prohibited_from_building_groups", "后台管理员已禁止普通成员建群"), true);
                return;
            }
            List<string> lstIds = new List<string>();
            string myName = string.Empty;
            foreach (Friend friend in ListData)
            {
                lstIds.Add(friend.UserId);
                // Builds the group name. A nickname is appended with a trailing comma only while
                // the text so far and that nickname are each under 20 characters, e.g. "Tom,Ann,"
                // (8 characters) still accepts more names.
                if(myName.Length<20&& friend.NickName.Length < 20)
                    myName += friend.NickName+",";
            }
            // If no name was appended, the placeholder "..." is used, and the comma removal below
            // then trims it to "..".
            if (UIUtils.IsNull(myName))
                myName = "...";
            myName = myName.Remove(myName.Length - 1, 1);//移除最后一个逗号
            // Member ids are sent as a JSON array of strings, e.g. ["a","b"].
            string lstJsonMembers = JsonConvert.SerializeObject(lstIds);
            GroupUtils.HttpCreateRoom(myName, "", lstJsonMembers, null);
        }

        /// <summary>
        /// 创建视频会议
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnVideoMeet_TextClick(object sender, EventArgs e)
        {
            if (UIUtils.IsNull(ListData))
                return;
            // A new form receives the invitees; an existing form is only shown again and keeps
            // whatever invitees it already had.
            FrmCreateMeet frmMeet = Applicate.GetWindow<FrmCreateMeet>();
            if (frmMeet == null)
            {
                string Name=AppendName(ListData);
                frmMeet = new FrmCreateMeet();
                frmMeet.SetMeetType(MeetType.video, Name,"");
                frmMeet.SetInviteFriend(ListData);
                frmMeet.Show();
            }
            else Applicate.FormShow(frmMeet);
        }

       
        /// <summary>
        /// 创建语音会议
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnVoiceMeet_TextClick(object sender, EventArgs e)
        {
            if (UIUtils.IsNull(ListData))
                return;
            FrmCreateMeet frmMeet = Applicate.GetWindow<FrmCreateMeet>();
            if (frmMeet == null)
            {
                string Name = AppendName(ListData);
                frmMeet = new FrmCreateMeet();
                frmMeet.SetMeetType(MeetType.voice,Name,"");
                frmMeet.SetInviteFriend(ListData);
                frmMeet.Show();
            }
            else
                Applicate.FormShow(frmMeet);
        }

        /// <summary>
        /// 拼接字符串
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public  string AppendName(List<Friend> data)
        {
            // Appends each nickname plus a comma and stops once the text reaches 20 characters,
            // e.g. "Alice,Bob," becomes "Alice,Bob" after the last comma is dropped.
            StringBuilder sb = new StringBuilder();
            foreach (Friend friend in data)
            {
                sb.Append(friend.NickName);
                sb.Append(",");
                if (sb.Length >= 20)
                    break;
            }
            // Expects at least one appended comma, so callers pass a non-empty list.
            sb = sb.Remove(sb.Length - 1, 1);
            return sb.ToString();
        }

        /// <summary>
        /// 批量消息发送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMassSend_TextClick(object sender, EventArgs e)
        {
            if (UIUtils.IsNull(ListData))
                return;
            // Send runs the lambda synchronously on the main UI context, so the form is created on
            // the UI thread before this handler returns.
            Applicate.SyncMainContext.Send((obj) => {
                FrmMassMsg frmMass = Applicate.GetWindow<FrmMassMsg>();
                if (frmMass == null)
                {
                    // Copies the list so that later selection changes do not add or remove entries
                    // in the form's list.
                    List<Friend> lstData = new List<Friend>(ListData);
                    frmMass = new FrmMassMsg();
                    frmMass.SetFriendList(lstData);
                    frmMass.Show();
                }
                else
                {
                    //激活
                    frmMass.WindowState = FormWindowState.Normal;
                    frmMass.Activate();
                }
            }, null);           
        }

        /// <summary>
        /// 拼接所有好友ID
        /// </summary>
        /// <returns></returns>
        internal string GetSelectIds()
        {
            // Ids are joined with single spaces and the trailing space is kept, e.g. "a b ".
            if (UIUtils.IsNull(ListData))
                return "";
            StringBuilder sb = new StringBuilder();
            foreach (Friend friend in ListData)
            {
                sb.Append(friend.UserId);
                sb.Append(" ");
            }
            return sb.ToString();
        }
    }
}
