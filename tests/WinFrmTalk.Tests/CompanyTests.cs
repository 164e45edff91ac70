/*
 * Drives the company directory end to end in a real main window signed in as 20001. Each test
 * seeds companies and departments straight into the in-process server's store, opens the directory
 * panel, acts on it through reflection on private menus, handlers and adapter fields, and then
 * waits with Until for rows or server state to match. The constructor's steps must run in their
 * order: the DAO setup, the server, the UI context, the endpoints and account, the socket sign-in,
 * and only then the window; Dispose tears them down and restores the captured contexts. The second
 * user, 20002, acts through Api with its own token and, where needed, through a SocketCore peer.
 */
using System;
using System.Collections.Generic;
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
using Newtonsoft.Json.Linq;
using PBMessage;
using TestListView;
using WinFrmTalk.BubbleLayout;
using WinFrmTalk.Controls;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.socket;
using WinFrmTalk.View;
using WinFrmTalk.View.list;
using Xunit;
using static WinFrmTalk.Tests.UiTest;

namespace WinFrmTalk.Tests
{
    /// <summary>
    /// The company directory as the program joins it: the main window signed in as 20001 against
    /// the server replacement started here, its "同事" entry (CompanyListLayout) driven through its
    /// menus and rows, the colleagues on the right (DepartmentDetailLayout); 20002 acts through the
    /// HTTP paths and a plain socket client (needs a display: run under Xvfb).
    /// </summary>
    public class CompanyTests : IDisposable
    {
        /// <summary>
        /// Started fresh for each test instance; tests read and mutate its Store objects directly,
        /// so changes to a Company show up in the next reply the client asks for.
        /// </summary>
        private readonly Server server;
        /// <summary>
        /// Chosen once and shared by the server start, the app's socket settings and Peer, so all
        /// three meet on the same port.
        /// </summary>
        private readonly int socketPort = TestPorts.Free();
        /// <summary>
        /// Captured by the field initializers, before the constructor installs its own context, so
        /// Dispose can put the previous ones back.
        /// </summary>
        private readonly SynchronizationContext oldContext = SynchronizationContext.Current, oldMain = Applicate.MainContextOrNull;
        private readonly FrmMain main;
        private readonly CompanyListLayout layout;
        /// <summary>
        /// Stays null unless a test calls Peer; Dispose stops it only when it was set.
        /// </summary>
        private SocketCore peer;
        /// <summary>
        /// Written from the socket's receive callback and read by PeerGot on the test thread, so
        /// both sides lock the list.
        /// </summary>
        private readonly List<ChatMessage> peerReceived = new List<ChatMessage>();

