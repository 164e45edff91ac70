/*
 * Tests for the net-disk window, each driving it through its real controls against a fresh
 * replacement server on free ports, with the program's global settings pointed at that server. The
 * constructor saves the static state it overwrites (synchronization context, main context, running
 * flag) and Dispose puts it back after closing every disk-related window, cancelling hung
 * downloads and stopping the server. Tests switch user with SignIn, open a window with Open, and
 * reach private controls and handlers by name through Field, Named and Raise. Modal prompts are
 * answered by Answer, which has to be armed before the click that shows them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using ImServer;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Deskpan;
using WinFrmTalk.Deskpan.Domain;
using WinFrmTalk.Deskpan.Items;
using WinFrmTalk.Deskpan.Pages;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using Xunit;
using static WinFrmTalk.Tests.UiTest;

namespace WinFrmTalk.Tests
{
    /// <summary>
    /// The net disk as the program opens it (FrmDeskpan on the user's drive) against the server
    /// replacement started here; clicks are raised on the controls, dialogs are answered as a user
    /// would (needs a display: run under Xvfb).
    /// </summary>
    public class NetDiskTests : IDisposable
    {
        /// <summary>
        /// A separate server instance for each test instance; it is stopped in Dispose, and its
        /// Store is read directly to check what the client sent.
        /// </summary>
        private readonly Server server;
        /// <summary>
        /// Kept as a field because the same port goes both to Server.Start and into
        /// Applicate.URLDATA, so the client's socket reaches this server.
        /// </summary>
        private readonly int socketPort = TestPorts.Free();
        /// <summary>
        /// Captured before the constructor replaces them, so Dispose can restore the previous
        /// context for whatever runs on this thread next.
        /// </summary>
        private readonly SynchronizationContext oldContext = SynchronizationContext.Current, oldMain = Applicate.MainContextOrNull;
        private readonly bool oldRunning = Program.IsRuning;
        /// <summary>
        /// A unique temporary folder per test instance; NewFile and the folder-upload test write
        /// their local files under it.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "disk-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Each URL handed out by Stalled is recorded here so Dispose can cancel its download.
        /// </summary>
        private readonly List<string> stalled = new List<string>();
        /// <summary>
        /// Filled by OnUiError; Dispose lets the test pass only if every collected exception is a
        /// Win32Exception.
        /// </summary>
        private readonly List<Exception> uiErrors = new List<Exception>();
        /// <summary>
        /// Created lazily by Stalled and shared by all stalled downloads of one test; null when no
        /// test needed it.
        /// </summary>
        private TcpListener stall;
        /// <summary>
        /// Set only by tests that start ChatMessageManager, so Dispose shuts chat down only when it
        /// was started.
        /// </summary>
        private bool chatStarted;

        public NetDiskTests()
        {
            // RuntimeHelpers runs a static constructor at most once, so this forces DaoTests'
            // static setup to be in place before anything below touches the local store, whichever
            // test class ran first.
            RuntimeHelpers.RunClassConstructor(typeof(DaoTests).TypeHandle);
            // Both ports are fresh free ports; only the socket port is kept, because the API
            // address is read back through server.BaseUrl.
            server = Server.Start(TestPorts.Free(), socketPort, "winfrmtalk-local", "users.json");
            // Work the program posts to its main context then runs on this test thread whenever
            // messages are pumped, which is what the Until and Raise helpers rely on.
            var ui = new WindowsFormsSynchronizationContext();
            SynchronizationContext.SetSynchronizationContext(ui);
            Applicate.SyncMainContext = ui;
            // API calls and uploads both go to the replacement server, so uploaded files land in
            // its Store.
            Applicate.URLDATA.data.apiUrl = Applicate.URLDATA.data.uploadUrl = server.BaseUrl;
            Applicate.URLDATA.data.socketHost = "127.0.0.1";
            Applicate.URLDATA.data.socketPort = socketPort;
            Program.IsRuning = true;
            // a downloaded file is opened; this machine may have no program for it
            Application.ThreadException += OnUiError;
            // Created before SignIn and before any test calls NewFile, which makes subfolders
            // inside it.
            Directory.CreateDirectory(dir);
            // Every test starts signed in as 20001; tests that need another user call SignIn
            // again.
            SignIn("20001");
        }

        public void Dispose()
        {
            // Stalled downloads are cancelled before the listener stops, so no transfer is left
            // waiting on a socket that is being closed.
            foreach (string url in stalled)
            {
                // Get can return null for a URL that never entered the downloader, such as the
                // download the full queue refuses in the twenty-item test; the null-conditional
                // skips it.
                DownxLibrary.Downloader.Instance.Get(url)?.Cancel();
            }
            stall?.Stop();
            // ToList takes a snapshot, because closing a form removes it from
            // Application.OpenForms and would change the collection while it is being enumerated.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f is FrmDeskpan || f is View.FrmGroupFileList || f is FrmSuspension || f is FrmFriendSelect || f is PanFIleMenu).ToList())
            {
                if (form is FrmBase closing)
                {
                    closing.isClosed = true; // no "still uploading?" question
                }
                form.Close();
                // Close alone leaves the handle and child controls alive; Dispose releases them
                // before the next test builds new windows.
                form.Dispose();
            }
            Application.ThreadException -= OnUiError;
            if (chatStarted)
            {
                // Only after ChatMessageManager.Start; calling it in the other tests would act on
                // a manager that was never started.
                ChatMessageManager.ApplicationExit();
            }
            server.Stop();
            Program.IsRuning = oldRunning;
            Applicate.SyncMainContext = oldMain;
            SynchronizationContext.SetSynchronizationContext(oldContext);
            // Checked last, after all state is restored, so a failing assertion cannot skip the
            // cleanup above.
            Assert.All(uiErrors, e => Assert.IsType<System.ComponentModel.Win32Exception>(e));
        }

        [Fact]
        public void TheDriveShowsItsCapacityBrowsesFoldersByItsCrumbsAndSwitchesToTheOrganisation()
        {
            // A new personal drive is empty, so the usage label reads zero bytes out of the
            // drive's quota.
            FrmDeskpan window = Open();
            Assert.Equal("0B/1.0GB", Named<Label>(window, "label8").Text);
            PanLayoutMain main = Find<PanLayoutMain>(window);
            DeskpanMainLayout layout = Find<DeskpanMainLayout>(window);
            // With true the new folder is also entered, which is why the last crumb becomes its
            // name; a is taken while A is open.
            layout.HttpCreateFloder("A", true);
            Until(() => Folder(main) == "A");
            string a = main.FloderId;
            layout.HttpCreateFloder("B", true);
            Until(() => Folder(main) == "B");
            Assert.Equal(new[] { "文件", "A", "B" }, Crumbs(main).Select(c => c.Text));
            // A crumb's Name holds the folder id and its Text the folder name, so crumb 1 points
            // at A.
            Assert.Equal(a, Crumbs(main)[1].Name);

            // Clicking a middle crumb goes back to that folder and drops the crumbs after it,
            // leaving root and A.
            Raise(Crumbs(main)[1], "OnMouseClick", Mouse(MouseButtons.Left));
            Until(() => Tiles(main).Select(t => t.ItemData.name).SequenceEqual(new[] { "B" }));
            Assert.Equal(a, main.FloderId);
            Assert.Equal(2, Crumbs(main).Count);

            // The switch button moves from the personal drive to the organisation drive, which has
            // its own quota and starts with a single team-folder tile of category 3.
            Raise(Field<PictureBox>(layout, "btnSwitch"), "OnClick", EventArgs.Empty);
            Until(() => Tiles(main).Any(t => t.ItemData.name == "公共文件"));
            Assert.Equal(1, layout.PanType);
            Assert.Equal("组织网盘", Named<Label>(window, "tvTypeName").Text);
            Until(() => Named<Label>(window, "label8").Text == "0B/10.0GB");
            Assert.Equal(3, Tiles(main).Single().ItemData.category);
        }

        [Fact]
        public void AFileUploadedInOneClientIsDownloadedInAnother()
        {
            FrmDeskpan window = Open();
            DeskpanMainLayout layout = Find<DeskpanMainLayout>(window);
            PanLayoutMain main = Find<PanLayoutMain>(window);
            // The team folder in the organisation drive is shared, so a file uploaded there by
            // 20001 can be listed and downloaded by 20002 below.
            Raise(Field<PictureBox>(layout, "btnSwitch"), "OnClick", EventArgs.Empty);
            EnterTeamFolder(main);
            // One file of 100 bytes and one of 6 MiB, so the two take different download routes.
            string small = NewFile("notes.txt", 100), large = NewFile("movie.bin", 6 * 1024 * 1024);
            Upload(layout, small);
            Upload(layout, large);
            // 6,291,456 plus 100 bytes formats as 6.0MB against the organisation quota, so this
            // confirms both uploads were counted.
            Until(() => Named<Label>(window, "label8").Text == "6.0MB/10.0GB");
            window.Close();

            // Same process, same server: only the account and token change, and a new window is
            // opened for the second user.
            SignIn("20002");
            window = Open();
            layout = Find<DeskpanMainLayout>(window);
            main = Find<PanLayoutMain>(window);
            Raise(Field<PictureBox>(layout, "btnSwitch"), "OnClick", EventArgs.Empty);
            EnterTeamFolder(main);
            Until(() => Tiles(main).Count == 2);
            // a small file comes at once, a large one through the transfer list
            Raise(Tiles(main).Single(t => t.ItemData.name == Path.GetFileName(small)), "OnMouseClick", Mouse(MouseButtons.Left));
            Raise(Tiles(main).Single(t => t.ItemData.name == Path.GetFileName(large)), "OnMouseClick", Mouse(MouseButtons.Left));
            string got = AppDirectory.FileFolderPath + Path.GetFileName(small), gotLarge = AppDirectory.FileFolderPath + Path.GetFileName(large);
            // A click on a file tile downloads it into AppDirectory.FileFolderPath under its own
            // name; both files are compared byte for byte against the originals.
            Until(() => File.Exists(got) && File.Exists(gotLarge));
            Assert.Equal(File.ReadAllBytes(small), File.ReadAllBytes(got));
            Assert.Equal(File.ReadAllBytes(large), File.ReadAllBytes(gotLarge));
            // Waiting for an empty transfer list shows the large file's row was removed once it
            // finished.
            Until(() => TransRows(window).Count == 0);
        }

        [Fact]
        public void AFolderIsUploadedWithItsFilesAndAFolderIsCreated()
        {
            FrmDeskpan window = Open();
            DeskpanMainLayout layout = Find<DeskpanMainLayout>(window);
            PanLayoutMain main = Find<PanLayoutMain>(window);
            string folder = Path.Combine(dir, "photos");
            // Three files, one of them in a subfolder, so the test can show which level of the
            // tree gets uploaded.
            Directory.CreateDirectory(Path.Combine(folder, "inner"));
            File.WriteAllText(Path.Combine(folder, "a.txt"), "a");
            File.WriteAllText(Path.Combine(folder, "b.txt"), "bb");
            File.WriteAllText(Path.Combine(folder, "inner", "c.txt"), "c");
            // Creates a folder named after the directory and uploads its files into it.
            layout.HttpCreateFloderAndUpload(new DirectoryInfo(folder));
            Until(() => Tiles(main).Any(t => t.ItemData.name == "photos") && TransRows(window).Count == 0);
            Disk disk = server.Store.DiskOf("20001", 0, "");
            string photos = disk.Items.Values.Single(i => i.name == "photos").id;
            // The tile and the empty transfer list can show up before the server marks both files
            // confirmed, so the count is waited for separately.
            Until(() => disk.Items.Values.Count(i => i.pid == photos && i.Confirmed) == 2);
            // Only the top-level files become children of photos; neither inner nor c.txt is among
            // them.
            Assert.Equal(new[] { "a.txt", "b.txt" }, disk.Items.Values.Where(i => i.pid == photos).Select(i => i.name).OrderBy(n => n));

            // Opens the create-folder dialog non-modally, so it can be filled in and confirmed
            // directly without Answer.
            layout.ClickCreateFloder();
            FrmCreateFloder create = Applicate.GetWindow<FrmCreateFloder>();
            Field<TextBox>(create, "txtName").Text = "plans";
            Raise(create, "Confirm");
            Until(() => Folder(main) == "plans");
            // The root folder's pid is the empty string, so this shows the new folder was created
            // at the drive's root.
            Assert.Equal("", disk.Items.Values.Single(i => i.name == "plans").pid);
        }

        [Fact]
        public void TheTransferListPausesResumesDeletesAndAdvancesPastAFailedDownload()
        {
            FrmDeskpan window = Open();
            PanLayoutTrans trans = Find<PanLayoutTrans>(window);
            // the first row fails at once, five more hang on a server that never answers
            trans.PushDownloadTask(new PanDataInfo { id = "fail", fullUrl = "http://127.0.0.1:" + TestPorts.Free() + "/x.bin", name = "x.bin", size = 10 });
            for (int i = 0; i < 5; i++)
            {
                trans.PushDownloadTask(Stalled("s" + i));
            }
            List<PanItemTrans> rows = TransRows(window);
            // Five transfers run together; the sixth waits until a slot frees.
            Assert.Equal(5, rows.Count(r => r.Uploading));
            Assert.True(rows[5].Waiting);
            // The failed first row gives up its slot, so the waiting sixth row starts without
            // anything else happening.
            Until(() => rows[5].Uploading);
            Assert.Contains("下载错误", Field<Label>(rows[0], "tvState").Text);
            // The list panel's height is kept at the sum of its rows' heights, six rows here.
            Assert.Equal(rows.Sum(r => r.Height), Field<FlowLayoutPanel>(trans, "flowLayoutPanel1").Height);
            // The tab count covers only the five unfinished transfers, not the failed one.
            Assert.Equal(5, Field<PanTabItem>(Find<DeskpanMainLayout>(window), "panTabItem2").UnCount);

            // Pausing one row first means pause-all below has to handle a row that is already
            // paused.
            rows[1].PauseTask();
            Assert.True(rows[1].Pauseing);
            // Pause-all stops every running row and swaps in the start-all label.
            Raise(Field<Label>(trans, "btnPause2"), "OnClick", EventArgs.Empty);
            Assert.Empty(rows.Where(r => r.Uploading));
            Assert.True(Field<Label>(trans, "btnUpload2").Visible);
            // "upload all" resumes paused downloads as downloads
            Raise(Field<Label>(trans, "btnUpload2"), "OnClick", EventArgs.Empty);
            // Row 0 failed and stays out; the five others all run again as downloads, filling the
            // five slots exactly.
            Assert.True(rows.Skip(1).All(r => r.Uploading && r.isDownLoad));

            // Deleting the failed row removes it with a single click.
            Raise(Field<PictureBox>(rows[0], "btnDeletion"), "OnMouseClick", Mouse(MouseButtons.Left));
            // On a running row the first delete click only pauses it; the second click removes it,
            // leaving four of the six rows.
            Raise(Field<PictureBox>(rows[2], "btnDeletion"), "OnMouseClick", Mouse(MouseButtons.Left));
            Assert.True(rows[2].Pauseing);
            Raise(Field<PictureBox>(rows[2], "btnDeletion"), "OnMouseClick", Mouse(MouseButtons.Left));
            Assert.Equal(4, TransRows(window).Count);
        }

        [Fact]
        public void TheFileMenuRenamesShowsDetailsDeletesAndFindsFiles()
        {
            FrmDeskpan window = Open();
            DeskpanMainLayout layout = Find<DeskpanMainLayout>(window);
            PanLayoutMain main = Find<PanLayoutMain>(window);
            Upload(layout, NewFile("report.pdf", 2048));
            Upload(layout, NewFile("draft.txt", 10));
            Upload(layout, NewFile("old.txt", 10));
            // Uploads go into the open folder but the tile list does not refresh by itself, so it
            // is reloaded here.
            main.RefreshCurrentData();
            Until(() => Tiles(main).Count == 3);

            PanFIleMenu menu = Menu(main, "report.pdf");
            // The right-click menu for an own file in the personal drive has these five entries,
            // in this order.
            Assert.Equal(new[] { "下载", "查看详情", "转发副本", "重命名", "删除" }, Field<FlowLayoutPanel>(menu, "flowLayoutPanel1").Controls.Cast<RecentMenuItem>().Select(i => i.LblName));
            // Armed before the click, because the rename prompt is modal and the click does not
            // return until the prompt closes.
            Answer<FrmRenamePrompt>(f =>
            {
                // The extension is kept apart as Prefix and the text box holds only the base name,
                // so typing summary gives summary.pdf.
                Assert.Equal(".pdf", f.Prefix);
                Field<TextBox>(f, "txtName").Text = "summary";
            });
            Raise(Field<RecentMenuItem>(menu, "btnRename"), "OnMouseClick", Mouse(MouseButtons.Left));
            Disk disk = server.Store.DiskOf("20001", 0, "");
            Until(() => Tiles(main).Any(t => t.ItemData.name == "summary.pdf"));
            Assert.Contains(disk.Items.Values, i => i.name == "summary.pdf");

            // A search for SUM still finds summary.pdf, so the match ignores case; the results get
            // a crumb of their own.
            layout.HttpSearchFile("SUM");
            Until(() => Crumbs(main).Last().Text == "搜索" && Tiles(main).Count == 1);
            // Crumb 0 is the drive root; clicking it leaves the search and shows all three files
            // again.
            Raise(Crumbs(main)[0], "OnMouseClick", Mouse(MouseButtons.Left));
            Until(() => Tiles(main).Count == 3);

            Raise(Field<RecentMenuItem>(Menu(main, "summary.pdf"), "btnDetail"), "OnMouseClick", Mouse(MouseButtons.Left));
            PanLayoutDetails details = Applicate.GetWindow<PanLayoutDetails>();
            // The details panel lists label and value pairs; 2048 bytes is shown as 2.0KB and the
            // creator by the uploader's nickname from the server.
            Assert.Equal(new[] { "类型", "PDF", "大小", "2.0KB", "创建者", "张三" }, Field<FlowLayoutPanel>(details, "rows").Controls.Cast<Control>().Take(6).Select(c => c.Text));

            Answer<FrmConfirmPrompt>(f => { });
            // A single delete moves the file to the bin: it stays in the server's store with InBin
            // set.
            Raise(Field<RecentMenuItem>(Menu(main, "old.txt"), "btnDelete"), "OnMouseClick", Mouse(MouseButtons.Left));
            Until(() => Tiles(main).Count == 2);
            Assert.True(disk.Items.Values.Single(i => i.name == "old.txt").InBin);

            // select all, then delete the selection
            Raise(Field<Label>(main, "label1"), "OnClick", EventArgs.Empty);
            Tiles(main).ForEach(t => Raise(t, "OnMouseClick", Mouse(MouseButtons.Left)));
            Assert.True(Tiles(main).All(t => t.MultiMode && t.Checked));
            Answer<FrmConfirmPrompt>(f => { });
            Raise(Field<Label>(main, "btnDeletion"), "OnClick", EventArgs.Empty);
            Until(() => Tiles(main).Count == 0);
            // old.txt was already in the bin, so three binned items mean both remaining files went
            // there too.
            Assert.Equal(3, disk.Items.Values.Count(i => i.InBin));
        }

        [Fact]
        public void AFileForwardedFromTheDriveGoesToTheChatAndItsDiskAndARecallTakesItOut()
        {
            // The friend has to be in the local store so the picker can offer a row for 20002.
            new Friend { UserId = "20002", NickName = "李四", Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            ChatMessageManager.Start();
            chatStarted = true;
            // Forwarding sends a chat message, so the socket has to be authenticated before the
            // forward.
            Until(ChatMessageManager.IsAuthenticated);
            FrmDeskpan window = Open();
            PanLayoutMain main = Find<PanLayoutMain>(window);
            Upload(Find<DeskpanMainLayout>(window), NewFile("share.txt", 30));
            main.RefreshCurrentData();
            Until(() => Tiles(main).Count == 1);
            PanDataInfo file = Tiles(main)[0].ItemData;

            Raise(Field<RecentMenuItem>(Menu(main, "share.txt"), "btnForward"), "OnMouseClick", Mouse(MouseButtons.Left));
            FrmFriendSelect picker = Applicate.GetWindow<FrmFriendSelect>();
            // The picker's rows are found by type name and read through a public field named
            // Friend, so the row for 20002 is the one clicked.
            Raise(FindAll<Control>(picker).First(c => c.GetType().Name == "PickRow" && ((Friend)c.GetType().GetField("Friend").GetValue(c)).UserId == "20002"), "OnClick", EventArgs.Empty);
            Raise(picker, "Confirm");
            // A forward puts a copy in 20002's type-10 disk keyed by the sender; the copy keeps
            // the original's URL, name and size.
            Until(() => server.Store.DiskOf("20002", 10, "20001").Items.Values.Any(i => i.fullUrl == file.fullUrl));
            DiskItem copy = server.Store.DiskOf("20002", 10, "20001").Items.Values.Single();
            Assert.Equal(("share.txt", 30L), (copy.name, copy.size));
            // The same forward also sends a message to 20002 whose content is the file's URL,
            // stored under the two users' conversation key.
            Until(() => server.Store.Conversations.TryGetValue(Store.ConversationKey("20001", "20002", false), out Conversation c) && c.Messages.Any(m => m.content == file.fullUrl));

            // the chat's own paths: recall the copy, and "save to net disk" from a chat
            MsgUtils.HttpRecallDeskpan(10, "20002", "share.txt", file.fullUrl, copy.MessageId);
            Until(() => server.Store.DiskOf("20001", 10, "20002").Items.Count == 0);
            // Type 10 into type 0 for 20001 saves the chat file into 20001's own drive under the
            // new name.
            MsgUtils.HttpForwardDeskpan(10, 0, "20001", "saved.txt", file.fullUrl, "m1");
            Until(() => server.Store.DiskOf("20001", 0, "").Items.Values.Any(i => i.name == "saved.txt"));
        }

        [Fact]
        public void TheDownloadLocationIsHandedToTheDesktopsOpener()
        {
            FrmDeskpan window = Open();
            PanLayoutMain main = Find<PanLayoutMain>(window);
            Upload(Find<DeskpanMainLayout>(window), NewFile("where.txt", 10));
            main.RefreshCurrentData();
            Until(() => Tiles(main).Count == 1);
            Directory.CreateDirectory(AppDirectory.FileFolderPath);
            // Writes the file where a finished download would be, so opening its folder needs no
            // download.
            File.WriteAllText(AppDirectory.FileFolderPath + "where.txt", "downloaded");
            // an opener of our own stands first on the PATH and writes down what it was given
            string bin = Directory.CreateDirectory(Path.Combine(dir, "bin")).FullName, got = Path.Combine(dir, "opened");
            // Process.Start finds a program by name on PATH, so this script, placed first,
            // receives the path instead of the desktop's opener and writes its first argument to
            // got.
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\nprintf %s \"$1\" > '" + got + "'\n");
            // The script has to be executable for the system to start it.
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                Raise(Field<RecentMenuItem>(Menu(main, "where.txt"), "btnOpenFolder"), "OnMouseClick", Mouse(MouseButtons.Left));
                // The opener gets the download folder itself, exactly as
                // AppDirectory.FileFolderPath is written.
                Until(() => File.Exists(got) && File.ReadAllText(got) == AppDirectory.FileFolderPath);
                // a received script is shown in its folder, not run
                File.Delete(got);
                File.WriteAllText(AppDirectory.FileFolderPath + "run.sh", "echo run");
                Help.ChatClick.ChatOpenFile(new MessageObject { messageId = "m-run", fileName = AppDirectory.FileFolderPath + "run.sh", content = "run.sh" });
                // For the script the opener gets its directory as Path.GetDirectoryName returns
                // it, not the script itself, so nothing runs it.
                Until(() => File.Exists(got) && File.ReadAllText(got) == Path.GetDirectoryName(AppDirectory.FileFolderPath + "run.sh"));
            }
            finally
            {
                // Restored in finally so later tests in this process do not keep the fake opener
                // first on PATH.
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void AFileSentInAGroupGoesIntoItsFilesAndItsBubbleOpensTheList()
        {
            // A group is stored as a friend with IsGroup 1; its RoomId r1 is the key the server
            // files the group's disk under.
            new Friend { UserId = "room1", NickName = "测试群", RoomId = "r1", IsGroup = 1, Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            ChatMessageManager.Start();
            chatStarted = true;
            Until(ChatMessageManager.IsAuthenticated);
            // The bytes are stored on the server first, so the message carries a URL that
            // downloads.
            string local = NewFile("plan.txt", 40), url = server.BaseUrl + server.Store.SaveFile("plan.txt", File.ReadAllBytes(local));
            MessageObject sent = ChatMessageManager.SendFileMessage(FriendDao.Instance.GetByUserId("room1"), url, local, 40, true, true);

            MessageObject notice = null;
            // Sending a file to a group produces a RoomFileUpload notice as the room's last local
            // message; the loop keeps that notice for the checks below.
            Until(() => (notice = MessageObjectDao.Instance.GetLastMessage("room1"))?.type == kWCMessageType.RoomFileUpload);
            DiskItem file = server.Store.DiskOf("20001", 11, "r1").Items.Values.Single();
            // The notice's content is the disk item's id, and the item records the id of the
            // message that carried the file.
            Assert.Equal((file.id, "plan.txt", sent.messageId), (notice.content, file.name, file.MessageId));
            // the forward that puts the same message into the group's files finds it there
            MsgUtils.HttpForwardDeskpan(11, 0, "r1", "plan.txt", url, sent.messageId);

            // A click on the notice bubble opens the group file list window.
            BubbleLayout.EQFileControl.RoomFileUploadClick(FriendDao.Instance.GetByUserId("room1"), notice);
            View.FrmGroupFileList list = Applicate.GetWindow<View.FrmGroupFileList>();
            ListView rows = Field<ListView>(list, "list");
            Until(() => rows.Items.Count == 1);
            Assert.Single(server.Store.DiskOf("20001", 11, "r1").Items);
            // OpenItem is called with the row's Tag and the row, as a double-click would; it
            // downloads the file into the download folder.
            Raise(list, "OpenItem", rows.Items[0].Tag, rows.Items[0]);
            Until(() => File.Exists(AppDirectory.FileFolderPath + "plan.txt"));
        }

        [Fact]
        public void TheBinRestoresDeletesForGoodKeepingWhatACopyServesAndEmpties()
        {
            FrmDeskpan window = Open();
            DeskpanMainLayout layout = Find<DeskpanMainLayout>(window);
            foreach (string name in new[] { "one.txt", "two.txt", "three.txt" })
            {
                // 1000 bytes each, so after the bin is emptied the usage shows exactly one file.
                Upload(layout, NewFile(name, 1000));
            }
            Disk disk = server.Store.DiskOf("20001", 0, "");
            PanLayoutMain main = Find<PanLayoutMain>(window);
            main.RefreshCurrentData();
            Until(() => Tiles(main).Count == 3);
            string two = disk.Items.Values.Single(i => i.name == "two.txt").fullUrl;
            // Forwarding two.txt creates a copy in 20001's type-10 disk for 20002 that uses the
            // same URL, which is what keeps the file downloadable later.
            MsgUtils.HttpForwardDeskpan(10, 0, "20002", "two.txt", two, "m1");
            Until(() => server.Store.DiskOf("20001", 10, "20002").Items.Count == 1);
            Raise(Field<Label>(main, "label1"), "OnClick", EventArgs.Empty);
            Tiles(main).ForEach(t => Raise(t, "OnMouseClick", Mouse(MouseButtons.Left)));
            Answer<FrmConfirmPrompt>(f => { });
            Raise(Field<Label>(main, "btnDeletion"), "OnClick", EventArgs.Empty);
            Until(() => Tiles(main).Count == 0);

            // The third tab opens the bin view.
            PanTabItem binTab = Field<PanTabItem>(layout, "panTabItem3");
            Raise(binTab, "OnMouseClick", Mouse(MouseButtons.Left));
            PanLayoutDeletion bin = Find<PanLayoutDeletion>(window);
            Until(() => BinRows(bin).Count == 3);
            Raise(BinRows(bin).Single(r => r.itemData.name == "one.txt"), "OnMouseClick", Mouse(MouseButtons.Left));
            Raise(Field<Label>(bin, "btnRestore"), "OnClick", EventArgs.Empty);
            Until(() => BinRows(bin).Count == 2);
            // A restored file stays in the store with Deleted false instead of being recreated.
            Assert.False(disk.Items.Values.Single(i => i.name == "one.txt").Deleted);

            // two.txt, forwarded to 李四 before, is deleted for good: his copy still downloads whole
            Raise(BinRows(bin).Single(r => r.itemData.name == "two.txt"), "OnMouseClick", Mouse(MouseButtons.Left));
            Answer<FrmConfirmPrompt>(f => { });
            Raise(Field<Label>(bin, "btnDeletion"), "OnClick", EventArgs.Empty);
            Until(() => BinRows(bin).Count == 1);
            // Deleting for good removes the item from 20001's disk.
            Assert.DoesNotContain(disk.Items.Values, i => i.name == "two.txt");
            // The stored bytes are kept because the forwarded copy still points at them, so the
            // full 1000 bytes still download.
            Assert.Equal(1000, new WebClient().DownloadData(two).Length);

            Answer<FrmConfirmPrompt>(f => { });
            // In the bin view this button empties the bin, after the confirmation Answer gives.
            Raise(Field<BaseControls.ButtonEx>(layout, "btnCreate"), "OnClick", EventArgs.Empty);
            Until(() => BinRows(bin).Count == 0);
            Assert.Equal(new[] { "one.txt" }, disk.Items.Values.Select(i => i.name));
            // One 1000-byte file remains; under 1024 bytes the size is shown in bytes.
            Until(() => Named<Label>(window, "label8").Text == "1000B/1.0GB");
        }

        [Fact]
        public void PermissionsNameWhoSeesAFolderAndWhoUploadsIntoATeamFolder()
        {
            FrmDeskpan window = Open();
            DeskpanMainLayout layout = Find<DeskpanMainLayout>(window);
            PanLayoutMain main = Find<PanLayoutMain>(window);
            Raise(Field<PictureBox>(layout, "btnSwitch"), "OnClick", EventArgs.Empty);
            PanDataInfo team = EnterTeamFolder(main);
            // With false the new folder is not entered, so the list has to be refreshed to show
            // it.
            layout.HttpCreateFloder("secret", false);
            // The server changes DiskItems while requests are handled, so it is read under
            // Store.Sync.
            Until(() => { lock (server.Store.Sync) { return server.Store.DiskItems.Values.Any(i => i.name == "secret"); } });
            main.RefreshCurrentData();
            Until(() => Tiles(main).Count == 1);

            // Opens the permissions window for the folder's tile; a new folder starts with a
            // single everyone-may-access row.
            main.ItemLimitClick(Tiles(main)[0].ItemData);
            PanLayoutLimit limit = Applicate.GetWindow<PanLayoutLimit>();
            LimitUserAdapter rows = Field<LimitUserAdapter>(limit, "adapter");
            Until(() => rows.ListData.Count == 1);
            Assert.Equal("全员可访问>", rows.ListData[0].adminName);
            // The menu item switches the folder to named-users-only, which replaces the single
            // row.
            Raise(limit, "itemSendLocate_Click", Field<ToolStripMenuItem>(limit, "itemLocateShare"), EventArgs.Empty);
            Until(() => rows.ListData.Count == 1 && rows.ListData[0].adminName == "指定人可访问>");
            // The ids are a comma-terminated list; 20003 is added as a second row showing that
            // user's nickname.
            Raise(limit, "HttpAdditionNominator", "20003,");
            Until(() => rows.ListData.Count == 2 && rows.ListData[1].adminName == "王五");
            limit.Close();

            // the team folder: 20001 its admin, members may not upload
            main.ItemLimitClick(team);
            limit = Applicate.GetWindow<PanLayoutLimit>();
            // 20001 is made admin of the team folder, which adds the single admin row waited for
            // below.
            Raise(limit, "HttpAdditionAdmin", "20001,");
            rows = Field<LimitUserAdapter>(limit, "adapter");
            Until(() => rows.ListData?.Count == 1 && rows.ListData[0].adminId == "20001");
            USEToggle upload = Field<USEToggle>(limit, "checkUpload");
            // The toggle's new state is set first, since the click handler reads it and sends it,
            // setting IsUpload to 0 on the server.
            upload.Checked = false;
            Raise(limit, "checkUpload_MouseClick", upload, Mouse(MouseButtons.Left));
            Until(() => server.Store.DiskItems[team.id].IsUpload == 0);
            limit.Close();
            window.Close();

            SignIn("20002");
            window = Open();
            layout = Find<DeskpanMainLayout>(window);
            main = Find<PanLayoutMain>(window);
            Raise(Field<PictureBox>(layout, "btnSwitch"), "OnClick", EventArgs.Empty);
            EnterTeamFolder(main);
            // For 20002 the restricted folder is hidden, so the team folder shows its empty
            // placeholder.
            Until(() => FindAll<Controls.UseEmptyText>(main).Any());
            Assert.Empty(Tiles(main));
            layout.HttpUploadFile(NewFile("mine.txt", 5), true);
            // Uploading is off for members, so 20002's upload ends in an error state and the
            // server never gets the file.
            Until(() => Field<Label>(TransRows(window).Single(), "tvState").Text.StartsWith("错误"));
            Assert.DoesNotContain(server.Store.DiskItems.Values, i => i.name == "mine.txt");
            window.Close();

            SignIn("20003");
            window = Open();
            main = Find<PanLayoutMain>(window);
            Raise(Field<PictureBox>(Find<DeskpanMainLayout>(window), "btnSwitch"), "OnClick", EventArgs.Empty);
            EnterTeamFolder(main);
            // 20003 was named on the folder's access list, so for this user the folder is listed.
            Until(() => Tiles(main).Count == 1 && Tiles(main)[0].ItemData.name == "secret");
        }

        [Fact]
        public void RightsFollowTheDriveTypeAndTheGroupRole()
        {
            // IsManager compares against the signed-in account, so only the creatorId
            // distinguishes mine from other.
            Applicate.MyAccount = new UserInfo { userId = "20001" };
            var mine = new PanDataInfo { creatorId = "20001" };
            var other = new PanDataInfo { creatorId = "20002" };
            // In drive types 0, 2 and 10 any item is managed, whoever created it; in type 3
            // another user's item is not.
            Assert.True(new[] { 0, 2, 10 }.All(type => other.IsManager(type)));
            Assert.False(other.IsManager(3));
            // In type 1 the item's staffType decides: 0, 1, 2 and 5 manage and 3 does not.
            Assert.True(new[] { 0, 1, 2, 5 }.All(staff => new PanDataInfo { staffType = staff }.IsManager(1)));
            Assert.False(new PanDataInfo { staffType = 3 }.IsManager(1));
            // In type 11 the second argument decides: 1 and 2 manage any item, 3 only the user's
            // own.
            Assert.True(other.IsManager(11, 1) && other.IsManager(11, 2) && mine.IsManager(11, 3));
            Assert.False(other.IsManager(11, 3));
        }

        [Fact]
        public void FileTypesAndSizesAreNamedAsTheDriveShowsThem()
        {
            // Matching is case-sensitive: a.JPG gets the same code as a file with no extension,
            // and so does .pptx while .ppt has its own.
            Assert.Equal(new[] { 1, 9, 3, 3, 5, 6, 4, 9, 10, 7, 8, 57, 9 },
                new[] { "a.jpg", "a.JPG", "a.MOV", "a.mp4", "a.xlsx", "a.doc", "a.ppt", "a.pptx", "a.pdf", "a.zip", "a.txt", "a.png", "noext" }.Select(PanUtils.GetFileTypeByNanme));
            // Sizes are divided by 1024 per unit with one decimal, for example 1536 becomes 1.5KB
            // and 3145728 becomes 3.0MB; 2e12 falls outside the units shown and gives 0B.
            Assert.Equal(new[] { "0B", "5B", "1.5KB", "3.0MB", "2.0GB", "0B" },
                new[] { 0f, 5f, 1536f, 3145728f, 2147483648f, 2e12f }.Select(PanUtils.Fromat));
        }

        [Fact]
        public void TheTransferQueueHoldsTwentyAndRunsFive()
        {
            FrmDeskpan window = Open();
            PanLayoutTrans trans = Find<PanLayoutTrans>(window);
            // Twenty-one pushes against a queue that holds twenty, all stalled so none finish
            // during the checks.
            for (int i = 0; i < 21; i++)
            {
                trans.PushDownloadTask(Stalled("q" + i));
            }
            List<PanItemTrans> rows = TransRows(window);
            Assert.Equal(20, rows.Count);
            Assert.Equal(5, rows.Count(r => r.Uploading));
            Assert.Equal(15, rows.Count(r => r.Waiting));
            // The twenty-first task, q20, is refused and never shows up as a row.
            Assert.False(trans.ExistDownTask("q20"));
            Assert.True(trans.ExistDownTask("q19"));
            // all paused, then all started: five run and the rest wait their turn
            Raise(Field<Label>(trans, "btnPause2"), "OnClick", EventArgs.Empty);
            Assert.True(rows.All(r => r.Pauseing));
            Raise(Field<Label>(trans, "btnUpload2"), "OnClick", EventArgs.Empty);
            Assert.Equal(5, rows.Count(r => r.Uploading));
            Assert.Equal(15, rows.Count(r => r.Waiting));
        }

        /// <summary>
        /// Registered on Application.ThreadException in the constructor; collects exceptions that
        /// reach the message loop so Dispose can check them.
        /// </summary>
        private void OnUiError(object sender, ThreadExceptionEventArgs e)
        {
            uiErrors.Add(e.Exception);
        }

        private void SignIn(string userId)
        {
            // The nickname comes from the server's user list, so anything the client shows for the
            // creator matches the server.
            Applicate.MyAccount = new UserInfo { userId = userId, nickname = server.Store.FindUser(userId).nickname };
            // A fresh token for this user, so requests after the switch are made as that user.
            Applicate.Access_Token = server.Store.NewToken(userId);
        }

        /// <summary>Opens the user's drive as the navigation entry does; waits for its first list.</summary>
        private FrmDeskpan Open()
        {
            // SetData runs before Show, the same order the program uses to open the window.
            var window = new FrmDeskpan();
            window.SetData();
            window.Show();
            // label8 holds used/quota; it contains a slash only once the first capacity reply has
            // arrived.
            Until(() => Named<Label>(window, "label8").Text.Contains("/"));
            return window;
        }

        /// <summary>Opens the organisation root's team folder (a left click on its tile).</summary>
        private PanDataInfo EnterTeamFolder(PanLayoutMain main)
        {
            PanItemFile tile = null;
            // The organisation root lists the team folder as the tile with category 3; the loop
            // waits until it appears.
            Until(() => (tile = Tiles(main).FirstOrDefault(t => t.ItemData.category == 3)) != null);
            Raise(tile, "OnMouseClick", Mouse(MouseButtons.Left));
            // Both the current folder id and the last crumb must match, so the folder has opened
            // and not just been clicked.
            Until(() => main.FloderId == tile.ItemData.id && Folder(main) == tile.ItemData.name);
            return tile.ItemData;
        }

        /// <summary>Uploads a file into the open folder as the upload menu does; waits until the transfer row is done.</summary>
        private void Upload(DeskpanMainLayout layout, string path)
        {
            // Counts confirmed items across the whole store, so the wait below needs exactly one
            // more.
            int before = server.Store.DiskItems.Values.Count(i => i.Confirmed);
            layout.HttpUploadFile(path, true);
            // The row leaving the transfer list and the server confirming the file are separate
            // events, so both are waited for.
            Until(() => TransRows(layout).Count == 0 && server.Store.DiskItems.Values.Count(i => i.Confirmed) == before + 1);
        }

        private string NewFile(string name, int size)
        {
            // Each file gets its own random subfolder, so several files can share a name without
            // overwriting each other.
            string path = Path.Combine(Directory.CreateDirectory(Path.Combine(dir, Guid.NewGuid().ToString("N"))).FullName, name);
            var bytes = new byte[size];
            // Seeded with the size, so files of the same size get the same content.
            new Random(size).NextBytes(bytes);
            File.WriteAllBytes(path, bytes);
            return path;
        }

        /// <summary>A drive file whose download never gets an answer.</summary>
        private PanDataInfo Stalled(string id)
        {
            if (stall == null)
            {
                // Port 0 lets the system pick a free port; the listener is started but never
                // accepts, so connections wait in its backlog of 100 and no request gets an
                // answer.
                stall = new TcpListener(IPAddress.Loopback, 0);
                stall.Start(100);
            }
            // Every stalled item uses the same listener; the id in the path keeps each URL
            // distinct for the cancel in Dispose.
            string url = "http://127.0.0.1:" + ((IPEndPoint)stall.LocalEndpoint).Port + "/" + id + ".bin";
            stalled.Add(url);
            return new PanDataInfo { id = id, fullUrl = url, name = id + ".bin", size = 1000 };
        }

        private static PanFIleMenu Menu(PanLayoutMain main, string name)
        {
            // Menus left open from earlier clicks are disposed so that GetWindow below finds the
            // new one.
            foreach (PanFIleMenu open in Applicate.GetWindows<PanFIleMenu>())
            {
                open.Dispose();
            }
            // A right click on the tile opens its file menu.
            Raise(Tiles(main).Single(t => t.ItemData.name == name), "OnMouseClick", Mouse(MouseButtons.Right));
            return Applicate.GetWindow<PanFIleMenu>();
        }

        /// <summary>Answers the next dialog of type T when it shows: edit runs on it, then OK.</summary>
        private static void Answer<T>(Action<T> edit) where T : Form
        {
            // A UI timer polls every 20 ms; because the dialog runs its own message loop, the
            // ticks still fire while the click that showed it is blocked.
            var timer = new System.Windows.Forms.Timer { Interval = 20 };
            timer.Tick += (s, e) =>
            {
                T form = Applicate.GetWindow<T>();
                // The Visible check skips a form that exists but is not shown yet, so OK is not
                // set before the dialog opens.
                if (form != null && form.Visible)
                {
                    // Disposed on the first hit so the timer answers exactly one dialog.
                    timer.Dispose();
                    edit(form);
                    // Setting DialogResult on a modal form closes it and returns OK to the code
                    // that showed it.
                    form.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Null when there are no crumbs at all.
        /// </summary>
        private static string Folder(PanLayoutMain main) => Crumbs(main).LastOrDefault()?.Text;

        /// <summary>
        /// Assumes every child of titleLayout is a crumb; the Cast throws on any other control.
        /// </summary>
        private static List<TabFloderLevel> Crumbs(PanLayoutMain main) => Field<FlowLayoutPanel>(main, "titleLayout").Controls.Cast<TabFloderLevel>().ToList();

        private static List<PanItemFile> Tiles(PanLayoutMain main) => Field<FlowLayoutPanel>(main, "flowLayoutPanel1").Controls.Cast<PanItemFile>().ToList();

        /// <summary>
        /// Takes any root and looks up the transfer page inside it, so a window or a layout will
        /// do.
        /// </summary>
        private static List<PanItemTrans> TransRows(Control root) => Field<FlowLayoutPanel>(Find<PanLayoutTrans>(root), "flowLayoutPanel1").Controls.Cast<PanItemTrans>().ToList();

        private static List<PanItemDelete> BinRows(PanLayoutDeletion bin) => Field<FlowLayoutPanel>(bin, "flowLayoutPanel1").Controls.Cast<PanItemDelete>().ToList();

        /// <summary>
        /// A single click at (5, 5) inside the control.
        /// </summary>
        private static MouseEventArgs Mouse(MouseButtons button) => new MouseEventArgs(button, 1, 5, 5, 0);

        /// <summary>Calls a (non-public) method, as the event it handles would; then lets the UI run.</summary>
        private static void Raise(object target, string method, params object[] args)
        {
            // Starts at the runtime type and walks up the base types, so private handlers declared
            // on a base class are found too.
            for (Type type = target.GetType(); ; type = type.BaseType)
            {
                // The match is on name and argument count only; with several overloads of the same
                // count, the first that GetMethods returns is called.
                MethodInfo found = type.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
                // If no type up the chain has the method, the loop reaches a null base type and
                // the next GetMethods call throws.
                if (found != null)
                {
                    found.Invoke(target, args);
                    // Pumping after the call runs whatever the handler posted, so the caller sees
                    // its effects before the next step.
                    Pump();
                    return;
                }
            }
        }

        /// <summary>
        /// The first control of type T with that Name under root; First throws when there is none.
        /// </summary>
        private static T Named<T>(Control root, string name) where T : Control => FindAll<T>(root).First(c => c.Name == name);
    }
}
