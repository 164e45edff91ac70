/*
 * Shows the details of one meeting in a narrow side panel. LoadMeetingDetails fetches the full
 * record from the server by meeting ID, and SetMeetingData fills in the title, the time line, the
 * type icon and the strip of answering members in flowLayoutPanel1. It then adds attachments,
 * notes and the current user's call records to flowPanel, in that order, and resizes flowPanel to
 * fit them. The meetId and meetType fields set there are what the join button and the edit, cancel
 * and share menu items use later, so those handlers only work after a successful load. Attachment
 * downloads are limited to one at a time by isDownloading.
 */
using System.Drawing;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using WinFrmTalk.Helper;

namespace WinFrmTalk.Meeting
{
    public partial class FrmMeetDetails : FrmSuspension
    {
        /// <summary>
        /// Set only in SetMeetingData from the server result, so it stays null until a load
        /// succeeds; every menu request and the join call send it as conferenceID.
        /// </summary>
        private string meetId;
        /// <summary>
        /// Converted from the server's numeric type by MeetingManager.HttpTypeToMeet and passed on
        /// when joining.
        /// </summary>
        private MeetType meetType;
        /// <summary>
        /// True from an attachment click until the download callback runs; while true, further
        /// attachment clicks only show a tip.
        /// </summary>
        private bool isDownloading;
        /// <summary>
        /// Latches after the first join click and is never reset here, so the join button opens the
        /// meeting at most once per panel.
        /// </summary>
        private bool clicked = false;

        /// <summary>
        /// Builds the designer layout before LoadLanguageText, because the localization reads the
        /// designer texts; the three base-class properties are set last.
        /// </summary>
        public FrmMeetDetails()
        {
            InitializeComponent();
            LoadLanguageText();
            IsClose = true;
            Is_DropShadow = false;
            Radius = 0;
        }

        private void LoadLanguageText()
        {
            // With multi-language off, the Chinese designer texts stay as they are.
            if (!Applicate.ENABLE_MULTI_LANGUAGE)
            {
                return;
            }
            btnJoin.Text = LanguageXmlUtils.GetValue("join_meet", btnJoin.Text);
            label2.Text = LanguageXmlUtils.GetValue("detail", label2.Text);
            menu_item_edit.Text = LanguageXmlUtils.GetValue("modify_meeting", menu_item_edit.Text);
            menu_item_cancel.Text = LanguageXmlUtils.GetValue("cancel_meeting", menu_item_cancel.Text);
            menu_item_share.Text = LanguageXmlUtils.GetValue("sharing_meetings", menu_item_share.Text);
        }

        /// <summary>
        /// Only meet.meetId is read from the argument; the whole record is fetched again. On
        /// failure nothing is shown, NoErrorTip is requested, and meetId stays unset.
        /// </summary>
        public void LoadMeetingDetails(MeetInfo meet)
        {
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "conference/find").AddParams("conferenceID", meet.meetId).NoErrorTip().Build().ExecuteJson<MeetInfo>((sccess, result) =>
            {
                if (sccess)
                {
                    SetMeetingData(result);
                }
            });
        }

