/*
 * Exercises camera capture, device choice, video and voice messages, OCR rows and direct
 * peer-to-peer file sending from the signed-in main window, checking both the program's own
 * records and what a peer client receives. The same file defines MainWindowTests, the base that
 * every such test class derives from. Its constructor starts a local server, makes the test thread
 * the UI thread, points the program's URLs at the server, signs in 20001, stores three contacts,
 * connects the chat socket and shows the main window. Dispose closes forms, stops connections and
 * the server, and restores the thread and context it changed. Peer, PeerSend and PeerGot let a
 * test act as a contact, while Api and ApiReply call the server over HTTP as any user.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BaseControls;
using ImServer;
using MediaLibrary;
using MediaLibrary.Utils;
using Newtonsoft.Json.Linq;
using PBMessage;
using SocketLibrary;
using WinFrmTalk.API.p2p;
using WinFrmTalk.BubbleLayout;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Helper;
using WinFrmTalk.Media;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.socket;
using WinFrmTalk.View;
using Xunit;
using static WinFrmTalk.Tests.UiTest;

namespace WinFrmTalk.Tests
{
    /// <summary>
    /// Camera, devices, video, OCR rows and the direct file send as the program joins them: the main
    /// window signed in as 20001 (MainWindowTests), contacts played by SocketCore peers with their own
    /// SocketLibrary clients; camera and microphone are MediaLibrary's stand-ins.
    /// </summary>
    public class MediaTests : MainWindowTests
    {
        [Fact]
        public void APhotoTakenFromTheToolbarIsRetakenThenSentAsAPicture()
        {
            Peer("20002");
            MessageListPanel list = Open("20002");
            Raise(Find<ChatxToolsLayout>(panel).Controls.Find("btnCamera", true)[0], "OnMouseClick", Left);
            var camera = Until(Window<FrmCameraPhoto>);
            // The window starts on the first listed camera at 640 x 480.
            Assert.Equal("Stand-in camera", Field<ComboBox>(camera, "comboBox_camera").Text);
            Assert.Equal("640 x 480", Field<ComboBox>(camera, "comboBox_videoecode").Text);
            // The capture button does two jobs. The first click captures and shows Retake, and
            // Retake drops the photo and hides itself again. The next click captures again, and
            // the click after that sends the held photo and closes the window.
            Button take = Field<Button>(camera, "btnConnect"), retake = Field<Button>(camera, "btnRetake");
            TakeClick(camera, take);
            Assert.True(retake.Visible);
            retake.PerformClick();
            Assert.False(retake.Visible);
            TakeClick(camera, take);
            string photo = Field<string>(camera, "PhotoPath");
            // The photo is kept in the program's image folder under a name that starts with
            // picture_.
            Assert.StartsWith(AppDirectory.ImageFolderPath + "picture_", photo);
            TakeClick(camera, take);
            Assert.True(camera.IsDisposed || !camera.Visible);

            MessageObject sent = list.GetLastMessage();
            Assert.Equal(kWCMessageType.Image, sent.type);
            Assert.Equal(photo, sent.fileName);
            ChatMessage got = PeerGot(m => m.messageHead.messageId == sent.messageId);
            // The peer receives the picture's width, 640, from the capture size, in location_x.
            Assert.Equal(640, got.location_x);
            // The message's content is a download address, and what it serves matches the local
            // file byte for byte.
            Assert.Equal(File.ReadAllBytes(photo), new WebClient().DownloadData(got.content));
        }

        [Fact]
        public void TheDeviceChoiceGivesThePickedDevicesAndNeedsBoth()
        {
            // Two cameras are set so that the first is preselected and the second can be clicked.
            MediaHelper.Cameras = new List<DeviceInfo> { new DeviceInfo("cam A", "a"), new DeviceInfo("cam B", "b") };
            var choose = new FrmDevicesChoose();
            choose.Show();
            List<DeviceItem> cameras = FindAll<DeviceItem>(Field<FlowLayoutPanel>(choose, "flpVideo")).ToList();
            Assert.Equal(new[] { "cam A", "cam B" }, cameras.Select(d => d.device_name));
            Assert.Equal("cam A", choose.video_name);
            Raise(cameras[1], "OnMouseClick", Left);
            Assert.Equal("cam B", choose.video_name);
            // Clicking the second row returns the first row to a white background, so only one row
            // looks selected.
            Assert.Equal(Color.White, cameras[0].BackColor);
            // Turning the toggle on is what makes obs_push true after confirming.
            Field<USEToggle>(choose, "useToggle1").Checked = true;
            Raise(Field<Control>(choose, "btnConfirm"), "OnMouseClick", Left);
            Assert.Equal(DialogResult.OK, choose.DialogResult);
            // No microphone row is clicked, so the first listed microphone is the one taken.
            Assert.Equal("Stand-in microphone", choose.audio_name);
            Assert.True(choose.obs_push);

            // no microphone: nothing to confirm
            MediaHelper.Microphones = new List<DeviceInfo>();
            var none = new FrmDevicesChoose();
            none.Show();
            Raise(Field<Control>(none, "btnConfirm"), "OnMouseClick", Left);
            // Without a microphone, confirming neither closes the window with OK nor fills the
            // choice.
            Assert.NotEqual(DialogResult.OK, none.DialogResult);
            Assert.Null(none.audio_name);
            Assert.False(none.obs_push);
        }

        [Fact]
        public void AVideoIsSentAndPlaysInItsPlayer()
        {
            Peer("20002");
            MessageListPanel list = Open("20002");
            // 7 s of one picture with a single key frame (libVLC plays it in time even without an
            // X11 video output)
            string video = Path.Combine(TempDir(), "clip.mp4");
            // CallerFilePath gives this source file's path, so the clip stored beside it is copied
            // into a temporary folder.
            File.Copy(Path.Combine(Path.GetDirectoryName(SourceFile()), "clip.mp4"), video);
            // OnSendFile chooses the message type from the file, which makes this a Video message.
            panel.OnSendFile(video);

            MessageObject sent = list.GetLastMessage();
            Assert.Equal(kWCMessageType.Video, sent.type);
            // location_x and location_y carry the video's size of 320 x 180. The bubble is scaled
            // to 200 wide, so 180 × 200 / 320 = 112.5 gives a height of 112.
            Assert.Equal(new[] { 320.0, 180.0, 200, 112 }, new[] { sent.location_x, sent.location_y, sent.BubbleWidth, sent.BubbleHeight });
            ChatMessage got = PeerGot(m => m.messageHead.messageId == sent.messageId);
            Assert.Equal(File.ReadAllBytes(video), new WebClient().DownloadData(got.content));
            Call(list.GetItemControlById(sent.messageId), "OnClickInterceptEvent");
            var window = Until(Window<FrmVideoPlayer>);
            VlcPlayer player = Field<VlcPlayer>(window, "player");
            TrackBar position = Field<TrackBar>(window, "trackPosition");
            Label info = Field<Label>(window, "lblInfo");
            // The track bar counts milliseconds, so 1000 matches the 00:01 shown in the info
            // label; the label's total reads 00:06.
            Until(() => position.Value >= 1000 && info.Text.StartsWith("clip.mp4   00:01 / 00:06"));

            // paused, the position stays; a seek moves it
            Raise(Field<Control>(window, "btnPlay"), "OnClick", EventArgs.Empty);
            Until(() => !player.IsPlaying);
            long at = player.GetPlayTimeMillis();
            Thread.Sleep(600);
            Assert.Equal(at, player.GetPlayTimeMillis());
            // Setting Value does not raise Scroll, so OnScroll is invoked by hand to make the
            // player seek to 5000 ms.
            position.Value = 5000;
            UiTest.Raise(position, "OnScroll", EventArgs.Empty);
            Until(() => info.Text.EndsWith("00:05 / 00:06"));

            // played on to the end, then again from the start
            Raise(Field<Control>(window, "btnPlay"), "OnClick", EventArgs.Empty);
            Until(() => player.IsPlaying);
            // Playing stops by itself once the end of the clip is reached.
            Until(() => !player.IsPlaying);
            // libVLC's length (6.8 s) and the last position (6.4 s) in whole seconds alike
            Until(() => info.Text.EndsWith("00:06 / 00:06"));
            Raise(Field<Control>(window, "btnPlay"), "OnClick", EventArgs.Empty);
            // Play after the end starts again from the beginning, so the position is back under 5
            // s.
            Until(() => player.IsPlaying && player.GetPlayTimeMillis() < 5000);
            window.Close();
            // Closing the window releases the player and clears its field.
            Assert.Null(Field<VlcPlayer>(window, "player"));
        }

        [Fact]
        public void AVoiceClipRecordedFromTheToolbarIsSentWithItsLengthAndPlaysWhereItArrives()
        {
            Peer("20002");
            MessageListPanel list = Open("20002");
            Control btnVoice = Find<ChatxToolsLayout>(panel).Controls.Find("btnVoice", true)[0];
            Raise(btnVoice, "OnMouseClick", Left);
            var recorder = Until(Window<FrmRecordVoice>);
            // Waiting for 00:01 ensures at least a second is recorded before sending.
            Until(() => Field<Label>(recorder, "lblTime").Text == "00:01");
            Raise(FindAll<ButtonEx>(recorder).First(b => b.Text == "发送"), "OnClick", EventArgs.Empty);

            MessageObject sent = list.GetLastMessage();
            Assert.Equal(kWCMessageType.Voice, sent.type);
            // The length is in whole seconds, so a recording of just over one second can come out
            // as 1 or 2.
            Assert.InRange(sent.timeLen, 1, 2);
            ChatMessage got = PeerGot(m => m.messageHead.messageId == sent.messageId);
            Assert.Equal(sent.timeLen, got.fileTime);
            byte[] clip = new WebClient().DownloadData(got.content);
            Assert.Equal(File.ReadAllBytes(sent.fileName), clip);
            // The clip starts with the RIFF header, so it is a WAV file.
            Assert.Equal("RIFF", Encoding.ASCII.GetString(clip, 0, 4));

            // the same clip from the contact: downloaded and played
            ChatMessage back = PeerSend("20002", "20001", kWCMessageType.Voice, got.content, null, m => m.fileTime = 1);
            var bubble = (EQVoiceControl)Until(() => list.GetItemControlById(back.messageHead.messageId));
            Call(bubble, "OnClickInterceptEvent");
            Until(() => VoiceMessageUtils.Instance.IsCurrent(bubble.panel_voice));
            // The downloaded clip is saved in the audio folder under the file name taken from its
            // address.
            Assert.Equal(clip, File.ReadAllBytes(AppDirectory.AudioFolderPath + FileUtils.GetFileName(got.content)));

            // no microphone: the tip, no recorder
            MediaHelper.Microphones = new List<DeviceInfo>();
            Raise(btnVoice, "OnMouseClick", Left);
            // The tip appears on the main window itself, and no recorder window opens.
            Assert.Equal("未发现录音设备", Field<Label>(main, "tipLabel").Text);
            Assert.Null(Window<FrmRecordVoice>());
        }

        [Fact]
        public void TheRecognizedTextShowsARowPerLine()
        {
            var lines = new List<string> { "第一行文字", "a much longer second line of recognized words that wraps over the row's width" };
            var window = new FrmImageOcr(lines, new Bitmap(20, 20));
            window.Show();
            // Pump lets the window lay out its rows before their heights are compared.
            Pump();
            List<OcrItem> rows = FindAll<OcrItem>(window).ToList();
            Assert.Equal(lines, rows.Select(r => r.OcrContent));
            // The long second line wraps across the row's width, so its row is taller than the
            // first.
            Assert.True(rows[1].Height > rows[0].Height);
        }

        [Fact]
        public void AFileSentDirectlyArrivesWholeAndIsKeptAsAFileMessage()
        {
            Peer("20002");
            MessageListPanel list = Open("20002");
            string file = Path.Combine(TempDir(), "direct.bin");
            // Each byte is i × 7 mod 256, so the 100000 bytes do not repeat every 256 and a
            // misplaced or lost chunk changes the result.
            File.WriteAllBytes(file, Enumerable.Range(0, 100000).Select(i => (byte)(i * 7)).ToArray());
            Assert.NotEmpty(Find<ChatxToolsLayout>(panel).Controls.Find("btnSendDirect", true));
            // Sending opens the queue window and first only asks the contact with FileSendAsk,
            // carrying the name and size.
            FrmSendFiles.SendFiles(FriendDao.Instance.GetByUserId("20002"), new[] { file });

            ChatMessage ask = PeerGot(m => m.type == (int)kWCMessageType.FileSendAsk);
            Assert.Equal(("direct.bin", 100000L), (ask.fileName, ask.fileSize));
            Client client = UdpPeer("20002");
            string received = null;
            // The receiver is started before the answer so that it is already listening when the
            // program begins sending after the accept.
            InteranetEngine.Instance.ReceFile(client).Execute((ok, path) => received = ok ? path : "failed");
            // The answer "1" accepts, and the objectId ties it to the asked file.
            PeerSend("20002", "20001", kWCMessageType.FileSendResult, "1", ask.objectId);

            Until(() => received != null);
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(received));
            // The queue window closes once its last file is done.
            Until(() => Window<FrmSendFiles>() == null);
            MessageObject kept = list.GetLastMessage();
            // The finished transfer is kept as an ordinary File message that points at the local
            // file and its size.
            Assert.Equal((kWCMessageType.File, file, 100000L), (kept.type, kept.fileName, kept.fileSize));
            client.SendCloseUdp();
        }

        [Fact]
        public void AFileOfferedByAContactIsAcceptedAndComesThroughTheRelay()
        {
            Peer("20002");
            MessageListPanel list = Open("20002");
            string file = Path.Combine(TempDir(), "offered.txt");
            File.WriteAllText(file, "sent through the relay");
            string fileId = Guid.NewGuid().ToString("N");
            // The contact offers a 22-byte file under a new id; fileName and fileSize are set
            // through fill, after the defaults.
            PeerSend("20002", "20001", kWCMessageType.FileSendAsk, "offered.txt", fileId, m => { m.fileName = "offered.txt"; m.fileSize = 22; });

            SendFileItem row = Until(() => Window<FrmSendFiles>() == null ? null : FindAll<SendFileItem>(Window<FrmSendFiles>()).FirstOrDefault());
            Label link = Field<Label>(row, "lblSendType");
            Assert.Equal("接收文件", link.Text);
            // As soon as the offer arrives, the program answers "0" without any click; the click
            // then answers "1" for the same file id.
            PeerGot(m => m.type == (int)kWCMessageType.FileSendResult && m.content == "0" && m.objectId == fileId);
            Raise(link, "OnClick", Left);
            PeerGot(m => m.type == (int)kWCMessageType.FileSendResult && m.content == "1" && m.objectId == fileId);

            Client client = UdpPeer("20002");
            bool? sent = null;
            // The peer sends through the relay at the server's address; it gets no direct route.
            InteranetEngine.Instance.SendFile(client, "127.0.0.1:" + server.HttpPort, file, fileId, "20002", "20001").Execute((ok, path) => sent = ok);
            Until(() => sent != null && Window<FrmSendFiles>() == null);
            Assert.True(sent);
            MessageObject kept = list.GetLastMessage();
            // The received file is kept as a File message from 20002 whose local file holds the
            // sent text.
            Assert.Equal(("20002", kWCMessageType.File), (kept.fromUserId, kept.type));
            Assert.Equal("sent through the relay", File.ReadAllText(kept.fileName));
            client.SendCloseUdp();
        }

        [Fact]
        public void TheQueueDropsOnlyTheFileThatLeavesAndAFileSwitchedOfflineGoesThroughTheServer()
        {
            Peer("20003");
            Friend wang = FriendDao.Instance.GetByUserId("20003");
            string dir = TempDir(), first = Path.Combine(dir, "first.txt"), second = Path.Combine(dir, "second.txt");
            File.WriteAllText(first, "first file");
            File.WriteAllText(second, "second file");
            FrmSendFiles.SendFiles(wang, new[] { first, second });
            FrmSendFiles window = Window<FrmSendFiles>();
            ChatMessage ask = PeerGot(m => m.type == (int)kWCMessageType.FileSendAsk);
            // Only the first file is asked about; the second waits in the queue without any
            // message to the contact.
            Assert.Equal("first.txt", ask.fileName);
            // seen: the contact is online, the file waits for its answer
            PeerSend("20003", "20001", kWCMessageType.FileSendResult, "0", ask.objectId);
            List<SendFileItem> rows = Until(() => FindAll<SendFileItem>(window).Count() == 2 ? FindAll<SendFileItem>(window).ToList() : null);
            Assert.All(rows, r => Assert.Equal(1, r.SendType));

            // the waiting second file leaves; the first stays
            Raise(Field<Label>(rows[1], "lblCancel"), "OnClick", Left);
            // Cancelling the waiting file removes only its row from the adapter.
            Assert.Equal(1, window.Adapter.GetItemCount());

            // the first switched to offline: withdrawn from the contact (who never heard of the second), sent through the server
            Raise(Field<Label>(rows[0], "lblSendType"), "OnClick", Left);
            // SendType 0 marks the row as switched to sending through the server.
            Assert.Equal(0, rows[0].SendType);
            PeerGot(m => m.type == (int)kWCMessageType.FileSendCancel);
            // Every cancel the peers received names the first file, because the second was never
            // announced to anyone.
            Assert.All(Received(m => m.type == (int)kWCMessageType.FileSendCancel), m => Assert.Equal(ask.objectId, m.objectId));
            ChatMessage viaServer = PeerGot(m => m.type == (int)kWCMessageType.File);
            // The file now arrives as a normal File message whose content is an upload on the
            // server.
            Assert.Equal("first file", new WebClient { Encoding = Encoding.UTF8 }.DownloadString(viaServer.content));
            Until(() => Window<FrmSendFiles>() == null);
        }

        [Fact]
        public void AFailedDirectTransferLeavesNoFileMessage()
        {
            Peer("20003");
            string file = Path.Combine(TempDir(), "lost.txt");
            File.WriteAllText(file, "never arrives");
            // The last stored message before sending (possibly none) is the reference for the
            // check at the end.
            MessageObject before = MessageObjectDao.Instance.GetLastMessage("20003");
            FrmSendFiles.SendFiles(FriendDao.Instance.GetByUserId("20003"), new[] { file });
            ChatMessage ask = PeerGot(m => m.type == (int)kWCMessageType.FileSendAsk);
            // the contact accepts and answers the punch, but nothing takes the file
            Client client = UdpPeer("20003");
            PeerSend("20003", "20001", kWCMessageType.FileSendResult, "1", ask.objectId);
            Until(() => Window<FrmSendFiles>() == null);
            // The window closing without a transfer adds no message, so the last stored message is
            // still the one seen before.
            Assert.Equal(before?.messageId, MessageObjectDao.Instance.GetLastMessage("20003")?.messageId);
            client.SendCloseUdp();
        }

        private static void TakeClick(FrmCameraPhoto camera, Button take)
        {
            // clicks closer together than 3 s are refused
            typeof(FrmCameraPhoto).GetField("delayTime", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(camera, 0);
            take.PerformClick();
        }

        // A signed-in UDP client of the direct file send, as the contact's program has.
        private Client UdpPeer(string userId)
        {
            // ServerPoint is static and shared by every Client, so it is set before each client is
            // made; it uses the server's HTTP port number on loopback.
            Client.ServerPoint = new IPEndPoint(IPAddress.Loopback, server.HttpPort);
            var client = new Client();
            client.Login(userId, "");
            client.Start();
            // Login and Start only begin the sign-in, so the client's state is polled until it
            // reports Logined.
            Until(() => client.clientState == ClientState.Logined);
            return client;
        }

        private static string SourceFile([CallerFilePath] string path = null)
        {
            return path;
        }
    }

    /// <summary>
    /// The main window signed in as 20001 against the server replacement started here (with its
    /// contacts 20002, 20003 and the group 测试群), peers as plain SocketCore clients, and the helpers
    /// that drive the program's controls (needs a display: run under Xvfb).
    /// </summary>
    public abstract class MainWindowTests : IDisposable
    {
        /// <summary>
        /// A single left click at (5, 5), used for the OnMouseClick and OnClick calls in every
        /// test.
        /// </summary>
        protected static readonly MouseEventArgs Left = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);

        protected readonly Server server;
        protected readonly FrmMain main;
        protected readonly ShowMsgPanel panel;
        /// <summary>
        /// The chat socket's port is kept because both the program and every Peer connect to it.
        /// </summary>
        private readonly int socketPort = TestPorts.Free();
        /// <summary>
        /// The previous contexts are saved so that Dispose can put them back for whatever runs next
        /// on this thread.
        /// </summary>
        private readonly SynchronizationContext oldContext = SynchronizationContext.Current, oldMain = Applicate.MainContextOrNull;
        private readonly bool wasBackground = Thread.CurrentThread.IsBackground;
        private readonly Dictionary<string, SocketCore> peers = new Dictionary<string, SocketCore>();
        /// <summary>
        /// Messages from all peers go into one list, written from the peers' callbacks and read by
        /// Received, always under a lock on the list.
        /// </summary>
        private readonly List<ChatMessage> peerReceived = new List<ChatMessage>();
        /// <summary>
        /// Each folder from TempDir is recorded here and deleted in Dispose.
        /// </summary>
        private readonly List<string> dirs = new List<string>();

        protected MainWindowTests()
        {
            // the DAOs remember their tables for the whole run: use the data folder (and account) DaoTests made
            RuntimeHelpers.RunClassConstructor(typeof(DaoTests).TypeHandle);
            // Both ports are taken free for this test: the HTTP port here and the socket port from
            // the field above.
            server = Server.Start(TestPorts.Free(), socketPort, "winfrmtalk-local", "users.json");
            // controls that marshal by Thread.IsBackground: the test's thread is the UI thread here
            Thread.CurrentThread.IsBackground = false;
            var ui = new WindowsFormsSynchronizationContext();
            SynchronizationContext.SetSynchronizationContext(ui);
            // The program's main context is set to the same UI context, so work it posts back runs
            // on the test's thread.
            Applicate.SyncMainContext = ui;
            // API calls and uploads both go to the local server.
            Applicate.URLDATA.data.apiUrl = Applicate.URLDATA.data.uploadUrl = server.BaseUrl;
            Applicate.URLDATA.data.socketHost = "127.0.0.1";
            Applicate.URLDATA.data.socketPort = socketPort;
            Applicate.MyAccount = new UserInfo { userId = "20001", nickname = "张三" };
            // A token for 20001 is issued by the server's store so that the program's requests are
            // accepted.
            Applicate.Access_Token = server.Store.NewToken("20001");
            new Friend { UserId = "20002", NickName = "李四", Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            new Friend { UserId = "20003", NickName = "王五", Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            // room1 is the group's jid and r1 its room id; Role 1 makes 20001 its owner in the
            // local table.
            new Friend { UserId = "room1", NickName = "测试群", RoomId = "r1", IsGroup = 1, Role = 1, Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            ChatMessageManager.Start();
            // The socket must be authenticated before the main window is created and before any
            // test sends or waits for messages.
            Until(ChatMessageManager.IsAuthenticated);
            main = new FrmMain();
            main.Show();
            panel = Find<ShowMsgPanel>(main);
        }

        public void Dispose()
        {
            // Forms other than the main window are closed first. Each is unregistered from
            // Messenger so that a later message cannot reach a disposed form, and FrmBase forms
            // are marked closed before Close.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != main).ToList())
            {
                Messenger.Default.Unregister(form);
                if (form is FrmBase frm)
                {
                    frm.isClosed = true;
                }
                form.Close();
                form.Dispose();
            }
            // Tests replace the device lists, so both are reset to one camera and one microphone
            // for the next test.
            MediaHelper.Cameras = new List<DeviceInfo> { new DeviceInfo("Stand-in camera", "stand-in:camera:0") };
            MediaHelper.Microphones = new List<DeviceInfo> { new DeviceInfo("Stand-in microphone", "stand-in:microphone:0") };
            // The program's chat connection is shut down before the peers and the server it talks
            // to are stopped.
            ChatMessageManager.ApplicationExit();
            foreach (SocketCore peer in peers.Values)
            {
                peer.Stop();
            }
            Messenger.Default.Unregister(main);
            main.Dispose();
            Applicate.OpenChatJid = null;
            server.Stop();
            dirs.ForEach(d => Directory.Delete(d, true));
            Applicate.SyncMainContext = oldMain;
            // The thread's context and background flag are restored last, after every window on it
            // is gone.
            SynchronizationContext.SetSynchronizationContext(oldContext);
            Thread.CurrentThread.IsBackground = wasBackground;
        }

        /// <summary>Opens the chat jid as a click on its recent row does; returns the panel's list.</summary>
        protected MessageListPanel Open(string jid)
        {
            // OpenChat is given the stored friend row; a jid that was never stored yields a null
            // target here.
            Find<RecentListLayout>(main).OpenChat(FriendDao.Instance.GetByUserId(jid));
            // Opening is complete once the panel's chosen target carries this jid.
            Until(() => panel.ChooseTarget?.UserId == jid);
            Pump();
            // The cast assumes the open chat uses a MessageListPanel, as one-to-one chats and
            // groups do in these tests.
            return (MessageListPanel)panel.listControl;
        }

        protected string TempDir()
        {
            // A GUID in the name keeps each test's folder apart from every other.
            string dir = Path.Combine(Path.GetTempPath(), "media-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            dirs.Add(dir);
            return dir;
        }

        protected void Peer(string userId)
        {
            var peer = new SocketCore();
            peer.MessageReceived += m =>
            {
                lock (peerReceived)
                {
                    peerReceived.Add(m);
                }
            };
            // Each peer signs in with a new token from the server's store under its own user id.
            peer.Start("127.0.0.1", socketPort, userId, server.Store.NewToken(userId));
            // A second Peer call for the same user replaces the stored entry, and only the newer
            // peer is stopped in Dispose.
            peers[userId] = peer;
            Until(() => peer.State == SocketConnectionState.Authenticated);
        }

        protected SocketCore PeerOf(string userId)
        {
            return peers[userId];
        }

        protected ChatMessage PeerSend(string from, string to, kWCMessageType type, string content, string objectId = null, Action<ChatMessage> fill = null)
        {
            // A jid starting with "room" is treated as a group, giving chatType 3 instead of 1.
            bool group = to.StartsWith("room");
            var m = new ChatMessage
            {
                messageHead = new MessageHead { from = from + "/pc", to = to, messageId = Guid.NewGuid().ToString("N"), chatType = group ? 3 : 1 },
                fromUserId = from, fromUserName = server.Store.FindUser(from).nickname, toUserId = to,
                timeSend = TimeUtils.CurrentTimeMillis(), type = (int)type, content = content, objectId = objectId
            };
            // fill runs after the defaults, so it can add or override any field before sending.
            fill?.Invoke(m);
            // SendChat's result is asserted, so a message the peer could not send fails the test
            // at once.
            Assert.True(peers[from].SendChat(m));
            return m;
        }

        protected List<ChatMessage> Received(Func<ChatMessage, bool> match)
        {
            lock (peerReceived)
            {
                // A copy is returned so that callers can iterate while peers keep adding messages.
                return peerReceived.Where(match).ToList();
            }
        }

        protected ChatMessage PeerGot(Func<ChatMessage, bool> match)
        {
            // This waits until any peer has received a match and returns the first one; because
            // the list is never cleared, an older message that matches is found too.
            return Until(() => Received(match).FirstOrDefault());
        }

        /// <summary>An HTTP call of a user; returns its data.</summary>
        protected JToken Api(string userId, string path, params string[] pairs)
        {
            JObject reply = ApiReply(userId, path, pairs);
            // Any resultCode other than 1 fails the test; ApiReply is used where a refusal is the
            // expected outcome.
            Assert.Equal(1, (int)reply["resultCode"]);
            return reply["data"];
        }

        protected JObject ApiReply(string userId, string path, params string[] pairs)
        {
            // Every call gets a fresh token for userId. Pairs are read as name, value, and a
            // trailing unpaired item is skipped; only values are escaped, so ("name", "a b")
            // becomes &name=a%20b.
            var query = new StringBuilder("access_token=" + server.Store.NewToken(userId));
            for (int i = 0; i + 1 < pairs.Length; i += 2)
            {
                query.Append('&').Append(pairs[i]).Append('=').Append(Uri.EscapeDataString(pairs[i + 1]));
            }
            using (var web = new WebClient { Encoding = Encoding.UTF8 })
            {
                return JObject.Parse(web.DownloadString(server.BaseUrl + path + "?" + query));
            }
        }

        protected static void Raise(Control control, string method, EventArgs e)
        {
            // The protected On method is looked up on Control and invoked, so a derived control's
            // override runs through virtual dispatch. OnClick takes EventArgs, so it is found even
            // when the Left mouse arguments are passed; other methods are looked up by the runtime
            // type of e.
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { method == "OnClick" ? typeof(EventArgs) : e.GetType() }, null).Invoke(control, new object[] { e });
        }
    }
}
