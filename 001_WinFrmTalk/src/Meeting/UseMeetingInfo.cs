/*
 * Shows the user's meeting records as a list loaded from the server's conference/list endpoint, 30
 * records per page. The first page replaces the list, and each footer refresh appends the next
 * page. Loading starts when the control loads, and the same first-page reload runs when the
 * refresh icon is clicked or a "notify_refresh_meet_record" message arrives. page_index, isLoad
 * and MeetListData are shared by the loader, the footer handler and the search code. Clicking a
 * row opens a details window, deleting a row calls the server first, and search filters only the
 * records already loaded.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TestListView;
using WinFrmTalk.Meeting;

namespace WinFrmTalk.Meeting
{
    public partial class UseMeetingInfo : UserControl
    {
        MeetReocrdAdapter mAdapter;

        int page_index = 0;
        bool isLoad = false;
        List<MeetInfo> MeetListData;
        private LodingUtils loding;

        private void LoadLanguageText()
        {
            if (!Applicate.ENABLE_MULTI_LANGUAGE)
            {
                return;
            }
            lblTitle.Text = LanguageXmlUtils.GetValue("meeting_record", "会议记录");
           
            // lblTitle auto-sizes, so after the title is translated the refresh icon is moved to
            // 12 px past its right edge. For example, a title width of 74 gives x = 86, which
            // matches the designer layout.
            pictureBox1.Location = new Point(lblTitle.Width + 12, pictureBox1.Location.Y);
        }

        public UseMeetingInfo()
        {
            InitializeComponent();
            LoadLanguageText();
            this.mAdapter = new MeetReocrdAdapter();
            this.mAdapter.resizeFull = true;
            this.mAdapter.ItemClick = ItemMeet_Click;
            this.mAdapter.ItemDeletion = ItemDelete_Click;
            this.Load += UseMeetingInfo_Load;

            superListView.SetEmptyListImage(Properties.Resources.ic_page_empty);
            superListView.FooterRefresh += SuperListView_FooterRefresh;
        }

        private void SuperListView_FooterRefresh()
        {
            // isLoad blocks a second page request while one is in flight. It also stays set after
            // the last, short page has arrived.
            if (!isLoad)
            {
                isLoad = true;
                page_index++;
                Getmenberlist();
            }
        }

        private void UseMeetingInfo_Load(object sender, EventArgs e)
        {
            Messenger.Default.Register<string>(this, "notify_refresh_meet_record", RefreshListData);

            RefreshListData("0");
        }

        public void RefreshListData(string tag)
        {
            // Starting again from page 0 makes Getmenberlist replace the list rather than append
            // to it. This runs whether or not a page request is still pending.
            page_index = 0;
            Getmenberlist();
        }

        void ItemMeet_Click(MeetInfo data)
        {
            OpenMeetDetails(data);
        }

        void ItemDelete_Click(MeetInfo data)
        {
            // Only a record with a positive endTime is sent for deletion. Any other record only
            // shows the tip on the hosting form.
            if (data.endTime > 0)
            {
                HttpDeleteMeet(data);
                return;
            }
            (this.FindForm() as FrmBase).ShowTip(LanguageXmlUtils.GetValue("the_meeting_in_progress_cannot_be_deleted", "正在进行的会议不能删除"), true);
        }

        private void OpenMeetDetails(MeetInfo data)
        {
            var mainWindow = Applicate.GetWindow<FrmMain>();
            // The details window sits flush with the main window's right edge, 64 px below its
            // top, and fills the remaining height. For example, a main window at (100, 50) that is
            // 1000 wide, with a details form 400 wide, gives (700, 114).
            var mainHeadHeight = 64;
            var frm = new FrmMeetDetails();
            var point = new Point(mainWindow.Location.X+mainWindow.Width- frm.Width, mainWindow.Location.Y+ mainHeadHeight);
            frm.Location = point;
            frm.Height = mainWindow.Height - mainHeadHeight;
            frm.Show(mainWindow);
            frm.LoadMeetingDetails(data);
        }

        void ShowLoding(Control parent_crl, string title = "")
        {
            // Only one spinner exists at a time. A call while one is showing is ignored, including
            // its title.
            if (loding == null)
            {
                this.loding = new LodingUtils();
                loding.Title = title;
                loding.size = new Size(28, 28);
                loding.parent = parent_crl;
                loding.start();
            }
        }

        void StopLoding()
        {
            if (loding != null)
            {
                loding.stop();
                // Clearing the field lets the next ShowLoding create a fresh spinner.
                loding = null;
            }
        }

        private void Getmenberlist()
        {
            // The flag is set before the request so that a footer refresh during the call cannot
            // start another page.
            isLoad = true;
            HttpUtils.Instance.Get()
                .Url(Applicate.URLDATA.data.apiUrl + "conference/list")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("pageSize", "30")
                .AddParams("pageIndex", Convert.ToString(page_index))
                .Build()
                .ExecuteJson<List<MeetInfo>>((sccess, result) =>
            {
                if (sccess)
                {
                    if (page_index == 0)
                    {
                        // Page 0 replaces the cached list and rebinds the adapter.
                        this.MeetListData = result;
                        this.mAdapter.SetDatas(result);
                        superListView.SetAdapter(mAdapter);
                    }
                    else
                    {
                        // The count is read before the new records are added, so InsertRange
                        // receives the index of the first new row.
                        var count = this.mAdapter.GetItemCount();
                        this.MeetListData.AddRange(result);
                        superListView.InsertRange(count);
                    }
                    // A page shorter than the 30 asked for is the last: it leaves isLoad set, so
                    // footer refresh stops asking for more pages. A full page allows the next one.
                    this.isLoad = result.Count < 30;
                }
                else
                {
                    // Clearing isLoad lets a later footer refresh send another request for the same page.
                    page_index = Math.Max(0, page_index - 1);
                    isLoad = false;
                }
            });
        }


        /// <summary>
        /// 加入会议
        /// </summary>
        /// <param name="meetId"></param>
        private void HttpJoinMeet(string meetId)
        {
            // The spinner covers the list until the response arrives, whatever the result.
            ShowLoding(superListView, "正在加入会议");
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "conference/add")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("conferenceID", meetId)
                .Build()
                .Execute((sccess, result) =>
            {
                StopLoding();
                if (sccess)
                {
                    // A meeting window is opened only when none is already open.
                    if (Applicate.GetWindow<FrmMeetMain>() == null)
                    {
                        var frm = new FrmMeetMain();
                        frm.SetContentData(meetId, "", false, false);
                        frm.Show();
                    }
                }
            });
        }

        /// <summary>
        /// 删除会议
        /// </summary>
        /// <param name="meetId"></param>
        private void HttpDeleteMeet(MeetInfo meetId)
        {
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "conference/deleteMyConference")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("conferenceID", meetId.meetId)
                .Build()
                .Execute((sccess, result) =>
            {
                if (sccess)
                {
                    // The row's index is looked up by meetId when the response arrives. The row is
                    // then removed from the view and from the adapter, in that order.
                    var index = this.mAdapter.FindIndexById(meetId.meetId);
                    this.superListView.RemoveItem(index);
                    this.mAdapter.RemoveData(index);
                }
            });
        }

        internal void SearchMeet(string search)
        {
            // An empty search restores the title and the full cached list. If nothing has been
            // loaded yet, both the adapter and the view are cleared instead.
            if (UIUtils.IsNull(search))
            {
                this.lblTitle.Text = LanguageXmlUtils.GetValue("meeting_record", "会议记录");
                if(MeetListData == null)
                {
                    this.mAdapter.SetDatas(new List<MeetInfo>());
                    superListView.ClearList();
                    return;
                }
                else
                {
                    this.mAdapter.SetDatas(MeetListData);
                }
                
                this.superListView.SetAdapter(mAdapter);
                
            }
            else
            {
                this.lblTitle.Text = LanguageXmlUtils.GetValue( "search_result", "搜索结果");
                if (MeetListData == null)
                {
                    this.mAdapter.SetDatas(new List<MeetInfo>());
                    superListView.ClearList();
                    return;
                }
                // MeetListData is null until the first successful page, so filtering happens only
                // after a load.
                SearchList(search);
            }
        }

        private void SearchList(string search)
        {
            List<MeetInfo> searchdatas = new List<MeetInfo>();
            foreach (var item in this.MeetListData)
            {
                // This is a case-insensitive substring match on the title. For example, "team"
                // matches "Weekly Team Sync".
                if (item.title.IndexOf(search, StringComparison.OrdinalIgnoreCase) > -1)
                {
                    searchdatas.Add(item);
                }
            }
            this.mAdapter.SetDatas(searchdatas);
            // The adapter is rebound to the filtered list, while MeetListData keeps every loaded
            // record.
            this.superListView.SetAdapter(mAdapter);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // This runs from the refresh icon's Click event, which is wired in the designer, and
            // reloads from the first page.
            page_index = 0;
            Getmenberlist();
        }

    }
}