        /// <summary>
        /// Chooses between a not-started layout and a started layout by comparing startTime with
        /// the current time in milliseconds, then enables menu items and fills the lists.
        /// </summary>
        private void SetMeetingData(MeetInfo meet)
        {
            meetId = meet.meetId;
            meetType = MeetingManager.HttpTypeToMeet(meet.type);
            tvTitle.Text = meet.title;
            SetMeetTypeIcon(meet);
            //未开始
            if (meet.startTime > TimeUtils.CurrentTimeMillis())
            {
                // Times are in milliseconds and are divided by 1000 before formatting, so this
                // shows a range such as "14:00-15:30" from startTime to endTime2.
                string startTime = TimeUtils.FromatTime(meet.startTime / 1000, "HH:mm");
                string endTime = TimeUtils.FromatTime(meet.endTime2 / 1000, "HH:mm");
                tvTime.Text = string.Format("{0}-{1}", startTime, endTime);
                // Before the start, join is offered and ivWait is placed 20 px to the right of the
                // auto-sized title, whose width is capped at 185 px.
                btnJoin.Visible = true;
                ivWait.Visible = true;
                ivWait.Location = new System.Drawing.Point(tvTitle.Width + 20, ivWait.Location.Y);
            }
            else
            {
                // Once started, join stays available only while endTime is still 0; the same test
                // is used as isEnded further down.
                btnJoin.Visible = meet.endTime == 0;
                //创建时间
                tvTime.Text = TimeUtils.FromatTime(meet.createTime / 1000, "HH:mm");

                // Duration in seconds. For example 3725 s gives 1 hour, (3725/60)%60 = 2 minutes,
                // 5 seconds in the hour form, and 125 s gives 2 minutes and 5 seconds in the short
                // form.
                var totalTime = meet.totalTime / 1000;
                string stotleTime = string.Empty;
                //大于1小时
                if (totalTime >= 3600)
                {
                    stotleTime = string.Format("{0}时{1}分{2}秒", totalTime / 3600, (totalTime / 60) % 60, totalTime % 60);
                }
                else
                {
                    stotleTime = string.Format("{0}分{1}秒", totalTime / 60, totalTime % 60);
                }
                // The result looks like "creation HH:mm | duration".
                tvTime.Text = string.Format("{0} | {1}", tvTime.Text, stotleTime);
            }

            // The menu button is shown only when endTime2 is positive; otherwise it keeps its
            // designer Visible = false and the context menu can't be reached.
            if (meet.endTime2 > 0)
            {
                lab_detial.Visible = true;

                // Edit needs the current user to be the creator and the meeting not yet started,
                // cancel only needs it not started, and share stays on until an end time is
                // recorded.
                bool isTakeStarted = meet.startTime < TimeUtils.CurrentTimeMillis();
                bool isEnded = meet.endTime > 0;
                bool isCreator = meet.userId == Applicate.MyAccount.userId;

                menu_item_edit.Enabled = isCreator && !isTakeStarted;
                menu_item_cancel.Enabled = !isTakeStarted;
                menu_item_share.Enabled = !isEnded;
            }

            // Files and notes are added to flowPanel before the call records, and the size is
            // computed only after all of them are in place.
            SetMemberIcon(meet);
            LoadFIleList(meet);
            LoadCallRecord2(meet);
            UpdateFlowlayoutSize();
        }

        /// <summary>
        /// 设置会议图标
        /// </summary>
        /// <param name="itemData"></param>
        private void SetMeetTypeIcon(MeetInfo itemData)
        {
            // Types 1 to 4 each get their own text and icon; any other value keeps the designer
            // defaults.
            switch (itemData.type)
            {
                case 1:
                    {
                        tvType.Text = LanguageXmlUtils.GetValue("video_meet", "视频会议");
                        ivType.Image = Properties.Resources.ic_meet_item_video;
                    }
                    break;
                case 2:
                    {
                        tvType.Text = LanguageXmlUtils.GetValue("audio_meet", "语音会议");
                        ivType.Image = Properties.Resources.ic_meet_item_audio;
                    }
                    break;
                case 3:
                    {
                        tvType.Text = LanguageXmlUtils.GetValue("tip_speank_chat", "对讲机");
                        ivType.Image = Properties.Resources.ic_meet_item_talk;
                    }
                    break;
                case 4:
                    {
                        tvType.Text = LanguageXmlUtils.GetValue("class_meet", "视频课堂");
                        ivType.Image = Properties.Resources.ic_meet_item_class;
                    }
                    break;
                default:
                    break;
            }
        }

        private void SetMemberIcon(MeetInfo itemData)
        {
            // Only users whose answer is positive get an avatar.
            if (UIUtils.IsNull(itemData.userList))
            {
                return;
            }
            for (int i = 0; i < itemData.userList.Count; i++)
            {
                MeetUsers itemUser = itemData.userList[i];
                if (itemUser.answer <= 0)
                {
                    continue;
                }
                PictureBox itemView = CreateAvatarControl(itemUser);
                flowLayoutPanel1.Controls.Add(itemView);
            }
            // 27 px per child control, so 5 avatars give 135 px. View_MouseWheel_Horizontal
            // compares this width with pl_group's width to decide whether scrolling is possible.
            flowLayoutPanel1.Width = flowLayoutPanel1.Controls.Count * 27;
        }

