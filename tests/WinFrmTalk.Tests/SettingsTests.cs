/*
 * Runs the settings features against a real main window. The constructor starts the test server on
 * free ports and points the program's URLs, account and token at it. It then starts the chat
 * connection and waits for authentication before showing FrmMain. Dispose closes every other form,
 * stops the connection and the server, and restores both synchronization contexts. Each test opens
 * a window the way the program does, drives private handlers through Raise, Call and Named, and
 * checks the local database, the server's store and the visible labels. Answer handles modal
 * dialogs from a timer while the blocking call runs. Store, Picture and Open supply messages,
 * images and open chats.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using ImServer;
using OfficeOpenXml;
using TestListView;
using WinFrmTalk.BubbleLayout;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Controls.CustomControls.ItemControl;
using WinFrmTalk.Controls.SetControls;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.View;
using Xunit;
using static WinFrmTalk.Tests.UiTest;
using Label = System.Windows.Forms.Label;

namespace WinFrmTalk.Tests
{
    /// <summary>
    /// The settings as the program joins them: the main window signed in as 20001 against the
    /// server replacement started here, the settings window opened as the left menu opens it, a
    /// contact chat's settings opened from the chat's title (needs a display: run under Xvfb).
    /// </summary>
    public class SettingsTests : IDisposable
    {
        private readonly Server server;
        /// <summary>
        /// Both contexts are captured before the constructor replaces them, so Dispose can put back
        /// whatever was current before.
        /// </summary>
        private readonly SynchronizationContext oldContext = SynchronizationContext.Current, oldMain = Applicate.MainContextOrNull;
        private readonly FrmMain main;
        private readonly ShowMsgPanel panel;
        /// <summary>
        /// A per-instance folder for exported workbooks and generated pictures. The Guid keeps
        /// separate instances apart.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "WinFrmTalkSettings-" + Guid.NewGuid().ToString("N"));

        public SettingsTests()
        {
            // the DAOs remember their tables for the whole run: use the data folder (and account) DaoTests made
            RuntimeHelpers.RunClassConstructor(typeof(DaoTests).TypeHandle);
            // The socket port is reserved first and then given both to the server and to the
            // program's socket settings, so the two meet. The HTTP port is reserved separately.
            int socketPort = TestPorts.Free();
            server = Server.Start(TestPorts.Free(), socketPort, "winfrmtalk-local", "users.json");
            // One WindowsForms context is installed both as this thread's context and as the
            // program's main context.
            var ui = new WindowsFormsSynchronizationContext();
            SynchronizationContext.SetSynchronizationContext(ui);
            Applicate.SyncMainContext = ui;
            // API calls and uploads both go to the test server's base URL.
            Applicate.URLDATA.data.apiUrl = Applicate.URLDATA.data.uploadUrl = server.BaseUrl;
            Applicate.URLDATA.data.socketHost = "127.0.0.1";
            Applicate.URLDATA.data.socketPort = socketPort;
            Applicate.MyAccount = new UserInfo { userId = "20001", nickname = "张三" };
            // The token is issued by the server store for 20001, so the program's requests act as
            // that user.
            Applicate.Access_Token = server.Store.NewToken("20001");
            // 李四 is stored as a normal friend, so Open("20002") finds a named contact.
            new Friend { UserId = "20002", NickName = "李四", Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            ChatMessageManager.Start();
            // The main window is built only after the connection has authenticated.
            Until(ChatMessageManager.IsAuthenticated);
            main = new FrmMain();
            main.Show();
            panel = Find<ShowMsgPanel>(main);
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // ToList copies the open forms first, because disposing a form removes it from
            // Application.OpenForms and changing a collection during enumeration would throw.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != main).ToList())
            {
                form.Dispose();
            }
            // The client connection is shut and the main window unregistered and disposed before
            // the server stops. The contexts are restored last.
            ChatMessageManager.ApplicationExit();
            Messenger.Default.Unregister(main);
            main.Dispose();
            server.Stop();
            Applicate.SyncMainContext = oldMain;
            SynchronizationContext.SetSynchronizationContext(oldContext);
        }

        [Fact]
        public void TheSettingsWindowOpensOnTheMainWindowAndMeasuresAndClearsTheCache()
        {
            // 2048 bytes in the image folder give the cache something to measure and clear.
            string cached = Path.Combine(AppDirectory.ImageFolderPath, "settings-cache.png");
            File.WriteAllBytes(cached, new byte[2048]);
            FrmSet set = OpenSettings();
            // OpenSettings centres the window on the main window, so its left edge follows that
            // formula.
            Assert.Equal(main.Left + (main.Width - set.Width) / 2, set.Left);
            Assert.Equal("张三", Named<Label>(set, "lblnickname").Text);
            // The size label is filled later, which is why the test waits for it to match the
            // downloads folder's size formatted by FromatFileSize.
            Until(() => Named<Label>(set, "lblSpeace").Text == UIUtils.FromatFileSize(FileUtils.GetDirectorySize(AppDirectory.DownloadsFolderPath)));
            // 20001 may not wipe secret chats: the hidden entry stays hidden
            Until(() => !Named<Label>(set, "BtnHideFunc").Visible);

            // After the cache is cleared the label reads 0B and the planted file is gone.
            Raise(Named<Control>(set, "btnDeleteCache"), "OnClick", EventArgs.Empty);
            Until(() => Named<Label>(set, "lblSpeace").Text == "0B");
            Assert.False(File.Exists(cached));
        }

        [Fact]
        public void ClearingTheHistoryEmptiesEveryChatAndTheOpenOne()
        {
            // 30201 is never opened and 20002 is, so clearing must empty both the database and the
            // list that is already on screen.
            Store("30201", "留下来的话", kWCMessageType.Text);
            Store("20002", "会被清除", kWCMessageType.Text);
            MessageListPanel list = Open("20002");
            Assert.NotNull(list.GetLastMessage());
            FrmSet set = OpenSettings();

            // The confirm box is answered OK. The test then waits for the FrmSchedule progress
            // window to close and for the unopened chat to be empty.
            Answer(f => f.GetType().Name == "MessageBoxForm", f => f.DialogResult = DialogResult.OK,
                () => Raise(Named<Control>(set, "btnDeleteChat"), "OnClick", EventArgs.Empty));
            Until(() => Application.OpenForms.OfType<FrmSchedule>().Count() == 0 && MessageObjectDao.Instance.GetLastMessage("30201") == null);
            Assert.Null(MessageObjectDao.Instance.GetLastMessage("20002"));
            Until(() => list.GetLastMessage() == null);
        }

        [Fact]
        public void TheLanguageSwitchIsWrittenToTheConfigAndTheNextStartShowsItsTexts()
        {
            FrmSet set = OpenSettings();
            // The English item is taken from the cmsLanguage menu held by the parent of the
            // txtLanguage control.
            ToolStripMenuItem english = ((ContextMenuStrip)Field(Named<Control>(set, "txtLanguage").Parent, "cmsLanguage")).Items.Cast<ToolStripMenuItem>().Single(i => i.Name == "English");
            try
            {
                // The restart prompt titled 提示 is confirmed, after which the settings window
                // disposes and the exe config's language setting reads en-US.
                Answer(f => f.Modal && f.Text == "提示", f => f.DialogResult = DialogResult.OK, english.PerformClick);
                Until(() => set.IsDisposed);
                Assert.Equal("en-US", ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["language"].Value);

                // the next start reads the English file that ships beside the program
                Applicate.Language = "en-US";
                // Clearing the private static texts field makes LanguageXmlUtils load again for
                // the newly set language.
                typeof(LanguageXmlUtils).GetField("texts", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
                using (var page = new NewSetGeneral())
                {
                    Assert.Equal("Mass message", Named<Control>(page, "btnmuchSend").Text);
                    Assert.Equal("Clear cache", Named<Control>(page, "btnDeleteCache").Text);
                }
            }
            finally
            {
                // Restoring zh-CN in the config file, in Applicate and in the cleared texts keeps
                // later tests on the Chinese texts even when this one fails.
                UIUtils.ModifyAppConfigItem("language", "zh-CN");
                Applicate.Language = "zh-CN";
                typeof(LanguageXmlUtils).GetField("texts", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            }
        }

        [Fact]
        public void EditingTheProfileRenamesTheAccountOnTheServerAndInTheSettingsWindow()
        {
            FrmSet set = OpenSettings();
            // The edit button opens FrmRegisterInfo. Its first text box is the nickname, which is
            // filled in only after the form opens.
            Raise(Named<Control>(set, "btnEdit"), "OnClick", EventArgs.Empty);
            FrmRegisterInfo info = Application.OpenForms.OfType<FrmRegisterInfo>().Single();
            TextBox nickname = FindAll<TextBox>(info).First();
            Until(() => nickname.Text == "张三");
            nickname.Text = "张三丰";
            // Saving with the form's single button renames the account on the server, in
            // MyAccount, in the settings label and in the main window's name label.
            Raise(FindAll<BaseControls.ButtonEx>(info).Single(), "OnClick", EventArgs.Empty);
            Until(() => info.IsDisposed);
            Assert.Equal("张三丰", server.Store.FindUser("20001").nickname);
            Assert.Equal("张三丰", Applicate.MyAccount.nickname);
            Assert.Equal("张三丰", Named<Label>(set, "lblnickname").Text);
            Assert.Equal("张三丰", Field<Label>(main, "lblName").Text);
        }

        [Fact]
        public void FriendManagementListsTheFriendsAndSendsAMassMessageToTheTickedOnes()
        {
            new Friend { UserId = "30231", NickName = "管理甲", Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            // the pointer off the rows: a row's hover shows and hides its parts
            Cursor.Position = new Point(Screen.PrimaryScreen.Bounds.Right - 1, Screen.PrimaryScreen.Bounds.Bottom - 1);
            FrmSet set = OpenSettings();
            Raise(Named<Control>(set, "btnAddressList"), "OnClick", EventArgs.Empty);
            FrmAddressList list = Application.OpenForms.OfType<FrmAddressList>().Single();
            // Pump lets the list window create its rows before they are collected.
            Pump();
            List<AddressListItem> rows = FindAll<AddressListItem>(list).ToList();
            Assert.Contains(rows, r => r.ItemData.UserId == "20002");
            FindAll<TextBox>(list).First().Text = "管理";
            // The filter text hides every row whose friend does not match, so only 30231 (管理甲)
            // stays visible.
            Assert.Equal(new[] { "30231" }, rows.Where(r => r.Visible).Select(r => r.ItemData.UserId));

            // Clicking the row ticks it. The list's single button then opens the mass message
            // window, which names the ticked friend.
            Raise(rows.Single(r => r.ItemData.UserId == "30231"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            Raise(FindAll<BaseControls.ButtonEx>(list).Single(), "OnClick", EventArgs.Empty);
            FrmMassMsg mass = Application.OpenForms.OfType<FrmMassMsg>().Single();
            Assert.Contains(FindAll<Label>(mass), l => l.Text == "管理甲");
        }

        [Fact]
        public void AnExportOpensAsAWorkbookAndATextFileWithTheChatsMessages()
        {
            // The friend's nickname holds characters Excel forbids in sheet names, and the room's
            // id is 32 characters long.
            new Friend { UserId = "30211", NickName = "导:出/测[试]", Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            var room = new Friend { UserId = "0123456789abcdef0123456789abcdef", NickName = "导出群", IsGroup = 1 };
            // Times 100, 200 and 300 fix the order of the three messages.
            Store("30211", "你好", kWCMessageType.Text, 100);
            Store("30211", "http://127.0.0.1/a.png", kWCMessageType.Image, 200);
            Store("30211", "http://127.0.0.1/b.zip", kWCMessageType.File, 300);
            Store(room.UserId, "群里的话", kWCMessageType.Text, 400);

            // The combined workbook is named after the account's nickname. Each chat gets a sheet
            // named by its id, and the room's 32-character id is cut to Excel's 31-character
            // limit.
            ExportUtils.ExportToExcel(folder, new List<Friend> { FriendDao.Instance.GetByUserId("30211"), room }, false);
            using (var package = new ExcelPackage(new FileInfo(Path.Combine(folder, "张三与好友的聊天记录.xlsx"))))
            {
                Assert.Equal(new[] { "30211", "0123456789abcdef0123456789abcde" }, package.Workbook.Worksheets.Select(s => s.Name));
                ExcelWorksheet sheet = package.Workbook.Worksheets["30211"];
                Assert.Equal(new[] { "时间", "发送者", "内容", "类型" }, Enumerable.Range(1, 4).Select(c => sheet.Cells[1, c].Text));
                var rows = Enumerable.Range(2, 3).Select(r => sheet.Cells[r, 3].Text + "|" + sheet.Cells[r, 4].Text).ToList();
                // Rows run newest first (file at 300, image at 200, text at 100) with the type
                // written in words.
                Assert.Equal(new[] { "http://127.0.0.1/b.zip|文件", "http://127.0.0.1/a.png|图片", "你好|文本" }, rows);
                // The time cell holds a number that, read back as an OLE Automation date, formats
                // to the same text as FromatTime gives for 300.
                Assert.Equal(TimeUtils.FromatTime(300, "yyyy-MM-dd HH:mm:ss"), DateTime.FromOADate((double)sheet.Cells[2, 1].Value).ToString("yyyy-MM-dd HH:mm:ss"));
                Assert.Equal("群里的话", package.Workbook.Worksheets[2].Cells[2, 3].Text);
            }

            // one chat to its own workbook, its sheet named after the friend as EPPlus allows
            ExportUtils.ExportToExcel(folder, FriendDao.Instance.GetByUserId("30211"));
            using (var package = new ExcelPackage(new FileInfo(Directory.GetFiles(folder, "张三与导*.xlsx").Single())))
            {
                // Each of ':', '/', '[' and ']' in the nickname becomes '_'.
                Assert.Equal("导_出_测_试_", package.Workbook.Worksheets.Single().Name);
                // Here the text message, the oldest of three, sits in row 4 and row 5 is empty, so
                // this workbook holds only this chat's three messages.
                Assert.Equal("你好", package.Workbook.Worksheets[1].Cells[4, 3].Text);
                Assert.Null(package.Workbook.Worksheets[1].Cells[5, 3].Value);
            }

            ExportUtils.ExportToTxt(folder, new List<Friend> { FriendDao.Instance.GetByUserId("30211") });
            // The text export has three lines. The third is "sender(time):content" for the text
            // message sent at 100.
            string[] lines = File.ReadAllLines(Directory.GetFiles(folder, "张三与导*.txt").Single());
            Assert.Equal(3, lines.Length);
            Assert.Equal("30211(" + TimeUtils.FromatTime(100, "yyyy-MM-dd HH:mm:ss") + "):你好", lines[2]);
        }

        [Fact]
        public void TheHiddenWipeAsksThePasswordThenClearsTheSecretGroupChats()
        {
            // The wipe password is stored as the MD5 hex of "secret".
            server.Store.WipePasswords["20001"] = SettingsApi.Md5Hex("secret");
            // The room is written under the store's Sync lock, the same lock the label setup below
            // takes.
            lock (server.Store.Sync)
            {
                server.Store.Rooms["secret1"] = new Room { id = "s1", jid = "secret1", name = "密群", userId = "20001", isSecretGroup = 1, members = { new Member { userId = "20001", role = 1 } } };
            }
            new Friend { UserId = "secret1", NickName = "密群", IsGroup = 1, IsSecretGroup = 1, Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            Store("secret1", "机密", kWCMessageType.Text);
            Store("30221", "普通", kWCMessageType.Text);
            FrmSet set = OpenSettings();
            Label hidden = Named<Label>(set, "BtnHideFunc");
            // The hidden entry is visible here, where a wipe password exists for 20001, unlike in
            // the first test.
            Until(() => hidden.Visible);
            // The hidden label is double-clicked three times before the clear_group control is
            // looked up.
            for (int i = 0; i < 3; i++)
            {
                Raise(hidden, "OnDoubleClick", EventArgs.Empty);
            }
            Control wipe = Named<Control>(set, "clear_group");

            // a wrong password changes nothing
            Answer(f => f is FrmVerfiyPwd, f => { ((FrmVerfiyPwd)f).InputPwd = "wrong"; f.DialogResult = DialogResult.OK; },
                () => Raise(wipe, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)));
            // Pump runs any queued work before the check that the wrong password wiped nothing.
            Pump();
            Assert.NotNull(MessageObjectDao.Instance.GetLastMessage("secret1"));

            Answer(f => f is FrmVerfiyPwd, f => { ((FrmVerfiyPwd)f).InputPwd = "secret"; f.DialogResult = DialogResult.OK; },
                () => Raise(wipe, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)));
            Until(() => MessageObjectDao.Instance.GetLastMessage("secret1") == null);
            // Only the secret group's messages are wiped; the ordinary chat with 30221 keeps its
            // message.
            Assert.NotNull(MessageObjectDao.Instance.GetLastMessage("30221"));
        }

        [Fact]
        public void TheChatTitleOpensTheContactsSettingsWhoseSwitchesReachTheServerAndTheList()
        {
            // two recent chats, 20003's the newer
            new Friend { UserId = "20002", NickName = "李四", Content = "设置前", LastMsgTime = TimeUtils.CurrentTimeDouble() - 60, Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            new Friend { UserId = "20003", NickName = "王五", Content = "更新", LastMsgTime = TimeUtils.CurrentTimeDouble(), Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            Store("20002", "设置前", kWCMessageType.Text);
            lock (server.Store.Sync)
            {
                // The label exists both on the server, written under the store's lock, and
                // locally. The local copy is deleted only after the settings panel has shown 同学.
                server.Store.LabelsOf("20001").Add(new ContactLabel { groupId = "set-label", groupName = "同学", userIds = { "20002" } });
            }
            FriendLabelDao.Instance.AddFriendLabel(new FriendLabel { groupId = "set-label", groupName = "同学", userIdList = "[20002]" });
            MessageListPanel list = Open("20002");
            // The visible ··· label in the chat's title opens the contact's settings window.
            Label entry = FindAll<Label>(panel).Single(l => l.Text == "···" && l.Visible);
            Raise(entry, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            FrmSingleSet set = Application.OpenForms.OfType<FrmSingleSet>().Single();
            set.IsClose = false;
            List<USEToggle> toggles = FindAll<USEToggle>(set).ToList();
            Assert.Equal("同学", Field<Label>(Find<USESingleSet>(set), "lblLabels").Text);
            FriendLabelDao.Instance.DeleteLabelById("set-label");

            // The first two toggles set the local record's TopTime above 0 and Nodisturb to 1. On
            // the server they set openTopChatTime and offlineNoPushMsg, and pinning moves 20002 to
            // the top of the recent list ahead of the newer 20003.
            Raise(toggles[0], "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            Raise(toggles[1], "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            Until(() => FriendDao.Instance.GetByUserId("20002").TopTime > 0 && FriendDao.Instance.GetByUserId("20002").Nodisturb == 1);
            Assert.Equal(1, server.Store.ChatSettingsOf("20001", "20002").offlineNoPushMsg);
            Assert.True(server.Store.ChatSettingsOf("20001", "20002").openTopChatTime > 0);
            Until(() => new Friend().GetRecentList().First().UserId == "20002");

            // the watermark 20002 shows this chat is drawn on its list when it opens
            server.Store.ChatSettingsOf("20002", "20001").chatWaterMark = "李四的水印";
            Open("20003");
            Open("20002");
            Until(() => (string)Field(Find<SuperListView>(list), "mark_text") == "李四的水印");

            // Clearing from the contact's settings, once confirmed, empties the stored chat and
            // the open list.
            Answer(f => f.Modal && f.Text == "提示", f => f.DialogResult = DialogResult.OK,
                () => Raise(FindAll<Label>(set).Single(l => l.Text == "清空聊天记录"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)));
            Assert.Null(MessageObjectDao.Instance.GetLastMessage("20002"));
            Until(() => list.GetLastMessage() == null);
        }

        [Fact]
        public void ABackgroundMustFitBothSidesAndIsDrawnOnTheOpenChat()
        {
            MessageListPanel list = Open("20002");
            SuperListView view = Find<SuperListView>(list);
            // The background is stored under the key made of the user's id, ChatBg and the
            // contact's id. Deleting it first starts from no background.
            string key = "20001_ChatBg_20002";
            LocalDataUtils.DeleteData(key);
            // Each of these sizes is refused: the chooser stays open and nothing is stored.
            foreach (Size size in new[] { new Size(600, 300), new Size(400, 600), new Size(1200, 700), new Size(900, 900) })
            {
                var refused = new FrmSetChatBg { UserId = "20002" };
                refused.Show();
                refused.ChooseFile(Picture(size));
                Assert.False(refused.IsDisposed);
                Assert.Null(LocalDataUtils.GetStringData(key));
                refused.Close();
            }
            string fits = Picture(new Size(800, 600));
            var chooser = new FrmSetChatBg { UserId = "20002" };
            chooser.Show();
            // An 800x600 picture is accepted. The chooser closes, the path is stored under the
            // key, and the open chat's list view takes an 800-wide background.
            chooser.ChooseFile(fits);
            Assert.True(chooser.IsDisposed);
            Assert.Equal(fits, LocalDataUtils.GetStringData(key));
            Until(() => view.BackgroundImage?.Width == 800);

            var restore = new FrmSetChatBg { UserId = "20002" };
            restore.Show();
            // Restore deletes the stored key, and the list view falls back to a background 1 pixel
            // wide.
            Raise(FindAll<BaseControls.ButtonEx>(restore).Single(b => b.Name == "btnRestore"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            Assert.Null(LocalDataUtils.GetStringData(key));
            Until(() => view.BackgroundImage?.Width == 1);
        }

        [Fact]
        public void AWatermarkHasAtMostFifteenCharactersAndItsPreviewDrawsIt()
        {
            Friend friend = FriendDao.Instance.GetByUserId("20002");
            var confirmed = new List<string>();
            var frm = new FrmWaterMarkSet { friend = friend, OnConfirm = confirmed.Add };
            frm.Show();
            TextBox box = FindAll<TextBox>(frm).Single();
            // Sixteen characters are refused: nothing is passed to OnConfirm and the error tip
            // turns red.
            box.Text = new string('水', 16);
            Raise(Named<Control>(frm, "btnConfirm"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            Assert.Empty(confirmed);
            Assert.Equal(Color.Red, Named<Control>(frm, "err_tip").ForeColor);

            // Fifteen characters with spaces around them: the preview draws the trimmed text, and
            // the friend's MeShowWaterMark stays null because previewing saves nothing.
            box.Text = " " + new string('印', 15) + " ";
            Raise(Named<Control>(frm, "buttonEx2"), "OnClick", EventArgs.Empty);
            FrmChatmarkPreview preview = Application.OpenForms.OfType<FrmChatmarkPreview>().Single();
            Assert.Equal(new string('印', 15), (string)Field(Find<SuperListView>(preview), "mark_text"));
            Assert.Null(friend.MeShowWaterMark);

            Raise(Named<Control>(frm, "btnConfirm"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
            // Confirming passes the trimmed text to OnConfirm exactly once and closes the form.
            Assert.Equal(new[] { new string('印', 15) }, confirmed);
            Assert.True(frm.IsDisposed);
        }

        /// <summary>Opens the settings window as the main window's left menu does.</summary>
        private FrmSet OpenSettings()
        {
            var set = new FrmSet();
            // The window is centred on the main window on both axes before it is shown.
            set.Location = new Point(main.Location.X + (main.Width - set.Width) / 2, main.Location.Y + (main.Height - set.Height) / 2);
            set.Show();
            Pump();
            return set;
        }

        private MessageListPanel Open(string jid)
        {
            // A jid without a stored friend opens with a Friend whose nickname is the jid. The
            // test waits until the panel targets that jid and returns its list control.
            Find<RecentListLayout>(main).OpenChat(FriendDao.Instance.GetByUserId(jid) ?? new Friend { UserId = jid, NickName = jid });
            Until(() => panel.ChooseTarget?.UserId == jid);
            Pump();
            return (MessageListPanel)panel.listControl;
        }

        private static void Store(string chat, string content, kWCMessageType type, double timeSend = 0)
        {
            new MessageObject
            {
                // A timeSend of 0 means now. The message is stored as an incoming one from the
                // chat to 20001, already marked sent and read.
                messageId = Guid.NewGuid().ToString("N"), type = type, content = content, timeSend = timeSend > 0 ? timeSend : TimeUtils.CurrentTimeDouble(),
                fromUserId = chat, FromId = chat, fromUserName = chat, toUserId = "20001", ToId = "20001", isSend = 1, isRead = 1
            }.InsertData();
        }

        private string Picture(Size size)
        {
            // Each picture is a blank PNG in the test folder, named after its size.
            string path = Path.Combine(folder, size.Width + "x" + size.Height + ".png");
            using (var bitmap = new Bitmap(size.Width, size.Height))
            {
                bitmap.Save(path, ImageFormat.Png);
            }
            return path;
        }

        /// <summary>Runs action; the first open form that match picks is answered while it runs (a modal dialog).</summary>
        private static void Answer(Func<Form, bool> match, Action<Form> answer, Action action)
        {
            // This WinForms timer ticks on the UI thread even while action blocks in a modal loop.
            // It stops before answering, so a matched form is answered once. It is disposed in
            // finally even if no form ever matched or action threw.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form != null)
                {
                    timer.Stop();
                    answer(form);
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
        }

        private static T Named<T>(Control root, string name) where T : Control
        {
            // The search covers every nested control. Single throws when no control or more than
            // one has the name.
            return (T)root.Controls.Find(name, true).Single();
        }
    }
}
