/*
 * Side panel for meetings. Changes in its search box are forwarded to MainForm.SearchMeet, each
 * meeting-type button opens the create window, and the plus button's menu opens the join or
 * schedule windows. SearchText uses lastSearchText to skip repeated input. Each window is kept to
 * one open instance: an existing one is brought forward instead of a new one being made.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;

namespace WinFrmTalk.Meeting
{
    public partial class MeetingListLayout : UserControl
    {
        /// <summary>
        /// Last text passed on to the search. It is used to skip repeats and to send a single empty
        /// search when the box is cleared.
        /// </summary>
        private string lastSearchText;

        /// <summary>
        /// Must be set before a search is forwarded, since LoadFriendsList calls it directly.
        /// </summary>
        public FrmMain MainForm { get; set; }
        public MeetingListLayout()
        {
            InitializeComponent();
            LoadLanguageText();
            meetSearch.tips = LanguageXmlUtils.GetValue("search_friend", "搜索会议");
            meetSearch.SearchEvent += SearchText;
        }

        private void LoadLanguageText()
        {
            // With multiple languages off, the designer texts stay as they are. Otherwise each
            // text is looked up, with the designer text as the fallback.
            if (!Applicate.ENABLE_MULTI_LANGUAGE) return;

            btnVoice.TipText = LanguageXmlUtils.GetValue("audio_meet", btnVoice.TipText);
            btnVideo.TipText = LanguageXmlUtils.GetValue("video_meet", btnVideo.TipText);
            btnScreen.TipText = LanguageXmlUtils.GetValue("screen_meet", btnScreen.TipText);
            btnClassroom.TipText = LanguageXmlUtils.GetValue("class_meet", btnClassroom.TipText);
            menuJoinMeeting.Text = LanguageXmlUtils.GetValue("join_meet", menuJoinMeeting.Text);
            menuReserveMeeting.Text = LanguageXmlUtils.GetValue("schedule_meeting", menuReserveMeeting.Text);
            toolTip1.SetToolTip(btnPlus, LanguageXmlUtils.GetValue("more", "更多"));
        }
        private void MainListLayout_Load(object sender, EventArgs e)
        {
           
        }
        private void LoadFriendsList(string search = "")
        {
            MainForm.SearchMeet(search);
        }

        public void SearchText(string currText)
        {
            // Traces: last null with current empty returns here. Last "ab" with current "ab"
            // returns at the equality check. Last "ab" with current empty stores empty and
            // searches with empty. Last "a" with current "ab" stores "ab" and searches with it.
            if (string.IsNullOrEmpty(currText) && string.IsNullOrEmpty(lastSearchText))
            {
                LogUtils.Log("SearchTextChanged null");
                return;
            }
            if (string.Equals(lastSearchText, currText))
            {
                LogUtils.Log("SearchTextChanged Equals");
                return;
            }
            if (string.IsNullOrEmpty(currText) && !string.IsNullOrEmpty(lastSearchText))
            {
                this.lastSearchText = currText;
                LoadFriendsList("");
                return;
            }
            this.lastSearchText = currText;
            if (!string.IsNullOrEmpty(currText))
            {
                LoadFriendsList(currText);
                return;
            }
        }

        private void btnPlus_Click(object sender, EventArgs e)
        {
            contextMenuStrip1.Show(Cursor.Position);
        }

        private void btnRecord_MouseClick(object sender, MouseEventArgs e)
        {

        }

      
     
        #region Create_meet
        private void btnVoice_MouseClick(object sender, MouseEventArgs e)
        {
            Create_Meet(MeetType.voice);

        }

        private void btnVideo_MouseClick(object sender, MouseEventArgs e)
        {
            Create_Meet(MeetType.video);
        }

        private void btnScreen_MouseClick(object sender, MouseEventArgs e)
        {
            Create_Meet(MeetType.tell);
        }

        private void btnClassroom_MouseClick(object sender, MouseEventArgs e)
        {
            Create_Meet(MeetType.class_video);
        }

        private void Create_Meet(MeetType tab)
        {
            // If the create window is already open it is only activated, so it keeps the meeting
            // type it was first given, not the one just clicked.
            FrmCreateMeet create_form = Applicate.GetWindow<FrmCreateMeet>();
            if (create_form == null)
            {
                create_form = new FrmCreateMeet();
                create_form.SetMeetType(tab);
                create_form.TopMost = true;
                create_form.Show();
            }
            else create_form.Activate();
        }

        private void menuReserveMeeting_Click(object sender, EventArgs e)
        {
            FrmAdvanceMeet advance_meet = Applicate.GetWindow<FrmAdvanceMeet>();
            if(advance_meet== null)
            {
                advance_meet = new FrmAdvanceMeet();
                advance_meet.Show();
                return;
            }
            Applicate.FormShow(advance_meet);
        }

        private void menuJoinMeeting_Click(object sender, EventArgs e)
        {
           
            FrmJoinMeet join_form = Applicate.GetWindow<FrmJoinMeet>();
            FrmMain main_form = Applicate.GetWindow<FrmMain>();
            if (join_form == null)
            {
                FrmJoinMeet joinmeet = new FrmJoinMeet();
                // Centers the new window over the main window. For example, a main window at
                // (100,50) sized 800x600 with a 300x200 join window places the join window at
                // (350,250).
                joinmeet.Location = new System.Drawing.Point(main_form.Location.X + (main_form.Width - joinmeet.Width) / 2, main_form.Location.Y + (main_form.Height - joinmeet.Height) / 2);
                joinmeet.Show();
                return;
            }
            join_form.Activate();
        }
        #endregion
    }
}