        private void UpdateFlowlayoutSize()
        {
            // Each child counts its height plus its top and bottom margins; for example a subtitle
            // adds 26 + 15 + 5 = 46 px.
            int totalHeight = 0;
            foreach (Control itemCrl in flowPanel.Controls)
            {
                totalHeight += itemCrl.Height + itemCrl.Margin.Top + itemCrl.Margin.Bottom;
            }
            flowPanel.Height = totalHeight;
        }

        /// <summary>
        /// Section headings are fixed 220×26 grey labels; the 15 px top margin separates them from
        /// the previous section.
        /// </summary>
        private void CreateSubtitleText(string text)
        {
            Label tvText = new Label();
            tvText.AutoSize = false;
            tvText.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            tvText.ForeColor = Color.FromArgb(150, 151, 153);
            tvText.Name = "file_title";
            tvText.Size = new Size(220, 26);
            tvText.TabIndex = 1;
            tvText.Margin = new Padding(0, 15, 0, 5);
            tvText.Text = text;
            flowPanel.Controls.Add(tvText);
        }

        /// <summary>
        /// Uses only the first userList entry whose userId matches the current account. It builds
        /// records from the times map (call time → type), then merges in callRecords: an entry
        /// already in the list is moved to the end, and any other entry is appended.
        /// </summary>
        private void LoadCallRecord2(MeetInfo meet)
        {
            string my_id = Applicate.MyAccount.userId;
            if (!UIUtils.IsNull(meet.userList))
            {
                foreach (MeetUsers user in meet.userList)
                {
                    if (user.userId == my_id)
                    {
                        List<CallRecord> list = new System.Collections.Generic.List<CallRecord>();
                        List<long> removeList = new System.Collections.Generic.List<long>();
                        if (!UIUtils.IsNull(user.times))
                        {
                            foreach (var key in user.times.Keys)
                            {
                                list.Add(new CallRecord() { type = user.times[key], callTime = key });
                                removeList.Add(key);
                            }
                        }
                        if (user.callRecords != null)
                        {
                            foreach (var key in user.callRecords)
                            {
                                if (list.Contains(key))
                                {
                                    list.Remove(key);
                                    list.Add(key);
                                }
                                else
                                {
                                    list.Add(key);
                                }
                            }
                        }
                        // With no records, the method returns before adding a heading, so there is
                        // no empty section.
                        if (UIUtils.IsNull(list))
                        {
                            return;
                        }

                        // The heading uses the meeting's creation day in seconds: "today" when it
                        // is the same day as now, otherwise a month-and-day string.
                        long createTime = meet.createTime / 1000;
                        if (TimeUtils.TheSameDay(createTime, TimeUtils.CurrentTime()))
                        {
                            string str = LanguageXmlUtils.GetValue("today", "今天");
                            CreateSubtitleText(str);
                        }
                        else
                        {
                            string str = TimeUtils.FromatTime(createTime, "MM月dd日");
                            CreateSubtitleText(str);
                        }

                        // Newest call first.
                        list.Sort((x, y) => { return y.callTime.CompareTo(x.callTime); });
                        foreach (CallRecord recors in list)
                        {
                            Control recordLayout = CreateRecordLayout(recors);
                            recordLayout.Margin = new Padding(1, 0, 0, 3);
                            // Each row gets a 1 px left margin and a 3 px bottom margin;
                            // UpdateFlowlayoutSize counts these margins too.
                            flowPanel.Controls.Add(recordLayout);
                        }

                        // Stops after the current user's entry.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 呼叫记录item
        /// </summary>
        /// <param name="record">呼叫记录</param>
        /// <returns></returns>
        private Control CreateRecordLayout(CallRecord record)
        {
            //时间
            string time = TimeUtils.FromatTime(record.callTime / 1000, "HH:mm");
            // Type 2 is an incoming call that names its caller, type 1 is joining, and every other
            // value is shown as leaving.
            string text = string.Empty;
            if (record.type == 2)
            {
                text = string.Format(LanguageXmlUtils.GetValue("call_from", "{0} 来自 {1} 的呼叫"), time, record.callFromName);
            }
            else
            {
                text = String.Format("{0} {1}", time, record.type == 1 ? LanguageXmlUtils.GetValue("join_meet", "加入会议") : LanguageXmlUtils.GetValue("leave_meeting", "离开会议"));
            }

            // A rich text box is used so the caller's name can be coloured. Type 2 rows are
            // measured at 220 px wide because the name length varies and may wrap; other rows are
            // a fixed 220×26.
            RichTextBoxLinks.RichTextBoxEx tvText = BubbleLayout.BubbleUtils.CreateTextControl(this.flowPanel.BackColor);
            tvText.AutoSize = false;
            tvText.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            tvText.ForeColor = Color.FromArgb(50, 50, 51);
            tvText.Name = "tv_user1";
            if (record.type == 2)
            {
                tvText.Size = MeasureUtils.MeasureString(text, tvText.Font, 220);
            }
            else
            {
                tvText.Size = new Size(220, 26);
            }
            tvText.TabIndex = 1;
            tvText.Text = text;
            tvText.Cursor = Cursors.Hand;
            if (record.type == 2) //呼叫人高亮
            {
                // Tag holds callFromId, which Item_MouseClick reads to open that user's profile;
                // the handler is attached to MouseDown, not to click.
                HighlightText(tvText, record.callFromName);
                tvText.Tag = record.callFromId ;
                tvText.MouseDown += Item_MouseClick;
            }

            return tvText;
        }

        /// <summary>
        /// Colours only the first occurrence of the text. An empty string matches at index 0 and
        /// selects nothing.
        /// </summary>
        private void HighlightText(RichTextBox textBox, string text)
        {
            var indexof = textBox.Text.IndexOf(text);
            if (indexof > -1)
            {
                textBox.Select(indexof, text.Length);
                textBox.SelectionColor = Color.FromArgb(26, 115, 232);
            }
        }

        /// <summary>
        /// Name and Tag both hold the userId, and Item_MouseClick reads the Tag. The wheel hook
        /// lets scrolling over an avatar move the avatar strip sideways.
        /// </summary>
        public PictureBox CreateAvatarControl(MeetUsers user)
        {
            AvatarViewx avatar = new AvatarViewx();
            avatar.Name = user.userId;
            avatar.Size = new Size(26, 26);
            avatar.Margin = new Padding(0);
            avatar.Location = new Point(pl_group.Controls.Count * 27, 0);
            avatar.MouseClick += Item_MouseClick;
            avatar.Tag = user.userId;
            avatar.Cursor = Cursors.Hand;
            AvatarLoader.Instance.DisplayAvatar(user.userId, user.userName, avatar);
            AddCrlMouseWheel(avatar);
            return avatar;
        }

        private void Item_MouseClick(object sender, MouseEventArgs e)
        {
            // IsClose is false while the member form is created and filled, and is set back to
            // true afterwards.
            IsClose = false;
            // The Tag is a userId for avatars and a callFromId for call rows.
            string userId = (sender as Control).Tag.ToString();
            FrmMemberBasic frmMemberBasic = new FrmMemberBasic();
            frmMemberBasic.BandMemberData(userId);
            IsClose = true;
        }

        /// <summary>
        /// Adds an attachments section and a notes section, each only when its data is present and
        /// each under its own heading. The note label has a fixed height of 26 px.
        /// </summary>
        private void LoadFIleList(MeetInfo meet)
        {
            if (!UIUtils.IsNull(meet.files))
            {
                CreateSubtitleText("附件");
                foreach (Appendix file in meet.files)
                {
                    Control itemControl = CreateFileControl(file);
                    itemControl.Margin = new Padding(0, 0, 0, 10);
                    flowPanel.Controls.Add(itemControl);
                }
            }

            if (!UIUtils.IsNull(meet.detail))
            {
                CreateSubtitleText("备注");

                Label tvText = new Label();
                tvText.AutoSize = false;
                tvText.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
                tvText.ForeColor = Color.FromArgb(50, 50, 51);
                tvText.Name = "detail";
                tvText.Size = new Size(220, 26);
                tvText.TabIndex = 1;
                tvText.Text = meet.detail;
                tvText.Margin = new Padding(0, 0, 0, 5);
                flowPanel.Controls.Add(tvText);
            }
        }

        /// <summary>
        /// Builds one 220×26 row: an icon at x 0, the file name from x 26 (at most 165 px, with an
        /// ellipsis), and an arrow at x 210. The Appendix sits in the panel's Tag, and every part
        /// is wired to File_MouseClick, so a click anywhere on the row starts the download.
        /// </summary>
        private Control CreateFileControl(Appendix file)
        {
            PictureBox ivIcon = new PictureBox();
            ivIcon.Size = new Size(26, 26);
            ivIcon.Location = new Point(0, 0);
            ivIcon.MouseClick += File_MouseClick;
            ivIcon.Cursor = Cursors.Hand;
            ivIcon.SizeMode = PictureBoxSizeMode.StretchImage;
            FileUtils.SetImageByFileType(FileUtils.GetFileTypeByNanme(file.url), ivIcon, file.url);

            Label tvFileName = new Label();
            tvFileName.MaximumSize = new Size(165, 26);
            tvFileName.MinimumSize = new Size(0, 26);
            tvFileName.AutoEllipsis = true;
            tvFileName.AutoSize = true;
            tvFileName.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            tvFileName.ForeColor = Color.FromArgb(50, 50, 51);
            tvFileName.Location = new Point(26, 0);
            tvFileName.Text = FileUtils.GetFileName(file.name);
            tvFileName.TextAlign = ContentAlignment.MiddleCenter;
            tvFileName.MouseClick += File_MouseClick;

            PictureBox ivIconArrow = new PictureBox();
            ivIconArrow.Size = new Size(10, 10);
            ivIconArrow.SizeMode = PictureBoxSizeMode.Zoom;
            ivIconArrow.Location = new Point(210, 7);
            ivIconArrow.Cursor = Cursors.Hand;
            ivIconArrow.Image = Properties.Resources.Left_row;
            ivIconArrow.MouseClick += File_MouseClick;

            Panel panel = new Panel()
            {
                Size = new Size(220, 26),
                Controls = { ivIcon, tvFileName, ivIconArrow },
                Tag = file
            };
            panel.MouseClick += File_MouseClick;
            return panel;
        }

        private void File_MouseClick(object sender, MouseEventArgs e)
        {
            // Allows one download at a time; a second click shows a "downloading" tip and returns.
            if (isDownloading)
            {
                HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("downloading", "下载中"), true);
                return;
            }
            isDownloading = true;
            Appendix file = null;
            // The panel carries the Appendix itself, while its child controls reach it through
            // Parent.
            if (sender is Panel)
            {
                file = (sender as Panel).Tag as Appendix;
            }
            else
            {
                file = (sender as Control).Parent.Tag as Appendix;
            }
            if (file != null)
            {
                Download(file);
            }
        }

        private void Download(Appendix data)
        {
            isDownloading = true;
            // The file is saved under the app file folder with the attachment's file name. On
            // success it is opened, and the flag is cleared whatever the outcome so later clicks
            // work again.
            string savePath = AppDirectory.FileFolderPath + FileUtils.GetFileName(data.name);
            DownxLibrary.Downloader.Instance.DownUrl(data.url).SavePath(savePath).StartDown((state, path) =>
            {
                if (state)
                {
                    Help.ChatClick.OpenFile(path);
                }
                isDownloading = false;
            });
        }

        /// <summary>
        /// The designer wires btnJoin's Click to this handler.
        /// </summary>
        private void label1_Click(object sender, EventArgs e)
        {
            if (!clicked)
            {
                clicked = true;
                HttpJoinMeet(meetId);
            }
        }

        private void HttpJoinMeet(string meetId)
        {
            // Joins with no friend, the meetType stored by SetMeetingData, and true as the last
            // argument.
            MeetingManager.Instance.ShowMeetingMain((Model.Friend)null, meetType, meetId, true);
        }
        #region 鼠标上下左右滚动

        /// <summary>
        /// Subscribes the control and, recursively, all of its descendants, so the wheel works
        /// wherever the pointer sits inside an avatar.
        /// </summary>
        private void AddCrlMouseWheel(Control crl)
        {
            crl.MouseWheel += new MouseEventHandler(View_MouseWheel_Horizontal);
            AddCrlMouseWheelList(crl.Controls);
        }

        private void AddCrlMouseWheelList(Control.ControlCollection controls)
        {
            if (controls == null)
            {
                return;
            }
            foreach (Control crl in controls)
            {
                AddCrlMouseWheel(crl);
            }
        }

        /// <summary>
        /// Scrolls the avatar strip only when it is wider than pl_group. Each wheel notch moves it
        /// 40 px, clamped so X stays between -left and 0.
        /// </summary>
        private void View_MouseWheel_Horizontal(object sender, MouseEventArgs e)
        {
            if (flowLayoutPanel1.Width <= pl_group.Width)
            {
                return;
            }

            int left = flowLayoutPanel1.Width - pl_group.Width;

            int H_Offset = e.Delta > 0 ? 40 : -40;
            if (flowLayoutPanel1.Location.X + H_Offset > 0)
            {
                H_Offset = -flowLayoutPanel1.Location.X;
            }
            else if (flowLayoutPanel1.Location.X + H_Offset < -left)
            {
                // Example: a 297 px strip and a 220 px group give left = 77. At X = -60, a -40
                // step would reach -100, so the offset becomes 60 - 77 = -17 and X lands on -77.
                H_Offset = Math.Abs(flowLayoutPanel1.Location.X) - left;
            }

            ModifyLocation1(flowLayoutPanel1, H_Offset, false);
        }

        /// <summary>
        /// When abs is true, loc_x becomes the new X; otherwise it is added to the current X. The
        /// wheel handler uses the relative form.
        /// </summary>
        private void ModifyLocation1(Control control, int loc_x, bool abs = true)
        {
            Point itemPoint = control.Location;
            if (abs)
            {
                itemPoint.X = loc_x;
            }
            else
            {
                itemPoint.X += loc_x;
            }

            control.Location = itemPoint;
        }

        #endregion 鼠标上下左右滚动

        private void lab_detial_Click(object sender, EventArgs e)
        {
            // Opens the edit, cancel and share menu at the mouse position on screen.
            contextMenuStrip1.Show(Cursor.Position);
        }

        private void menu_item_edit_Click(object sender, EventArgs e)
        {
            // Fetches the meeting again as MeetInfoAdvance. If a FrmAdvanceMeet is already open,
            // it is only brought forward and does not receive the new data.
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "conference/find").AddParams("conferenceID", meetId).NoErrorTip().Build().ExecuteJson<MeetInfoAdvance>((sccess, data) =>
            {
                if (sccess)
                {
                    var meet = Applicate.GetWindow<FrmAdvanceMeet>();
                    if (meet == null)
                    {
                        meet = new FrmAdvanceMeet();
                        meet.SetModifyData(data);
                        meet.Show();
                    }
                    else
                    {
                        Applicate.FormShow(meet);
                    }
                }
            });
        }

        private void menu_item_cancel_Click(object sender, EventArgs e)
        {
            // On success only a tip is shown; this panel's texts and menu states are not
            // refreshed.
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "conference/reverse/cancel").AddParams("conferenceID", meetId).Build(false).Execute((success, result) =>
            {
                if (success)
                {
                    HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("cancellation_succeeded", "取消成功"), true);
                }
            });
        }

        private void menu_item_share_Click(object sender, EventArgs e)
        {
            // Fetches the meeting again to get its roomId, builds a share bubble from the ID,
            // title, room and converted type, and forwards it with MsgUtils.FowardMsgToFd.
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "conference/find").AddParams("conferenceID", meetId).NoErrorTip().Build().ExecuteJson<MeetInfoAdvance>((sccess, data) =>
            {
                if (sccess)
                {
                    string itemMeetID = data.meetId;
                    string itemTitle = data.title;
                    string itemRoomId = data.roomId;
                    MeetType itemType = MeetingManager.HttpTypeToMeet(data.type);

                    var item = ChatMessageManager.SendMeetShareBubble(null, itemRoomId, itemMeetID, itemTitle, itemType);
                    MsgUtils.FowardMsgToFd(item);
                }
            });
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