        public CompanyTests()
        {
            // Forces DaoTests' static setup to run first, whatever order xunit picks, so the
            // friends inserted below go into the store the DAOs are already bound to.
            RuntimeHelpers.RunClassConstructor(typeof(DaoTests).TypeHandle);
            server = Server.Start(TestPorts.Free(), socketPort, "winfrmtalk-local", "users.json");
            // A WinForms context created on this thread and also handed to the app as its main
            // context; work posted from socket and HTTP callbacks then runs here when Pump
            // processes messages.
            var ui = new WindowsFormsSynchronizationContext();
            SynchronizationContext.SetSynchronizationContext(ui);
            Applicate.SyncMainContext = ui;
            // API and upload calls both go to the test server's base address.
            Applicate.URLDATA.data.apiUrl = Applicate.URLDATA.data.uploadUrl = server.BaseUrl;
            Applicate.URLDATA.data.socketHost = "127.0.0.1";
            Applicate.URLDATA.data.socketPort = socketPort;
            Applicate.MyAccount = new UserInfo { userId = "20001", nickname = "张三" };
            // A token minted by the server's own store, so the app's HTTP calls are accepted as
            // 20001.
            Applicate.Access_Token = server.Store.NewToken("20001");
            // 20002 and 20003 become local friends, which Pick matches by UserId; 20009 in the
            // search test is left out on purpose.
            new Friend { UserId = "20002", NickName = "李四", Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            new Friend { UserId = "20003", NickName = "王五", Status = (int)FriendStatus.FRIEND_STATUS_NORMAL }.InsertData();
            ChatMessageManager.Start();
            // The window is built only once the app's socket has authenticated, so signals sent
            // during a test are not lost.
            Until(ChatMessageManager.IsAuthenticated);
            main = new FrmMain();
            main.Show();
            // Every helper below reads this panel's private fields through reflection.
            layout = Find<CompanyListLayout>(main);
        }

        public void Dispose()
        {
            // The app's socket and the peer are stopped first, then every other open form, and
            // only then main, which is unregistered from Messenger so later tests' messages no
            // longer reach it.
            ChatMessageManager.ApplicationExit();
            peer?.Stop();
            // ToList takes a snapshot, because disposing a form changes Application.OpenForms
            // during the loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != main).ToList())
            {
                form.Dispose();
            }
            Messenger.Default.Unregister(main);
            main.Dispose();
            server.Stop();
            Applicate.SyncMainContext = oldMain;
            SynchronizationContext.SetSynchronizationContext(oldContext);
        }

        [Fact]
        public void TheTreeIsBuiltFromTheReplyAndADepartmentShowsItsColleagues()
        {
            // Seed makes the root department named after the company; Depart hangs 研发部 and 市场部
            // under it and 前端组 under 研发部.
            Company company = Seed("甲公司");
            Department research = Depart(company, company.Root, "研发部", "20002");
            Depart(company, research, "前端组", "20003");
            Depart(company, company.Root, "市场部");

            Open();
            // Before any click only the root row exists; clicking a row expands its children in
            // place.
            Assert.Equal(new[] { "甲公司" }, Rows());
            Click(0);
            // The expected order puts 市场部 before 研发部, the reverse of the seeding order.
            Assert.Equal(new[] { "甲公司", "市场部", "研发部" }, Rows());
            Click(2);
            Assert.Equal(new[] { "甲公司", "市场部", "研发部", "前端组" }, Rows());
            DepartmentData node = Adapter().GetIndexData(3);
            // Levels count from the root: company 1, its departments 2, 前端组 3.
            Assert.Equal(new[] { 1, 2, 2, 3 }, Enumerable.Range(0, 4).Select(i => Adapter().GetIndexData(i).NodeLevel));
            Assert.Equal("研发部", node.ParentNode.departName);
            // The parent links run back to the very row object at index 0, not a copy.
            Assert.Same(Adapter().GetIndexData(0), node.ParentNode.ParentNode);
            // Row 2 (研发部) is the one clicked, so it is the one marked selected.
            Assert.True(((UseCompanyItem)List().GetItemControl(2)).IsSelected);

            // the right side: the department's colleagues (read from empList) and its sub-department
            var detail = Find<DepartmentDetailLayout>(main);
            Assert.True(detail.Visible);
            // The colleagues arrive after a request, so the test waits before reading them.
            Until(() => FindAll<UserSearmycollage>(detail).Any());
            Assert.Equal(new[] { "李四" }, FindAll<UserSearmycollage>(detail).Select(r => r.DataContext.nickname));
            Assert.Equal(new[] { "前端组" }, FindAll<UseDepartmentItem>(detail).Select(r => r.ItemData.departName));

            // join_company reloads the tree
            Seed("乙公司");
            // The payload "x" is ignored here; only the "join_company" token matters, and it makes
            // the layout reload.
            Messenger.Default.Send("x", "join_company");
            Until(() => Rows().Contains("乙公司"));
            // After the reload the right side no longer holds a department.
            Assert.Null(detail.Department);
        }

        [Fact]
        public void ACompanyIsCreatedRenamedShownAsQrCodeAndDeletedFromItsMenus()
        {
            Open();
            // A null row shows the menu over the layout itself, as the "+" button does.
            Menu(null, "cmsCompanyMore", "CreateCompany");
            NameDialog("丙公司");
            Until(() => Rows().Contains("丙公司"));
            // Read back from the store to prove the server, not just the list, holds the new
            // company.
            Company company = server.Store.Companies.Values.Single(c => c.companyName == "丙公司");
            Assert.Equal("20001", company.createUserId);

            // the name window left open by "create company" is reused for the rename
            Menu(null, "cmsCompanyMore", "CreateCompany");
            // The second menu call goes to row 0, the new company, while the create dialog from
            // the line above is still open.
            Menu(0, "cmsCompany", "EditCompany");
            NameDialog("丁公司");
            Until(() => company.companyName == "丁公司");
            Assert.Equal(new[] { "丁公司" }, Rows());

            Menu(0, "cmsCompany", "LookCompanyEqcode");
            // GetWindow finding the QR form shows the menu item opened it.
            Assert.NotNull(Applicate.GetWindow<FrmQRCode>());

            // The delete asks for confirmation; AnswerMessageBox answers Yes while the menu call
            // is still running.
            AnswerMessageBox(DialogResult.Yes, () => Menu(0, "cmsCompany", "DeleteCompany"));
            // Both sides are checked: the store is empty and the list has no rows.
            Until(() => server.Store.Companies.Count == 0 && Rows().Length == 0);
        }

        [Fact]
        public void DepartmentsAreAddedRenamedAndRemovedInPlace()
        {
            Company company = Seed("戊公司");
            Open();
            Menu(0, "cmsCompany", "AddDepartment");
            NameDialog("销售部");
            Until(() => Rows().Length == 2);
            Assert.Equal(new[] { "戊公司", "销售部" }, Rows());
            Assert.Equal(1, Adapter().GetIndexData(1).invate_comfirm);
            Department sales = company.Departments.Single(d => d.departName == "销售部");
            // A department added from the company's menu is parented on the root department.
            Assert.Equal(company.Root.id, sales.parentId);

            Menu(1, "cmsDepartment", "AddSubdivisions");
            NameDialog("华东区");
            Until(() => Rows().Length == 3);
            // 华东区 sits under 销售部, so it is on level 3 and is row 2.
            Assert.Equal(3, Adapter().GetIndexData(2).NodeLevel);
            Assert.Equal(sales.id, company.Departments.Single(d => d.departName == "华东区").parentId);

            // the name window left open by "rename company" is reused for the department
            Menu(0, "cmsCompany", "EditCompany");
            Menu(2, "cmsDepartment", "EditDepartmentName");
            NameDialog("华南区");
            Until(() => Rows()[2] == "华南区");
            // The renamed department is the last one added, so Last() finds it.
            Assert.Equal("华南区", company.Departments.Last().departName);
            // The company keeps its name, which shows the reused dialog now acts on the
            // department.
            Assert.Equal("戊公司", company.companyName);

            // a department with a sub-department stays; an empty one goes
            Menu(1, "cmsDepartment", "DeleteDepartment");
            // 华南区 is empty; its delete prompt is answered Yes and the row goes.
            AnswerMessageBox(DialogResult.Yes, () => Menu(2, "cmsDepartment", "DeleteDepartment"));
            Until(() => Rows().Length == 2);
            Assert.Equal(new[] { "戊公司", "销售部" }, Rows());
            // Only the root and 销售部 are left in the store.
            Assert.Equal(2, company.Departments.Count);
        }

        [Fact]
        public void AColleagueInvitedFromTheMenuConfirmsTheCardAndTheTreeFollows()
        {
            Company company = Seed("己公司");
            Department dev = Depart(company, company.Root, "开发部");
            // 20002 connects before the invite so its socket is there to receive the card.
            Peer();
            Open();
            Click(0);
            // After Click(0) expands the root, row 1 is 开发部.
            Menu(1, "cmsDepartment", "AddMember");
            Pick("20002");

            // 20002 gets the card and confirms it; the signal reloads 20001's tree
            ChatMessage card = PeerGot(m => m.type == (int)kWCMessageType.CompanyInviteJoin);
            // The card carries the company id in objectId, the department id in fileName and the
            // company name in content.
            Assert.Equal(new[] { company.id, dev.id, "己公司" }, new[] { card.objectId, card.fileName, card.content });
            // Confirms as 20002 over HTTP with exactly the ids the card carried.
            Api("20002", "org/company/user/confirm/join", "companyId", card.objectId, "departmentId", card.fileName);
            // The reload collapses the tree back to a single root row.
            Until(() => Adapter().GetItemCount() == 1);
            Click(0);
            // After expanding again, 开发部 lists 20002 as its employee.
            Assert.Equal(new[] { "20002" }, Adapter().GetIndexData(1).employees.Select(e => e.userId));

            // with no confirmation needed the colleague joins at once and the department's list is read again
            company.inviteJoinCompanyIsNeedUserConfirm = 0;
            Messenger.Default.Send("x", "join_company");
            Until(() => Adapter().GetItemCount() == 1);
            Click(0);
            Menu(1, "cmsDepartment", "AddMember");
            Pick("20003");
            // 20003 joins at once, so 开发部 holds both colleagues without any confirmation step.
            Until(() => Adapter().GetIndexData(1).employees.Count == 2);
            Assert.Contains(dev.employees, e => e.userId == "20003");
        }

        [Fact]
        public void AnInvitationCardInTheChatJoinsTheCompany()
        {
            // 20002 creates the company, so 20001 is not yet a member.
            Company company = Seed("庚公司", "20002");
            Open();
            // 20002 invites 20001 over HTTP, which puts the invitation card into their chat.
            Api("20002", "org/company/invite/user/join", "companyId", company.id, "departmentId", company.Root.id, "inviteUserIdStr", "20001");
            Find<RecentListLayout>(main).OpenChat(FriendDao.Instance.GetByUserId("20002"));
            var panel = Find<ShowMsgPanel>(main);
            EQInvateCompany card = null;
            Until(() => (card = FindAll<EQInvateCompany>(panel).FirstOrDefault()) != null);
            // The card's click handler is expected to report that it handled the click.
            Assert.True(card.OnClickInterceptEvent());
            Until(() => company.IsMember("20001"));
            Until(() => card.messageObject.isDownload == 1);
            // The chat took the screen, so the directory panel is shown again before reading its
            // rows.
            main.ShowNavPanel(layout);
            Until(() => Rows().Contains("庚公司"));

            // not its creator: the menu quits the company
            AnswerMessageBox(DialogResult.Yes, () => Menu(0, "cmsCompany", "DeleteCompany"));
            // The menu item reads 退出公司 because 20001 is not the creator, and choosing it quits
            // instead of deleting.
            Assert.Equal("退出公司", Field<ToolStripMenuItem>(layout, "DeleteCompany").Text);
            Until(() => !company.IsMember("20001") && Rows().Length == 0);
        }

        [Fact]
        public void AJoinRequestShowsTheRedDotAndIsAgreedInTheVerifyWindow()
        {
            // 辛公司 is created by 20001 and 壬公司 by 20002, so each user applies to the other's
            // company.
            Company mine = Seed("辛公司"), theirs = Seed("壬公司", "20002");
            Peer();
            Open();

            // 20001 finds 20002's company and asks to join: 20002 gets the request, the tree shows it waiting
            var query = new FrmCompanyQuery();
            query.Show();
            query.Search("壬");
            ButtonEx apply = null;
            // The search answers after a request; the test waits for the 申请加入 button before
            // clicking it.
            Until(() => (apply = FindAll<ButtonEx>(query).FirstOrDefault(b => b.Text == "申请加入")) != null);
            // Call invokes the protected OnClick through reflection and then pumps messages.
            Call(apply, "OnClick", EventArgs.Empty);
            ChatMessage request = PeerGot(m => m.type == (int)kWCMessageType.CompanyApplyJoin);
            // The request names the company in objectId and the applicant in fileName.
            Assert.Equal(new[] { theirs.id, "20001" }, new[] { request.objectId, request.fileName });
            Until(() => Rows().Contains("壬公司"));
            // The company 20001 applied to shows as a row marked as waiting for verification.
            Assert.True(((UseCompanyItem)List().GetItemControl(Array.IndexOf(Rows(), "壬公司"))).Verifying);

            // 20002 asks to join 20001's company: the dot shows until the verify window opens; agreeing lets them in
            Api("20002", "org/company/apply/join", "companyId", mine.id);
            // The red dot is a control named "redPoint" added to the layout.
            Until(() => layout.Controls.ContainsKey("redPoint"));
            Call(layout, "btnVerifyNotify_Click", null, EventArgs.Empty);
            var verify = Applicate.GetWindow<FrmCompanyVerfiy>();
            // Opening the verify window removes the dot.
            Until(() => !layout.Controls.ContainsKey("redPoint"));
            ButtonEx agree = FindAll<ButtonEx>(verify).Single(b => b.Text == "同意");
            Call(agree, "OnClick", EventArgs.Empty);
            // Once agreed, 20002 is a member and the window has no buttons left.
            Until(() => mine.IsMember("20002") && !FindAll<ButtonEx>(verify).Any());
            // No join request is left in the local message store.
            Assert.Empty(MessageObjectDao.Instance.GetCompanyApplyMessage());
        }

        [Fact]
        public void TheTreeSearchAndTheColleagueDialogFindColleagues()
        {
            Company company = Seed("癸公司");
            Department dev = Depart(company, company.Root, "测试部", "20002");
            // 赵六 (20009) is a colleague but no local friend
            dev.employees.Add(new Employee { userId = "20009", nickname = "赵六", departmentId = dev.id, companyId = company.id });
            Open();
            layout.SearchText("赵");
            // While searching, the list shows search rows instead of tree rows.
            Until(() => List().GetItemControl(0) is CompanySearchItem);
            var hit = (CompanySearchItem)List().GetItemControl(0);
            Assert.Equal(dev.id, hit.DepartmentId);
            // One hit only, 赵六's department.
            Assert.Equal(1, Field<CompanySearchAdapter>(layout, "mSearchAdapter").GetItemCount());
            // Calls the private handler with the hit as sender, as a click would.
            Call(layout, "SearchItem_MouseDown", hit, null);
            var detail = Find<DepartmentDetailLayout>(main);
            Assert.Equal("测试部", detail.Department.departName);

            // 查找同事 over the department, filtered; 发消息 opens the chat with the stranger
            Call(FindAll<ButtonEx>(detail).Single(b => b.Text == "查找同事"), "OnClick", EventArgs.Empty);
            var search = Applicate.GetWindow<FrmMycoolleageSearch>();
            // The colleague window lists both people of 测试部, 李四 and 赵六, before any filter.
            Until(() => FindAll<UserSearmycollage>(search).Count() == 2);
            Field<UserSearch>(search, "txtKeyWord").txt_Search.Text = "赵";
            // The query reads the text box and keeps only 赵六.
            Call(search, "btnQuery_Click", null, EventArgs.Empty);
            UserSearmycollage row = FindAll<UserSearmycollage>(search).Single();
            Call(row.btnChat, "OnClick", EventArgs.Empty);
            Until(() => Find<ShowMsgPanel>(main).ChooseTarget?.UserId == "20009");
            // Starting the chat closes the colleague window.
            Assert.True(search.IsDisposed);
        }

        [Fact]
        public void CompanyAndDepartmentGroupsAreCreatedWithTheColleaguesThenOpened()
        {
            Company company = Seed("子公司");
            Department ops = Depart(company, company.Root, "运营部", "20002", "20003");
            Open();
            Menu(0, "cmsCompany", "CreateCompanyGroup");
            // The test expects a company group's room id to be "company_room_" plus the root
            // department's id.
            string jid = "company_room_" + company.Root.id;
            // 20001 and both colleagues make three members.
            Until(() => server.Store.FindRoom(jid)?.members.Count == 3);
            Assert.Equal("子公司", server.Store.FindRoom(jid).name);

            // the department's group: with the colleagues picked
            Click(0);
            Menu(1, "cmsDepartment", "tsmCreateDepart");
            Pick("20002");
            // Only 20002 is picked, so this room ends up with two members, not three.
            Until(() => server.Store.FindRoom("company_room_" + ops.id)?.members.Count == 2);

            // once there, the company's group opens as a chat
            main.ShowNavPanel(layout);
            // Once the room is in the local friend table, the same menu item opens its chat
            // instead of creating it again.
            Until(() => FriendDao.Instance.GetByUserId(jid) != null);
            Menu(0, "cmsCompany", "CreateCompanyGroup");
            Until(() => Find<ShowMsgPanel>(main).ChooseTarget?.UserId == jid);
        }

        /// <summary>Shows the "同事" entry and waits for the tree's first load.</summary>
        private void Open()
        {
            main.ShowNavPanel(layout);
            // The adapter's private root field is set only after the first reply, which marks the
            // tree as loaded.
            Until(() => Field<DepartmentData>(Adapter(), "root") != null);
        }

        /// <summary>Ticks these contacts in the open picker and confirms it.</summary>
        private void Pick(params string[] userIds)
        {
            FrmFriendSelect picker = Applicate.GetWindow<FrmFriendSelect>();
            // Picker rows are found by their runtime type name and their public Friend field read
            // through reflection.
            foreach (Control row in FindAll<Control>(picker).Where(c => c.GetType().Name == "PickRow" && userIds.Contains(((Friend)c.GetType().GetField("Friend").GetValue(c)).UserId)))
            {
                Call(row, "OnClick", EventArgs.Empty);
            }
            Call(picker, "Confirm");
        }

        /// <summary>
        /// Re-read on every call, so a reload that swaps the adapter is still seen.
        /// </summary>
        private CompanyListAdapter Adapter() => Field<CompanyListAdapter>(layout, "mAdapter");

        private SuperListView List() => Field<SuperListView>(layout, "xListView");

        private string[] Rows()
        {
            // Pumping first lets posted updates land; every row's text is departName, and the
            // root's is the company name from Seed.
            Pump();
            return Enumerable.Range(0, Adapter().GetItemCount()).Select(i => Adapter().GetIndexData(i).departName).ToArray();
        }

        /// <summary>A left click on a row of the tree.</summary>
        private void Click(int row)
        {
            // Calls the public handler directly with no mouse arguments, then pumps so the
            // expansion shows.
            layout.ItemNode_MouseDown((UseCompanyItem)List().GetItemControl(row), null);
            Pump();
        }

        /// <summary>Opens the context menu over a row (null: as the "+" button does) and chooses an item.</summary>
        private void Menu(int? row, string menu, string item)
        {
            // The strip is shown over the target, the named item clicked, and the strip closed, so
            // each call leaves no menu open.
            var strip = Field<ContextMenuStrip>(layout, menu);
            Control target = row.HasValue ? List().GetItemControl(row.Value) : layout;
            // Mono sets the menu's source control on a right click, not in Show
            typeof(ContextMenuStrip).GetMethod("SetSourceControl", BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(strip, new object[] { target });
            strip.Show(target, new System.Drawing.Point(5, 5));
            Field<ToolStripMenuItem>(layout, item).PerformClick();
            strip.Close();
            Pump();
        }

        /// <summary>Types the name into the open name dialog and confirms it.</summary>
        private void NameDialog(string name)
        {
            FrmMyColleagueEidt dialog = null;
            Until(() => (dialog = Applicate.GetWindow<FrmMyColleagueEidt>()) != null);
            // it opens over the directory on the screen
            Assert.True(layout.RectangleToScreen(layout.ClientRectangle).Contains(dialog.Left + dialog.Width / 2, dialog.Top + dialog.Height / 2));
            // The dialog may be hidden rather than disposed, as the tests reuse it, so the wait
            // accepts either.
            dialog.NameEdit = name;
            Call(dialog, "Confirm");
            Until(() => dialog.IsDisposed || !dialog.Visible);
            Pump();
        }

        /// <summary>Runs action, answering the message box it shows.</summary>
        private static void AnswerMessageBox(DialogResult answer, Action action)
        {
            // A WinForms timer ticks on this thread's message loop, including the loop a modal box
            // runs; every 200 ms it gives the first modal form the answer, which closes it.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (box != null)
                {
                    box.DialogResult = answer;
                }
            };
            timer.Start();
            action();
            // Disposed once action returns; if no box ever appeared, the ticks simply found
            // nothing.
            timer.Dispose();
        }

        private Company Seed(string name, string creator = "20001")
        {
            // The first department added is the root, of type 1 and named after the company; the
            // creator joins it with role 1.
            var company = new Company { id = Store.NewId(), companyName = name, createUserId = creator };
            company.Departments.Add(new Department { id = Store.NewId(), companyId = company.id, departName = name, createUserId = creator, type = 1 });
            company.Root.employees.Add(new Employee { userId = creator, nickname = server.Store.FindUser(creator).nickname, departmentId = company.Root.id, companyId = company.id, role = 1 });
            // Only the dictionary write is locked; the later Depart calls change the company
            // object without a lock.
            lock (server.Store.Sync)
            {
                server.Store.Companies[company.id] = company;
            }
            return company;
        }

        private Department Depart(Company company, Department parent, string name, params string[] users)
        {
            // Departments inherit the company's creator; users are looked up in the server's store
            // for their nicknames.
            var department = new Department { id = Store.NewId(), companyId = company.id, parentId = parent.id, departName = name, createUserId = company.createUserId };
            department.employees.AddRange(users.Select(u => new Employee { userId = u, nickname = server.Store.FindUser(u).nickname, departmentId = department.id, companyId = company.id }));
            company.Departments.Add(department);
            return department;
        }

        /// <summary>Calls a path as userId; the reply's data.</summary>
        private JToken Api(string userId, string path, params string[] pairs)
        {
            // Pairs alternate name and value, so ("companyId","c1") adds "&companyId=c1"; only the
            // values are escaped, and an odd count fails at pairs[i + 1].
            var query = new StringBuilder("access_token=" + server.Store.NewToken(userId));
            for (int i = 0; i < pairs.Length; i += 2)
            {
                query.Append('&').Append(pairs[i]).Append('=').Append(Uri.EscapeDataString(pairs[i + 1]));
            }
            JObject reply = JObject.Parse(new WebClient { Encoding = Encoding.UTF8 }.DownloadString(server.BaseUrl + path + "?" + query));
            // Any refusal fails the test here, since resultCode must be 1.
            Assert.Equal(1, (int)reply["resultCode"]);
            return reply["data"];
        }

        private void Peer()
        {
            peer = new SocketCore();
            peer.MessageReceived += m =>
            {
                lock (peerReceived)
                {
                    peerReceived.Add(m);
                }
            };
            // 20002 signs in with its own fresh token; the wait ends only when the server has
            // authenticated it.
            peer.Start("127.0.0.1", socketPort, "20002", server.Store.NewToken("20002"));
            Until(() => peer.State == SocketConnectionState.Authenticated);
        }

        private ChatMessage PeerGot(Func<ChatMessage, bool> match)
        {
            ChatMessage found = null;
            Until(() =>
            {
                lock (peerReceived)
                {
                    // found is set inside the lambda, so it is non-null once Until returns.
                    return (found = peerReceived.FirstOrDefault(match)) != null;
                }
            });
            return found;
        }

        private static object Call(object target, string name, params object[] args)
        {
            // Walks up the base types with DeclaredOnly so private handlers of base classes are
            // found; it matches only by name and parameter count, pumps after the call, and throws
            // MissingMethodException when nothing fits.
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                if (method != null)
                {
                    object result = method.Invoke(target, args);
                    Pump();
                    return result;
                }
            }
            throw new MissingMethodException(target.GetType().Name, name);
        }
    }
}
