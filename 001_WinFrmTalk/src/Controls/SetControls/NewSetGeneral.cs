/*
 * Runs the general settings page: account avatar and nickname, language switching, chat-record
 * export, cache size and clearing, local chat-history wiping, mass messaging, address-list
 * management, and a label colored like the background that, once revealed and double-clicked three
 * times, adds buttons for wiping encrypted colleague chats. The constructor localizes texts and
 * subscribes to nickname changes. The Load handler then measures the cache, selects the default
 * export format, reflects the configured language and asks the server whether to show the
 * concealed label. Directory sizing, cache wiping and exporting run on Task threads and return to
 * the UI thread through Invoke, while mSelectExprot links the export menu handlers to
 * ExportRecord.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;
using WinFrmTalk.View;
using Encryptx;
using System.Text;
using WinFrmTalk.Model.dao;
using System.Collections.Concurrent;

namespace WinFrmTalk.Controls.SetControls
{
    public partial class NewSetGeneral : UserControl
    {
        /// <summary>
        /// The export menu item currently checked. SelectExportMode keeps it the only checked item,
        /// and ExportRecord chooses the export path by comparing it by reference against the four
        /// menu items. Load sets it to the friends .xls item.
        /// </summary>
        private ToolStripMenuItem mSelectExprot;

        /// <summary>
        /// Hidden from the designer property grid. The owning settings form must assign it before
        /// the cache-clear or language handlers run, because they call it without a null check;
        /// btnDeleteChat_Click instead falls back to FrmMain when it is null.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public FrmSet FrmSet { get; set; }

        /// <summary>
        /// Subscribes this control to "modify_my_nickname", so a nickname changed in another window
        /// updates lblnickname without reloading the page.
        /// </summary>
        private void RegisterMessengers()
        {
            Messenger.Default.Register(this, "modify_my_nickname", new Action<string>(name =>
            {
                lblnickname.Text = name;
            }));
        }

        public NewSetGeneral()
        {
            // Must run first, because every following line touches controls that it creates.
            InitializeComponent();

            // Runs before Load, so when the Load handler copies btninputAllfriendxls.Text into
            // txtinputfile it copies the localized text that SelectExportMode later compares
            // against.
            LoadLanguageText();

            RegisterMessengers();

            // The cache measurement, the default selections and the permission request are left to
            // Load rather than run here in the constructor.
            this.Load += LayoutSetGeneral_Load;

            //修复 下拉框和输入框显示控件
            txtLanguage.pnlBg.FrameColor = Color.FromArgb(210, 210, 210);
            txtLanguage.pnlBg.MouseEnter += LblContent_MouseEnter;
            txtLanguage.lblContent.MouseEnter += LblContent_MouseEnter;
            txtLanguage.picDown.MouseEnter += LblContent_MouseEnter;
            txtLanguage.picImg.MouseEnter += LblContent_MouseEnter;

            txtLanguage.pnlBg.MouseLeave += LblContent_MouseLeave;
            txtLanguage.lblContent.MouseLeave += LblContent_MouseLeave;
            txtLanguage.picDown.MouseLeave += LblContent_MouseLeave;
            txtLanguage.picImg.MouseLeave += LblContent_MouseLeave;



            // Overrides the content label colors of both combo boxes to match the gray text used
            // by the buttons.
            txtLanguage.lblContent.ForeColor = Color.FromArgb(102, 102, 102);
            txtinputfile.lblContent.ForeColor = Color.FromArgb(102, 102, 102);
        }

        /// <summary>
        /// Shows the current account's avatar in picHead through the shared AvatarLoader and copies
        /// the nickname. After this, lblnickname follows "modify_my_nickname" messages.
        /// </summary>
        internal void LoadAvatar()
        {
            AvatarLoader.Instance.DisplayAvatar(Applicate.MyAccount.userId, Applicate.MyAccount.nickname, picHead, 0);
            lblnickname.Text = Applicate.MyAccount.nickname;
        }

        private void LblContent_MouseLeave(object sender, EventArgs e)
        {
        }

        private void LblContent_MouseEnter(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// 界面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LayoutSetGeneral_Load(object sender, EventArgs e)
        {
            // Starts the background size calculation. lblSpeace keeps its designer placeholder
            // text until that task finishes.
            ReadCacheFile();
            // Export defaults to the friends .xls format. The combo text, the checked mark and
            // mSelectExprot are set together so that all three agree from the start.
            txtinputfile.Text = btninputAllfriendxls.Text;
            btninputAllfriendxls.Checked = true;
            mSelectExprot = btninputAllfriendxls;
            // Reads the same "language" key that the three language click handlers write.
            string language = System.Configuration.ConfigurationManager.AppSettings["language"];
            // Only "zh-HK" and "en-US" have their own cases. "zh-CN", which chinese_Click writes,
            // falls to default, and so do a missing key (null) and any unknown value; each of
            // these shows and checks the simplified Chinese item.
            switch (language)
            {
                case "zh-HK":
                    txtLanguage.Text = " 中文（繁體）";
                    Fan.Checked = true;
                    break;
                case "en-US":
                    txtLanguage.Text = " English";
                    English.Checked = true;
                    break;
                default:
                    txtLanguage.Text = " 中文（简体）";
                    chinese.Checked = true;
                    break;
            }

            // Only the request's success flag decides whether BtnHideFunc stays visible; the
            // returned data is ignored. A failed request hides the label, so the secret-chat
            // buttons cannot be reached.
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "room/chekcPermission")
                                .NoErrorTip()
                                .Build(false)
                                .Execute((suss, data) =>
                                {
                                    BtnHideFunc.Visible = suss;
                                });
        }

        private void LoadLanguageText()
        {
            // When multi-language is off, the designer texts stay. Otherwise each lookup passes
            // the current text as the fallback, so a missing key leaves that control's text
            // unchanged.
            if (!Applicate.ENABLE_MULTI_LANGUAGE) return;
            //应用到设置界面
            btnmuchSend.Text = LanguageXmlUtils.GetValue("mass_msg", btnmuchSend.Text);

            //应用到设置界面
            btnDeleteCache.Text = LanguageXmlUtils.GetValue("clear_cache", btnDeleteCache.Text);

            //应用到设置界面
            btnDeleteChat.Text = LanguageXmlUtils.GetValue("clear_history", btnDeleteChat.Text);

            //应用到设置界面
            label1.Text = LanguageXmlUtils.GetValue("user_account", label1.Text);

            //应用到设置界面
            buttonEx1.Text = LanguageXmlUtils.GetValue("switch_language", buttonEx1.Text);

            //应用到设置界面
            buttonEx2.Text = LanguageXmlUtils.GetValue("export_record", buttonEx2.Text);

            //应用到设置界面
            btninputfile.Text = LanguageXmlUtils.GetValue("export", btninputfile.Text);

            //应用到设置界面
            btnEdit.Text = LanguageXmlUtils.GetValue("edit_info", btnEdit.Text);

            //应用到设置界面
            buttonEx4.Text = LanguageXmlUtils.GetValue("storage", buttonEx4.Text);

            //应用到设置界面
            buttonEx7.Text = LanguageXmlUtils.GetValue("History", buttonEx7.Text);

            btnAddressList.Text = LanguageXmlUtils.GetValue("Friend_management", btnAddressList.Text);


            // The export menu items are localized too. These texts become the combo text in
            // SelectExportMode and in Load, so combo and menu stay comparable.
            btninputAllfriendxls.Text = LanguageXmlUtils.GetValue("export_fd_history_xls", btninputAllfriendxls.Text);
            btninputAllroomxls.Text = LanguageXmlUtils.GetValue("export_gp_history_xls", btninputAllroomxls.Text);
            btninputAllfriendtxt.Text = LanguageXmlUtils.GetValue("export_fd_history_txt", btninputAllfriendtxt.Text);
            btninputAllroomtxt.Text = LanguageXmlUtils.GetValue("export_gp_history_txt", btninputAllroomtxt.Text);

        }

        /// <summary>
        /// 群发消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnmuchSend_Click(object sender, EventArgs e)
        {
            //单例校验
            FrmMassMsg massMsg = Applicate.GetWindow<FrmMassMsg>();
            // An open mass-message window takes priority: it is restored and focused, and no
            // selector opens.
            if (massMsg != null)
            {
                massMsg.WindowState = FormWindowState.Normal;
                massMsg.Activate();
                return;
            }
            //选人单例校验
            FrmTypeSelect typeSelect = Applicate.GetWindow<FrmTypeSelect>();
            // Only one friend selector may be open. An existing one is brought forward and a tip
            // explains why no new one appeared.
            if (typeSelect != null)
            {
                typeSelect.Show();
                typeSelect.BringToFront();
                Applicate.GetWindow<FrmMain>().ShowTipBox("当前已有好友选择器正在使用，请关闭后再尝试", false);
                return;
            }
            //通讯者发消息，不能发公众号
            FrmTypeSelect frmFriendSelect = new FrmTypeSelect();
            frmFriendSelect.LoadFriendsData(true, true, true, true, true);
            frmFriendSelect.FilterTalk = true;
            frmFriendSelect.Show();
            // Runs when the user confirms a selection. The selector is closed first, then the
            // mass-message window is created on the main context. The singleton check is repeated
            // there because another mass-message window could have opened while the selector was
            // in use.
            frmFriendSelect.AddConfrmListener((UserFriends) =>
            {
                HttpUtils.Instance.PopView(frmFriendSelect);
                //开始群发消息.....
                Applicate.SyncMainContext.Send((obj) =>
                {
                    //单例校验
                    FrmMassMsg massMsg1 = Applicate.GetWindow<FrmMassMsg>();
                    if (massMsg1 == null)
                    {
                        massMsg1 = new FrmMassMsg();
                        massMsg1.SetFriendList(UserFriends);
                        massMsg1.Show();
                    }
                    else
                    {
                        massMsg1.WindowState = FormWindowState.Normal;
                        massMsg1.Activate();
                    }
                }, null);
            });
        }

        private void btnAddressList_Click(object sender, EventArgs e)
        {
            FrmAddressList list = Applicate.GetWindow<FrmAddressList>();
            if (list == null)
            {
                list = new FrmAddressList();
                list.Show();
                return;
            }
            // Only a minimized window is restored, so a maximized one stays maximized before it is
            // activated.
            if (list.WindowState == FormWindowState.Minimized)
            {
                list.WindowState = FormWindowState.Normal;
            }
            list.Activate();
        }

        private void ReadCacheFile()
        {
            // The measured folder is the Downloads subfolder under AppDirectory.AppCurrentPerson.
            string path = AppDirectory.AppCurrentPerson + "Downloads\\";
            Task.Factory.StartNew(() =>
            {
                // Sizes the folder off the UI thread. Invoke then blocks the task until lblSpeace
                // shows the formatted size.
                long lenth = FileUtils.GetDirectorySize(path);
                string str = UIUtils.FromatFileSize(lenth);
                this.Invoke(new Action(() =>
                {
                    lblSpeace.Text = str;
                }));
            });
        }

        /// <summary>
        /// 清除缓存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteCache_Click(object sender, EventArgs e)
        {
            // Disabling the button blocks a second wipe until the Invoke callback below enables it
            // again.
            btnDeleteCache.Enabled = false;
            Task.Factory.StartNew(() =>
            {
                //删除下载的消息报文
                FileUtils.WipeDeleteAll();

                //清理客户端log日志
                FileUtils.ClearAppCacheFile(LogUtils.LogFolder);
                // Back on the UI thread. The label is set to "0B" without measuring the folder
                // again, and the button text is reset to the localized clear_cache text.
                this.Invoke(new Action(() =>
                {
                    btnDeleteCache.Enabled = true;
                    this.FrmSet.ShowTip(LanguageXmlUtils.GetValue("clearing_succeeded", "清除成功"), true);
                    lblSpeace.Text = "0B";
                    btnDeleteCache.Text = LanguageXmlUtils.GetValue("clear_cache", "前往清理");
                }));
            });
        }

        /// <summary>
        /// 清除聊天记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteChat_Click(object sender, EventArgs e)
        {
            // Nothing is cleared unless the user chooses OK.
            if (DialogResult.OK == MessageBox.Show(LanguageXmlUtils.GetValue("sure_to_clear", "确认清除本地所有聊天记录？"), LanguageXmlUtils.GetValue("tips", "提示"), MessageBoxButtons.OKCancel))
            {
                // FrmSchedule performs the clearing. Its Compte callback closes it and then shows
                // the success tip on FrmSet, or on FrmMain when FrmSet is null.
                var schedule = new FrmSchedule();
                schedule.ClearAllMsgRecord();
                schedule.Compte = () =>
                {
                    HttpUtils.Instance.PopView(schedule);
                    if (FrmSet != null)
                    {
                        FrmSet.ShowTip(LanguageXmlUtils.GetValue("successfully_deleted_chat_record", "删除聊天记录成功"), true);
                        return;
                    }
                    Applicate.GetWindow<FrmMain>().ShowTip(LanguageXmlUtils.GetValue("successfully_deleted_chat_record", "删除聊天记录成功"), true);
                };
            }
        }

        /// <summary>
        /// 显示语言菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtSex_Click(object sender, EventArgs e)
        {
            // Opens the language menu just under the combo, in this control's coordinates. At the
            // designer layout that is X = 227 and Y = 126 + 20 = 146.
            cmsLanguage.Show(this, txtLanguage.Location.X, txtLanguage.Location.Y + txtLanguage.Height);
        }

        private void chinese_Click(object sender, EventArgs e)
        {
            // Picking the language already shown does nothing.
            if (txtLanguage.Text == chinese.Text)
            {
                return;
            }
            // Declining the prompt leaves both the combo and the config untouched.
            if (!this.FrmSet.ShowPromptBox("更换语言需要重新登陆才能生效，是否确认更改", 10f))
            {
                return;
            }
            txtLanguage.Text = chinese.Text;
            // Writes the config key that Load reads. Because "zh-CN" has no case of its own there,
            // it reaches the default branch on the next load.
            UIUtils.ModifyAppConfigItem("language", "zh-CN");
            // After the config is written, FrmSet.btnCancel_Click is invoked directly.
            this.FrmSet.btnCancel_Click();
        }

        /// <summary>
        /// 語言繁体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Fan_Click(object sender, EventArgs e)
        {
            // Same flow as chinese_Click. The value written here, "zh-HK", has its own case in
            // Load's switch.
            if (txtLanguage.Text == Fan.Text)
            {
                return;
            }
            if (!this.FrmSet.ShowPromptBox("更换语言需要重新登陆才能生效，是否确认更改", 10f))
            {
                return;
            }
            txtLanguage.Text = Fan.Text;
            UIUtils.ModifyAppConfigItem("language", "zh-HK");
            this.FrmSet.btnCancel_Click();
        }

        /// <summary>
        /// 語言english
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void English_Click(object sender, EventArgs e)
        {
            if (txtLanguage.Text == English.Text)
            {
                return;
            }
            if (!this.FrmSet.ShowPromptBox("更换语言需要重新登陆才能生效，是否确认更改", 10f))
            {
                return;
            }
            txtLanguage.Text = English.Text;
            // "en-US" is matched by its own case in Load, which checks the English item.
            UIUtils.ModifyAppConfigItem("language", "en-US");
            this.FrmSet.btnCancel_Click();
        }

        private void txtSex_MouseEnter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            // Only one profile editor is allowed. An open one is restored and activated instead of
            // creating a second.
            FrmRegisterInfo info = Applicate.GetWindow<FrmRegisterInfo>();
            if (info == null)
            {
                FrmRegisterInfo registerInfo = new FrmRegisterInfo();
                // The window title is set after LoadShow, replacing whatever title LoadShow left.
                registerInfo.LoadShow();
                registerInfo.Text = LanguageXmlUtils.GetValue("edit_info", "编辑资料");
                return;
            }
            info.WindowState = FormWindowState.Normal;
            info.Activate();
        }

        /// <summary>
        /// 导出记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtinputfile_Click(object sender, EventArgs e)
        {
            // Opens the export menu under its combo, at (227, 182 + 20 = 202) in the designer
            // layout.
            cmsInputFile.Show(this, txtinputfile.Location.X, txtinputfile.Location.Y + txtinputfile.Height);
        }

        /// <summary>
        /// 所有群组聊天记录.xls
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btninputAllroomxls_Click(object sender, EventArgs e)
        {
            // All four export menu handlers hand the clicked item to SelectExportMode. The
            // designer wires each item's Click to its own handler, so sender is always a
            // ToolStripMenuItem.
            SelectExportMode((ToolStripMenuItem)sender);
        }
        /// <summary>
        /// 全部好友聊天记录.xls
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btninputAllfriendxls_Click(object sender, EventArgs e)
        {
            SelectExportMode((ToolStripMenuItem)sender);
        }
        /// <summary>
        /// 所有群组聊天记录.txt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btninputAllroomtxt_Click(object sender, EventArgs e)
        {
            SelectExportMode((ToolStripMenuItem)sender);
        }
        /// <summary>
        /// 全部好友聊天记录.txt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btninputAllfriendtxt_Click(object sender, EventArgs e)
        {
            SelectExportMode((ToolStripMenuItem)sender);
        }

        /// <summary>
        /// 选择想要导出的聊天记录模板
        /// </summary>
        /// <param name="menuItem"></param>
        private void SelectExportMode(ToolStripMenuItem menuItem)
        {
            // Choosing the format that is already shown is a no-op, so the check marks are left
            // alone.
            if (txtinputfile.Text.Equals(menuItem.Text)) return;

            txtinputfile.Text = menuItem.Text;

            // Unchecks the previous choice, so at most one menu item is checked at a time.
            if (mSelectExprot != null)
            {
                mSelectExprot.Checked = false;
            }

            mSelectExprot = menuItem;
            mSelectExprot.Checked = true;
        }

        /// <summary>
        /// 导出聊天记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btninputfile_Click(object sender, EventArgs e)
        {
            // btninputfile.Enabled is the in-progress flag: it is false from the start of an
            // export until the worker re-enables it, and a click during that time only shows a
            // tip.
            if (!btninputfile.Enabled)
            {
                Applicate.GetWindow<FrmMain>().ShowTipBox("聊天记录正在导出中,请稍后...", false);
                return;
            }
            FolderBrowserDialog of = new FolderBrowserDialog();
            of.Description = "请选择文件路径";
            // Cancelling the folder dialog starts nothing and leaves the button enabled.
            DialogResult result = of.ShowDialog();
            if (result == DialogResult.OK)
            {
                string personImgPath = of.SelectedPath;
                // Disabled on the UI thread before the task starts, so a click during the export
                // is caught by the check above.
                btninputfile.Enabled = false;
                Task.Factory.StartNew(() =>
                {
                    // The export and its tips run on the worker thread. Only the re-enable goes
                    // back to the UI thread through Invoke.
                    ExportRecord(personImgPath);
                    this.Invoke(new Action(() => btninputfile.Enabled = true));
                });
            }
        }

        private void ExportRecord(string personImgPath)
        {
            // A Friend holding only the current account's UserId is used as the owner for the
            // friend and group list queries.
            Friend friend = new Friend
            {
                UserId = Applicate.MyAccount.userId
            };

            // Dispatches on the checked menu item's identity, not its text. If none of the four
            // matches, nothing is exported.
            if (mSelectExprot == btninputAllfriendtxt)
            {
                List<Friend> friends = friend.GetFriendsList();
                ExportToTxt(personImgPath, friends);
            }
            else if (mSelectExprot == btninputAllroomtxt)
            {
                List<Friend> friends = friend.GetGroupsList(0);
                ExportToTxt(personImgPath, friends);
            }
            else if (mSelectExprot == btninputAllfriendxls)
            {
                List<Friend> friends = friend.GetFriendsList();
                // The isGroup flag is false for the friends workbook and true for the groups
                // workbook below; both go to ExportUtils.ExportToExcel.
                ExportToExcel(personImgPath, friends, false);
            }
            else if (mSelectExprot == btninputAllroomxls)
            {
                List<Friend> friends = friend.GetGroupsList(0);
                ExportToExcel(personImgPath, friends, true);
            }
        }

        //导出EXCEL(所有个人聊天记录|所有群聊天记录)
        private void ExportToExcel(string savePath, List<Friend> friends, bool isGroup)
        {
            // A list that IsNull reports as having no data gives the "no_data" tip instead of an
            // export.
            if (!friends.IsNull())
            {
                try
                {
                    // Any exception from the export turns into the failure tip; the exception
                    // itself is discarded.
                    ExportUtils.ExportToExcel(savePath, friends, isGroup);
                    HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("chat_record_exported_successfully", "聊天记录导出成功"), false);
                }
                catch (Exception)
                {
                    HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("failed_to_export_chat_record", "聊天记录导出失败"), false);
                }
            }
            else
            {
                HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("no_data", "暂无数据"), false);
            }
        }


        //导出TXT(所有个人聊天记录|所有群聊天记录)
        private void ExportToTxt(string savePath, List<Friend> friends)
        {
            // Same structure as ExportToExcel, but the empty case uses the "no_chat_record" tip
            // text.
            if (!friends.IsNull())
            {
                try
                {
                    ExportUtils.ExportToTxt(savePath, friends);
                    HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("chat_record_exported_successfully", "聊天记录导出成功"), false);
                }
                catch (Exception)
                {
                    HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("failed_to_export_chat_record", "聊天记录导出失败"), false);
                }
            }
            else
            {
                HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("no_chat_record", "暂无聊天记录"), false);
            }
        }


        /// <summary>
        /// The label must be double-clicked three times. At the designer size (600 by 507, label 50
        /// by 50) the first double-click moves it from (0, 0) to (0, 457), the second to (550,
        /// 457), and the third reveals the buttons. The order is fixed because each step tests the
        /// position left by the one before.
        /// </summary>
        private void BtnHideFunc_DoubleClick(object sender, EventArgs e)
        {
            if (this.BtnHideFunc.Location.Y == 0)
            {
                this.BtnHideFunc.Location = new Point(this.BtnHideFunc.Location.X, this.Height - this.BtnHideFunc.Height);
                return;
            }
            if (this.BtnHideFunc.Location.X == 0)
            {
                this.BtnHideFunc.Location = new Point(this.Width - this.BtnHideFunc.Width, this.Height - this.BtnHideFunc.Height);
                return;
            }
            Console.WriteLine("触发");
            // Hiding and disabling the label stops further double-clicks, so CreateFunctionBtn
            // runs at most once for each reveal of the label.
            this.BtnHideFunc.Enabled = false;
            this.BtnHideFunc.Visible = false;

            CreateFunctionBtn();
        }

        private void CreateFunctionBtn()
        {
            // Both buttons are placed at X 338, to the right of btnDeleteChat (Y 326) and
            // btnmuchSend (Y 371) at Y 323 and Y 368.
            BaseControls.ButtonEx buttonEx1 = new BaseControls.ButtonEx();
            buttonEx1.BackColor = System.Drawing.Color.White;
            buttonEx1.EnterColor = System.Drawing.Color.FromArgb(228, 228, 228);
            buttonEx1.FillColor = System.Drawing.Color.White;
            buttonEx1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            buttonEx1.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            buttonEx1.FrameColor = System.Drawing.Color.FromArgb(210, 210, 210);
            buttonEx1.Location = new System.Drawing.Point(338, 323);
            // ClearSecretChats_MouseClick routes on this Name. Any name other than "clear_colleague" goes to
            // ClearColleagueGroupSecretChats, so renaming either button changes which wipe runs.
            buttonEx1.Name = "clear_group";
            buttonEx1.Raduis = 3;
            buttonEx1.Size = new System.Drawing.Size(130, 21);
            buttonEx1.TabIndex = 161;
            buttonEx1.Text = "清空加密同事群聊记录";
            // Both buttons share ClearSecretChats_MouseClick, which tells them apart by Name.
            buttonEx1.MouseClick += ClearSecretChats_MouseClick;
            this.Controls.Add(buttonEx1);

            BaseControls.ButtonEx buttonEx2 = new BaseControls.ButtonEx();
            buttonEx2.BackColor = System.Drawing.Color.White;
            buttonEx2.EnterColor = System.Drawing.Color.FromArgb(228, 228, 228);
            buttonEx2.FillColor = System.Drawing.Color.White;
            buttonEx2.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            buttonEx2.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
            buttonEx2.FrameColor = System.Drawing.Color.FromArgb(210, 210, 210);
            buttonEx2.Location = new System.Drawing.Point(338, 368);
            // This name selects ClearColleagueSecretChats, which calls the friends endpoint. The string must
            // match the comparison in ClearSecretChats_MouseClick exactly.
            buttonEx2.Name = "clear_colleague";
            buttonEx2.Raduis = 3;
            buttonEx2.Size = new System.Drawing.Size(130, 21);
            buttonEx2.TabIndex = 162;
            buttonEx2.Text = "清空加密同事单聊记录";
            buttonEx2.MouseClick += ClearSecretChats_MouseClick;
            this.Controls.Add(buttonEx2);
        }

        private void ClearSecretChats_MouseClick(object sender, MouseEventArgs e)
        {
            // Modal password check. Only DialogResult.OK continues, and the typed password is
            // turned into the ciphertext that the server endpoints receive as "password".
            FrmVerfiyPwd frmVerfiyPwd = new FrmVerfiyPwd();
            frmVerfiyPwd.ShowDialog();
            if (frmVerfiyPwd.DialogResult == DialogResult.OK)
            {
                string pwd_hex = SecureChatUtil.CiphertextPwd(frmVerfiyPwd.InputPwd);
                if ((sender as BaseControls.ButtonEx).Name == "clear_colleague")
                {
                    ClearColleagueSecretChats(pwd_hex);
                }
                else
                {
                    ClearColleagueGroupSecretChats(pwd_hex);
                }
            }
        }

        private void ClearColleagueSecretChats(string pwd_hex)
        {
            // Step one clears the data on the server. When it fails, nothing is fetched and
            // nothing local is touched.
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "org/cleanFriendsSecretMsg")
                                  .AddParams("access_token", Applicate.Access_Token)
                                  .AddParams("password", pwd_hex)
                                  .Build(false)
                                  .Execute((suss, data) =>
                                   {
                                       if (suss)
                                       {
                                           // Step two fetches the employee id list as JSON. A
                                           // failed or empty result skips the local wipe and shows
                                           // no tip, even though step one has already succeeded on
                                           // the server.
                                           HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "org/employee/idlist")
                                               .AddParams("access_token", Applicate.Access_Token)
                                               .Build(false)
                                               .ExecuteJson<List<string>>((susse, datas) =>
                                               {
                                                   if (susse && !datas.IsNull<string>())
                                                   {
                                                       // Builds a prefixed, comma-terminated id list. For
                                                       // employee ids "a" and "b" it gives Prefex+"a," +
                                                       // Prefex+"b,", and the trailing comma is kept.
                                                       StringBuilder stringBuilder = new StringBuilder();
                                                       foreach (string str2 in datas)
                                                       {
                                                           stringBuilder.Append(MessageObject.Prefex);
                                                           stringBuilder.Append(str2);
                                                           stringBuilder.Append(",");
                                                       }
                                                       // Argument 0 here and 1 in ClearColleagueGroupSecretChats. Each
                                                       // value stays paired with its own server endpoint.
                                                       List<Friend> friends = FriendDao.Instance.GetEncryptFriends(0);
                                                       // Local encrypted friends are appended after the
                                                       // employee ids, so an id present in both appears
                                                       // twice in the list.
                                                       foreach (Friend friend in friends)
                                                       {
                                                           stringBuilder.Append(MessageObject.Prefex);
                                                           stringBuilder.Append(friend.UserId);
                                                           stringBuilder.Append(",");
                                                       }
                                                       string ids = stringBuilder.ToString();
                                                       // The same id string clears the stored friend
                                                       // content and then the message tables.
                                                       FriendDao.Instance.ClearEncryptFriendContent(ids);
                                                       MessageObjectDao.Instance.ClearMessageTables(ids);

                                                       // After the local wipe, listeners are told to
                                                       // refresh the chat list and close any open chat
                                                       // panels, and only then is the tip shown.
                                                       Messenger.Default.Send("1", "down_chats_compte");
                                                       Messenger.Default.Send("", "close_all_chat_message_panel");
                                                       HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("clear_complete", "清除完成"), false);
                                                   }
                                               });
                                       }
                                   });

        }

        private void ClearColleagueGroupSecretChats(string pwd_hex)
        {
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "org/destroyFlagRoomMsg")
                                  .AddParams("access_token", Applicate.Access_Token)
                                  .AddParams("password", pwd_hex)
                                  .Build(false)
                                  .Execute((suss, data) =>
                                  {
                                      // Only a successful server clear leads to the local steps.
                                      if (suss)
                                      {
                                          // The int overload runs with 1 before the encrypted
                                          // group list is read with the same value.
                                          FriendDao.Instance.ClearEncryptFriendContent(1);
                                          List<Friend> friends = FriendDao.Instance.GetEncryptFriends(1);
                                          // When that list is empty, no tables are cleared and no
                                          // completion tip appears.
                                          if (!friends.IsNull())
                                          {
                                              StringBuilder stringBuilder = new StringBuilder();
                                              foreach (Friend friend in friends)
                                              {
                                                  stringBuilder.Append(MessageObject.Prefex);
                                                  stringBuilder.Append(friend.UserId);
                                                  stringBuilder.Append(",");
                                              }
                                              // Built the same way as in
                                              // ClearColleagueSecretChats, but only from the local
                                              // group entries, without any server id list.
                                              string ids = stringBuilder.ToString();
                                              FriendDao.Instance.ClearEncryptFriendContent(ids);
                                              MessageObjectDao.Instance.ClearMessageTables(ids);

                                              Messenger.Default.Send("1", "down_chats_compte");
                                              Messenger.Default.Send("", "close_all_chat_message_panel");
                                              HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("clear_complete", "清除完成"), false);
                                          }
                                      }
                                  });

        }
    }
}
