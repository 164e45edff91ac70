/*
 * Loads the signed-in user's companies and departments from the server, builds them into a tree
 * under a synthetic root node, and shows that tree in the list view through a tree adapter.
 * Right-clicking a row first runs RightMenuStrip_Opening, which stores the row in mCurrentItem.
 * Every menu handler then reads that shared field to create, rename or delete departments and
 * companies, invite members, or open or create company and department group chats. Typing in the
 * search box swaps in a second adapter that lists matching employees, and clicking a result swaps
 * the tree back. Changes are reported to other views through Messenger messages, and a
 * "join_company" message reloads the whole tree.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Drawing;
using WinFrmTalk.View;
using WinFrmTalk.View.list;
using WinFrmTalk.Controls;
using TestListView;

namespace WinFrmTalk {
    public partial class CompanyListLayout : UserControl {
        /// <summary>
        /// Told which node is selected: it gets null after every reload and the clicked node on a
        /// left click. It must be set before a load reply arrives, because the handlers call it
        /// directly.
        /// </summary>
        public FrmMain MainForm { set; get; }

        /// <summary>
        /// Tree adapter. It is handed to the list view again after every reload and every expand or
        /// collapse, so that the rows follow the tree.
        /// </summary>
        private CompanyListAdapter mAdapter;
        /// <summary>
        /// Adapter for employee search results. It is shown only while a non-empty search text is
        /// active.
        /// </summary>
        private CompanySearchAdapter mSearchAdapter;
        /// <summary>
        /// Synthetic root whose children are the company nodes. Each successful load replaces it
        /// with a new tree, and search and id lookup both walk down from it.
        /// </summary>
        private DepartmentData mRootData;
        /// <summary>
        /// Row that the last context menu opened over, or the last row clicked. Every menu action
        /// takes its company id and node from here.
        /// </summary>
        private UseCompanyItem mCurrentItem;
        /// <summary>
        /// Time of the last load started by LoadData, in whatever units TimeUtils.CurrentTime
        /// returns. Direct calls to LoadCompanyList do not update it.
        /// </summary>
        private long last_load_time;
		/// <summary>
		/// Last text SearchText acted on. It starts as null, so the first non-empty text always
		/// runs a search.
		/// </summary>
		private string lastSearchText;

        public CompanyListLayout(){
            // InitializeComponent must run first, because LoadLanguageText overwrites the texts of
            // the menu items it creates.
            this.InitializeComponent();
			this.LoadLanguageText();
            mAdapter = new CompanyListAdapter();
            // Both adapters get a back reference to this control as listLayout.
            mAdapter.listLayout = this;
            mSearchAdapter = new CompanySearchAdapter();
            mSearchAdapter.listLayout = this;
            mRootData = new DepartmentData();
            // After this, any "join_company" message, including the one CreateCompany_Http sends,
            // reloads the list.
            this.RegisterMessenger();
			// 绑定搜索器
			this.UserSearch.tips = LanguageXmlUtils.GetValue("search_company", "搜索同事", false);
			// The search box now calls SearchText with its current text.
			this.UserSearch.SearchEvent += this.SearchText;
        }

		/// <summary>
		/// Replaces each menu item's text with the localized value for its key, falling back to the
		/// designer text. It does nothing when multi-language support is off. DeleteCompany's text
		/// is rewritten again per row by BindEvent and RightMenuStrip_Opening.
		/// </summary>
		private void LoadLanguageText() {
			if (!Applicate.ENABLE_MULTI_LANGUAGE) {
				return;
			}

			this.AddSubdivisions.Text = LanguageXmlUtils.GetValue("add_department", this.AddSubdivisions.Text);                 // 添加子部门
			this.AddMember.Text = LanguageXmlUtils.GetValue("label_add_member", this.AddMember.Text);                          // 添加成员
			this.EditDepartmentName.Text = LanguageXmlUtils.GetValue("modify_department_name", this.EditDepartmentName.Text);  // 修改部门名
			this.DeleteDepartment.Text = LanguageXmlUtils.GetValue("delete_department", this.DeleteDepartment.Text);           // 删除部门
			this.tsmCreateDepart.Text = LanguageXmlUtils.GetValue("create_department_group", this.tsmCreateDepart.Text);       // 创建部门群
			this.tsmDepartChat.Text = LanguageXmlUtils.GetValue("create_department_group_chat", this.tsmDepartChat.Text);      // 创建部门聊天群

			this.AddDepartment.Text = LanguageXmlUtils.GetValue("add_department", this.AddDepartment.Text);                 // 添加部门
			this.EditCompany.Text = LanguageXmlUtils.GetValue("modify_company_name", this.EditCompany.Text);                // 修改公司名
			this.LookCompanyEqcode.Text = LanguageXmlUtils.GetValue("QR_code", this.LookCompanyEqcode.Text);                // 公司二维码
			this.DeleteCompany.Text = LanguageXmlUtils.GetValue("quit_company", this.DeleteCompany.Text);                    // 退出公司
			this.CreateCompanyGroup.Text = LanguageXmlUtils.GetValue("create_company_group", this.CreateCompanyGroup.Text); // 创建公司群

			this.CreateCompany.Text = LanguageXmlUtils.GetValue("btn_create_company", this.CreateCompany.Text);             // 创建公司	
			this.SearchCompany.Text = LanguageXmlUtils.GetValue("search_company", this.SearchCompany.Text);                 // 搜索公司
		}

        private void RegisterMessenger() {
            // The message payload is a string company id.
            Messenger.Default.Register<string>(this, "join_company", JoinCompany);
        }

        /// <summary>
        /// The id is not used; any join reloads every company.
        /// </summary>
        private void JoinCompany(string companyId) {
            LoadCompanyList();
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        public void LoadData() {
            // Throttles reloads: a load starts only if more than 900 units have passed since the
            // last one. For example, with the last load at 1000, a call at 1500 (gap 500) does
            // nothing, while a call at 2000 (gap 1000) loads and stores 2000.
            long now = TimeUtils.CurrentTime();
            if ((now - last_load_time) > 900L) {
                last_load_time = now;
                LoadCompanyList();
            }
        }

        /// <summary>
        /// 加载部门数据
        /// </summary>
        public void LoadCompanyList(string currText = "") {
            // Fetches every company of the current user, each with its flat list of departments.
            // On success the tree is rebuilt; otherwise the existing adapter is shown again and
            // the main form's selection is cleared. The currText argument is not read.
            HttpUtils.Instance.Get()
                .Url(Applicate.URLDATA.data.apiUrl + "org/company/getByUserId")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("userId", Applicate.MyAccount.userId).NoErrorTip().Build()
                .ExecuteList<HttpComanysData>((bool state, HttpComanysData resultData) => {
                    if (state) {
                        this.HanldeHttpData(resultData);
                    }
                    else {
                        // The adapter still holds the last tree it was given, so after a failure
                        // the list keeps showing the previous data.
                        this.xListView.SetAdapter(mAdapter);
                        MainForm.SelectCompany(null);
                    }
                });
        }

        /// <summary>
        /// Builds a new tree from the server reply. A null reply, or a reply with null data,
        /// returns at once and leaves the old tree and adapter in place.
        /// </summary>
        private void HanldeHttpData(HttpComanysData colleague_data) {
            if (colleague_data == null || colleague_data.data == null) {
                return;
            }
            // A fresh root is built on each load. It is marked expanded so that the company rows
            // under it are shown.
            mRootData = new DepartmentData();
            mRootData.IsRoot = true;
            mRootData.IsExpand = true;
            foreach (ComanyData comdata in colleague_data.data) {
                List<DepartmentData> departments = comdata.departments;
                // The first entry of each company's department list is taken as that company's
                // root node.
                DepartmentData rootData = departments[0];
                // Sets verify_check to 1 when the company's isChecked is 0, and to 0 for any other
                // value.
                rootData.verify_check = (comdata.isChecked == 0) ? 1 : 0; // 审核消息更新
                foreach (DepartmentData data in departments) {
                    // Every node, the company's own too, carries the company's invitation setting,
                    // so a department added later under it takes the setting over.
                    data.invate_comfirm = comdata.inviteJoinCompanyIsNeedUserConfirm;
                    // Type 1 nodes hang directly under the synthetic root. Skipping the inner scan
                    // for them means their direct children are attached only once, through the
                    // parentId check below.
                    if (data.type == 1) {
                        this.InsertItemData(mRootData, data);
                        continue;
                    }
                    // Departments whose parent is the company root node are attached to it.
                    if (rootData.id == data.parentId) {
                        this.InsertItemData(rootData, data);
                    }
                    // Attaches children by scanning the whole list again for each node. For [C
                    // (type 1), A (parent C), B (parent A)]: C goes under the root; A goes under
                    // C, and the scan then puts B under A; B's own scan finds nothing.
                    foreach (DepartmentData sub_data in departments) {
                        if (data.id == sub_data.parentId) {
                            this.InsertItemData(data, sub_data);
                        }
                    }
                }
            }

            // The adapter gets the new root, the list view is rebuilt from it, and the main form's
            // selection is cleared.
            mAdapter.BindFriendData(mRootData);
            xListView.SetAdapter(mAdapter);
            MainForm.SelectCompany(null);
        }

        /// <summary>
        /// Links a child under a parent. The child's level is the parent's level plus one, so
        /// company nodes sit one level below the root. The child is placed at position 0 of the
        /// parent, and it keeps a ParentNode back link that QueryCompanyNote and department
        /// deletion rely on.
        /// </summary>
        private void InsertItemData(DepartmentData root, DepartmentData data) {
            data.NodeLevel = root.NodeLevel + 1;
            root.InsertNode(data, 0);
            data.ParentNode = root;
        }

        /// <summary>
        /// Depth-first search from the given node that returns the first node whose id matches, or
        /// null when none does.
        /// </summary>
        private DepartmentData FindDepartmentById(DepartmentData data, string id) {
            if (data.id == id) {
                return data;
            }
            if (data.ExistChild) {
                foreach (DepartmentData child in data.childNode) {
                    DepartmentData found = FindDepartmentById(child, id);
                    if (found != null) {
                        return found;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Wires a tree row when it is bound. Rows still awaiting verification get no mouse handler
        /// and no menu, so they can be neither selected nor acted on. The shared DeleteCompany text
        /// is set from this row, so the row bound last decides it until a menu opens.
        /// </summary>
        internal void BindEvent(UseCompanyItem useNode) {
            // 有待验证的用户不能操作
            if (useNode.Verifying) {
                return;
            }
            useNode.MouseDown += ItemNode_MouseDown;
            if (useNode.ItemData.type == 1) {
                if (useNode.IsCreated) {
                    this.DeleteCompany.Text = LanguageXmlUtils.GetValue("destory_company", "删除公司", false);
                }
                else {
                    this.DeleteCompany.Text = LanguageXmlUtils.GetValue("quit_company", "退出公司", false);
                }
                // Company rows use the company menu and all other rows use the department menu.
                // Both menus run RightMenuStrip_Opening when they open.
                useNode.ContextMenuStrip = this.cmsCompany;
            }
            else {
                useNode.ContextMenuStrip = this.cmsDepartment;
            }
        }

        /// <summary>
        /// A null e is handled like a left click. A left click toggles the node, rebuilds the rows
        /// if the node has children, marks the row selected and reports the node to the main form.
        /// Any other button only marks the row selected, and its context menu opens by itself.
        /// </summary>
        internal void ItemNode_MouseDown(object sender, MouseEventArgs e) {
            UseCompanyItem item = sender as UseCompanyItem;
            if (e == null || e.Button == MouseButtons.Left) {
                item.ExpendToggle();
                if (item.ItemData.ExistChild) {
                    // bugfix:剪办法规避掉新增子部门时滚动条位置发生变化
                    int wasFirstIndex = this.xListView.FristIndex;
                    this.xListView.SetAdapter(mAdapter);
                    this.xListView.ShowRangeStart(wasFirstIndex, 0);
                    // After the rebuild the clicked control may no longer be the one shown, so the
                    // selection is found again by data.
                    this.UpdateSelectItem(item, true);
                }
                else {
                    this.UpdateSelectItem(item, false);
                }
                MainForm.SelectCompany(item.ItemData);
            } else {
                this.UpdateSelectItem(item, false);
            }
        }

        /// <summary>
        /// Unmarks the previous selection, skipping it if a rebuild has disposed it. With clear
        /// false the given control is selected directly. With clear true every adapter index is
        /// scanned, and the row whose data EqualsData matches is selected through the list view's
        /// control at that index.
        /// </summary>
        private void UpdateSelectItem(UseCompanyItem item, bool clear) {
            if (mCurrentItem != null && !mCurrentItem.IsDisposed) {
                mCurrentItem.IsSelected = false;
            }
            if (!clear) {
                item.IsSelected = true;
                mCurrentItem = item;
                return;
            }
            for (int i = 0; i < mAdapter.GetItemCount(); i++) {
                if (mAdapter.GetIndexData(i).EqualsData(item.ItemData)) {
                    UseCompanyItem it = (UseCompanyItem)this.xListView.GetItemControl(i);
                    // GetItemControl can give null for a matching index. In that case nothing is
                    // marked, and mCurrentItem keeps the previous, now unselected, row.
                    if (it != null) {
                        it.IsSelected = true;
                        mCurrentItem = it;
                    }
                }
            }
        }

        /// <summary>
        /// 添加部门（根目录）
        /// </summary>
        private void AddDepartment_Click(object sender, EventArgs e) {
            // Any open name editor is closed and a new one is built, so the reply callback always
            // belongs to this action. The menu is the company menu, so the new department's parent
            // is the company node.
            FrmMyColleagueEidt pcName = Applicate.GetWindow<FrmMyColleagueEidt>();
            if (pcName == null) {
                pcName = new FrmMyColleagueEidt();
            }
            else {
                pcName.Close();
                pcName = new FrmMyColleagueEidt();
            }
            // Centres the window on this control's bounds on screen using integer division. With
            // this.Width 235 and a window 300 wide, X becomes the control's screen X + (-65 / 2) = X - 32.
            pcName.Location = new Point(PointToScreen(Point.Empty).X + (this.Width - pcName.Width) / 2, PointToScreen(Point.Empty).Y + (this.Height - pcName.Height) / 2);
            // On confirm the editor is popped and closed before the request is sent.
            pcName.ColleagueName((string data) => {
                HttpUtils.Instance.PopView(pcName);
                pcName.Close();
                this.AddDepartment_Http(data);
            });
            // Department names are limited to 20 characters here.
            pcName.maxLength = 20;
            string title = LanguageXmlUtils.GetValue("title_create_department", "创建部门", false);
            string label = LanguageXmlUtils.GetValue("name_department_name", "部门名称", true);
            pcName.ShowThis(title, label, true);
        }

        /// <summary>
        /// 请求创建一个部门名
        /// </summary>
        private void AddDepartment_Http(string name) {
            // Creates a department whose parent is the current row's node. On success the node is
            // added to the tree and shown; a failure leaves the tree unchanged.
            HttpUtils.Instance.Get()
                .Url(Applicate.URLDATA.data.apiUrl + "org/department/create")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("companyId", mCurrentItem.CompanyId)
                .AddParams("parentId", mCurrentItem.ItemData.id)
                .AddParams("departName", name)
                .AddParams("createUserId", Applicate.MyAccount.userId).Build().ExecuteJson<DepartmentData>((bool suss, DepartmentData departments) => {
                    if (suss) {
                        this.ShowNewDepartment(departments);
                    }
                });
        }

        /// <summary>
        /// Inserts the new department under the current node and adds its row. A closed node is
        /// opened first (its rows laid out again), since a row under a closed node is not shown.
        /// </summary>
        private void ShowNewDepartment(DepartmentData departments) {
            // The new node takes the parent's invitation setting, as nodes loaded by
            // HanldeHttpData do.
            departments.invate_comfirm = mCurrentItem.ItemData.invate_comfirm;
            InsertItemData(mCurrentItem.ItemData, departments);
            // A closed parent is opened first. The full rebuild then shows every child, including
            // the new one, so no single insert is needed.
            if (!mCurrentItem.ItemData.IsExpand) {
                mCurrentItem.ExpendToggle();
                int wasFirstIndex = this.xListView.FristIndex;
                this.xListView.SetAdapter(mAdapter);
                this.xListView.ShowRangeStart(wasFirstIndex, 0);
                return;
            }
            // When the parent is already open, only the new row is inserted, at the index the
            // adapter computes for the node. This avoids rebuilding the whole list.
            int indexDepart = mAdapter.GetIndexByNodex(departments);
            this.xListView.InsertItem(indexDepart);
        }

        //添加子部门
        private void AddSubdivisions_Click(object sender, EventArgs e) {
            // Same flow as AddDepartment_Click, started from the department menu, so the new
            // node's parent is a department.
            FrmMyColleagueEidt pcName = Applicate.GetWindow<FrmMyColleagueEidt>();
            if (pcName != null) {
                pcName.Close();
            }
            pcName = new FrmMyColleagueEidt();
            pcName.maxLength = 20;
            pcName.Location = new Point(PointToScreen(Point.Empty).X + (this.Width - pcName.Width) / 2, PointToScreen(Point.Empty).Y + (this.Height - pcName.Height) / 2);
            pcName.ColleagueName((data) => {
                HttpUtils.Instance.PopView(pcName);
                pcName.Close();
                this.AddSubdivisions_Http(data);
            });
            string title = LanguageXmlUtils.GetValue("title_add_sub-department", "添加子部门", false);
            string label = LanguageXmlUtils.GetValue("name_sub-department_name", "部门名称", true);
            pcName.ShowThis(title, label, true);
        }

        //添加子部门请求
        private void AddSubdivisions_Http(string name) {
            // Sends the same request as AddDepartment_Http and adds the same way; the only
            // difference is the success tip.
            HttpUtils.Instance.Get()
                .Url(Applicate.URLDATA.data.apiUrl + "org/department/create")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("companyId", mCurrentItem.CompanyId)
                .AddParams("parentId", mCurrentItem.ItemData.id)
                .AddParams("departName", name)
                .AddParams("createUserId", Applicate.MyAccount.userId).Build().ExecuteJson<DepartmentData>((bool suss, DepartmentData departments) => {
                    if (suss) {
                        this.ShowNewDepartment(departments);
                        HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("created_successfully", "创建成功", false));
                    }
                });
        }

        //修改公司名
        private void EditCompany_Click(object sender, EventArgs e) {
            // If no name editor is open, a new one is built and prefilled with the current name.
            // If one is open, it is reused and given the current name.
            FrmMyColleagueEidt pcName = Applicate.GetWindow<FrmMyColleagueEidt>();
            if (pcName == null) {
                pcName = new FrmMyColleagueEidt();
                pcName.NameEdit = mCurrentItem.DepartName;
                pcName.maxLength = 20;
                pcName.Location = new Point(PointToScreen(Point.Empty).X + (this.Width - pcName.Width) / 2, PointToScreen(Point.Empty).Y + (this.Height - pcName.Height) / 2);
            }
            else {
                // When the edit window is already open it is reused: its text is refreshed and it
                // is restored from minimised. The name callback below is bound to this action.
                pcName.NameEdit = mCurrentItem.DepartName;      // 当前编辑框中展示的文本
                if (pcName.WindowState == FormWindowState.Minimized) {
                    pcName.WindowState = FormWindowState.Normal;
                }
                pcName.Activate();
            }
            pcName.ColleagueName((data) => {
                HttpUtils.Instance.PopView(pcName);
                pcName.Close();
                this.EditCompany_Http(data);
            });

            string title = LanguageXmlUtils.GetValue("title_modify_company_name", "修改公司名称", false);
            string label = LanguageXmlUtils.GetValue("name_company_name", "公司名称", true);
            pcName.ShowThis(title, label, true);
        }

        //修改公司名http请求
        private void EditCompany_Http(string data) {
            // Renames the company. On success the row shows the new name, and the node is
            // broadcast with "update_dpartment_name", the same message a department rename sends.
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "org/company/modify")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("companyId", this.mCurrentItem.CompanyId)
                .AddParams("companyName", data).Build().Execute((bool suss, Dictionary<string, object> resultData) => {
                    if (suss) {
                        mCurrentItem.UpdateName(data);
                        Messenger.Default.Send(this.mCurrentItem.ItemData, "update_dpartment_name");
                    }
                });
        }

        //公司二维码
        private void LookCompanyEqcode_Click(object sender, EventArgs e) {
            // Centres the QR code window on the main window rather than on this control, and
            // passes the company id and the node's name. The menu item is enabled only for rows
            // whose IsCreated is true.
            FrmQRCode pc = new FrmQRCode();
            Control desktop = Applicate.GetWindow<FrmMain>();
            pc.Location = new Point(desktop.Location.X + (desktop.Width - pc.Width) / 2, desktop.Location.Y + (desktop.Height - pc.Height) / 2);
            pc.CompanyShow(mCurrentItem.CompanyId,mCurrentItem.ItemData.departName);
        }

        //退出公司
        private void QuitCompany_Click(object sender, EventArgs e) {
            // No menu item calls this directly. DeleteCompany_Click routes here when the current
            // row's IsCreated is false.
            DialogResult result = MessageBox.Show("确认退出此公司", "系统提示", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (result == DialogResult.Yes) {
                HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "org/company/quit")
                    .AddParams("access_token", Applicate.Access_Token)
                    .AddParams("companyId", this.mCurrentItem.CompanyId)
                    .AddParams("userId", Applicate.MyAccount.userId)
                    .Build().Execute((bool suss, Dictionary<string, object> data) => {
                        if (suss) {
                            HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("exit_succeeded", "退出成功", false));
                            // The company id is taken before the reload starts, so the
                            // "delete_company" message carries the id of the company that was
                            // left.
                            string companyId = mCurrentItem.CompanyId;
                            this.LoadCompanyList();
                            Messenger.Default.Send(companyId, "delete_company");
                        }
                    });
            }
        }

        //删除公司
        private void DeleteCompany_Click(object sender, EventArgs e) {
            // Rows whose IsCreated is false quit the company instead, matching the label set in
            // RightMenuStrip_Opening.
            if (!mCurrentItem.IsCreated) {
                this.QuitCompany_Click(sender, e);
                return;
            }
            DialogResult result = MessageBox.Show("确认删除此公司", "系统提示", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (result == DialogResult.Yes) {
                HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "org/company/delete")
                    .AddParams("access_token", Applicate.Access_Token)
                    .AddParams("companyId", this.mCurrentItem.CompanyId)
                    .AddParams("userId", Applicate.MyAccount.userId)
                    .Build().Execute((bool suss, Dictionary<string, object> data) => {
                        if (suss) {
                            HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("deletion_succeeded", "删除成功", false));
                            string companyId = mCurrentItem.CompanyId;
                            this.LoadCompanyList();
                            Messenger.Default.Send(companyId, "delete_company");
                        }
                    });
            }
        }

        // 添加成员
        private void AddMember_Click(object sender, EventArgs e) {
            // 查询分支机构群内的成员，但不在本群内的显示出来
            List<RoomMember> members = new List<RoomMember>();
            // Walks up from the department's parent to the company node and gathers the user id of
            // every member in that company.
            DepartmentData company = this.QueryCompanyNote(mCurrentItem.ItemData.ParentNode);
            this.LoopDepartmentMember(members, company);
            // If a picker window is already open, it is only brought forward and this call ends
            // there.
            FrmFriendSelect select = Applicate.GetWindow<FrmFriendSelect>();
            if (select == null) {
                select = new FrmFriendSelect();
            } else {
                select.Activate();
                return;
            }
            // Ids are joined with a trailing space each, so users u1 and u2 give "u1 u2 ". The
            // text stays empty when the list is empty.
            string existent = "";
            if (!UIUtils.IsNull(members)) {
                StringBuilder existentBuilder = new StringBuilder();
                foreach (RoomMember item in members) {
                    existentBuilder.Append(item.userId);
                    existentBuilder.Append(" ");
                }
                existent = existentBuilder.ToString();
            }
            
            select.LoadFriendsData(existent);
            // Joins the chosen user ids with commas and invites them into the current department.
            select.AddConfrmListener((UserFriends) => {
                if (UIUtils.IsNull(UserFriends)) {
                    return;
                }
                StringBuilder param = new StringBuilder();
                foreach (Friend item in UserFriends.Values) {
                    param.Append(item.UserId);
                    param.Append(",");
                }
                // Drops the trailing comma, so "a,b," becomes "a,b".
                param.Remove(param.Length - 1, 1);

                HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "org/company/invite/user/join")
                    .AddParams("access_token", Applicate.Access_Token)
                    .AddParams("inviteUserIdStr", param.ToString())
                    .AddParams("companyId", this.mCurrentItem.CompanyId)
                    .AddParams("departmentId", this.mCurrentItem.ItemData.id)
                    .Build().Execute((bool suss, Dictionary<string, object> data) => {
                        if (suss) {
                            // The row's invitation setting decides the outcome: with it set the
                            // user only gets a tip, and without it the department's members are
                            // reloaded.
                            if (mCurrentItem.InvateComfirm) {
                                HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("waiting_confirm_joining", "已发送邀请消息给对方,等待对方确认加入", false));
                            }
                            else {      // 后台设置不需要确认,直接加入并更新界面
                                HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("successfully_added", "添加成功", false));
                                this.RefreshMemberList(mCurrentItem.ItemData.id);
                            }
                        }
                    });
            });
        }

        /// <summary>
        /// Fetches the department's employees and puts them on the current row's node. It then
        /// broadcasts the node with "refresh_department_user" so that other views redraw its
        /// members.
        /// </summary>
        private void RefreshMemberList(string departmentId) {
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl+ "org/departmemt/empList").AddParams("departmentId", departmentId).NoErrorTip().Build()
                .ExecuteJson<List<EmployeesData>>((bool suss, List<EmployeesData> data) => {
                    if (suss) {
                        this.mCurrentItem.ItemData.employees = data;
                        Messenger.Default.Send(this.mCurrentItem.ItemData, "refresh_department_user");
                    }
                });
        }

        //修改部门名
        private void EditDepartmentName_Click(object sender, EventArgs e) {
            // Works like EditCompany_Click: a new editor is built, or an open one is reused,
            // prefilled with the current name.
            FrmMyColleagueEidt pcName = Applicate.GetWindow<FrmMyColleagueEidt>();
            if (pcName == null) {
                pcName = new FrmMyColleagueEidt();
                pcName.NameEdit = mCurrentItem.DepartName;
                pcName.maxLength = 20;
                pcName.Location = new Point(PointToScreen(Point.Empty).X + (this.Width - pcName.Width) / 2, PointToScreen(Point.Empty).Y + (this.Height - pcName.Height) / 2);
            }
            else {
                pcName.NameEdit = mCurrentItem.DepartName;      // 当前编辑框中展示的文本
                if (pcName.WindowState == FormWindowState.Minimized) {
                    pcName.WindowState = FormWindowState.Normal;
                }
                pcName.Activate();
            }
            pcName.ColleagueName((data) => {
                HttpUtils.Instance.PopView(pcName);
                pcName.Close();
                this.EditDepartmentName_Http(data);
            });

            string title = LanguageXmlUtils.GetValue("title_modify_department", "修改部门名称", false);
            string label = LanguageXmlUtils.GetValue("name_department_name", "部门名称", true);
            pcName.ShowThis(title, label, true);
        }

        //修改部门名http请求
        private void EditDepartmentName_Http(string name) {
            // Renames the department. On success the row text is updated and the node is broadcast
            // with "update_dpartment_name".
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "org/department/modify")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("departmentId", this.mCurrentItem.ItemData.id)
                .AddParams("dpartmentName", name).Build().Execute((bool suss, Dictionary<string, object> resultData) => {
                    if (suss) {
                        mCurrentItem.UpdateName(name);
                        Messenger.Default.Send(this.mCurrentItem.ItemData, "update_dpartment_name");
                    }
                });
        }

        /// <summary>
        /// 删除部门
        /// </summary>
        private void DeleteDepartment_Click(object sender, EventArgs e) {
            // 该部门下有子部门或成员不能被删除
            if (!this.mCurrentItem.ItemData.IsEmpty) {
                // A node whose IsEmpty is false has employees, and it is refused before any
                // confirmation.
                HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("exist_member_cannot_be_deleted", "该部门内存在成员，不能被删除", false));
                return;
            }
            // A node with child departments is also refused, so only leaf nodes with no members
            // reach the server.
            if (this.mCurrentItem.ItemData.ExistChild) {
                HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("exist_departments_cannot_deleted", "该部门下存在子部门，不能被删除", false));
                return;
            }

            DialogResult result = MessageBox.Show(LanguageXmlUtils.GetValue("are_you_sure_to_delete_this_department?", "确认删除此部门?", false), LanguageXmlUtils.GetValue("tips", "提示", false), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (result == DialogResult.Yes) {
                HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "org/department/delete")
                    .AddParams("access_token", Applicate.Access_Token)
                    .AddParams("departmentId", this.mCurrentItem.ItemData.id).Build().Execute((bool suss, Dictionary<string, object> data) => {
                        if (suss) {
                            HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("deletion_succeeded", "删除成功", false));
                            var userList = this.mCurrentItem.ItemData;
                            // The row index is read while the node is still in the tree; only
                            // after the row is removed is the node detached from its parent. The
                            // id is broadcast last.
                            int indexDepart = mAdapter.GetIndexByNodex(userList);

                            this.xListView.RemoveItem(indexDepart);
                            userList.ParentNode.RemoveNode(userList);

                            Messenger.Default.Send(userList.id, "delete_department");
                        }
                    });
            }
        }

        /// <summary>
        /// Maps a room reply dictionary to a Friend marked as a group, with jid as UserId and id as
        /// RoomId. AllBannedTalk is 1 when talkTime is positive and 0 otherwise, so talkTime 0
        /// gives 0.
        /// </summary>
        private Friend DecodeFriend(Dictionary<string, object> keyValues) {
            Friend friend = new Friend();
            friend.ShowRead = UIUtils.DecodeInt(keyValues, "showRead");
            friend.ShowMember = UIUtils.DecodeInt(keyValues, "showMember");
            friend.AllowSendCard = UIUtils.DecodeInt(keyValues, "allowSendCard");
            friend.AllowInviteFriend = UIUtils.DecodeInt(keyValues, "allowInviteFriend");
            friend.AllowUploadFile = UIUtils.DecodeInt(keyValues, "allowUploadFile");
            friend.AllowConference = UIUtils.DecodeInt(keyValues, "allowConference");
            friend.AllowSpeakCourse = UIUtils.DecodeInt(keyValues, "allowSpeakCourse");
            friend.AllowOpenLive = UIUtils.DecodeInt(keyValues, "allowOpenLive");
            friend.IsNeedVerify = UIUtils.DecodeInt(keyValues, "isNeedVerify");
            friend.AllowmodifyCard = UIUtils.DecodeInt(keyValues, "allowModifyCard");
            friend.UserId = UIUtils.DecodeString(keyValues, "jid");
            friend.RoomId = UIUtils.DecodeString(keyValues, "id");
            friend.NickName = UIUtils.DecodeString(keyValues, "name");
            friend.Description = UIUtils.DecodeString(keyValues, "desc");
            friend.LastMsgTime = UIUtils.DecodeDouble(keyValues, "modifyTime");
            friend.CreateTime = UIUtils.DecodeInt(keyValues, "createTime");
            friend.IsGroup = 1;
            friend.isAttritionNotice = UIUtils.DecodeInt(keyValues, "isAttritionNotice");
            long temptalkTime = UIUtils.DecodeLong(keyValues, "talkTime");
            friend.AllBannedTalk = temptalkTime > 0 ? 1 : 0;
            double tempChatRecordTimeOut = UIUtils.DecodeDouble(keyValues, "chatRecordTimeOut");
            friend.ChatRecordTimeOut = tempChatRecordTimeOut;

            return friend;
        }

        // 请求加群
        public void RequestJoinRoom(string roomId) {
            // Asks the server to add the user to the room. Only success gives feedback, as a tip.
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "room/join")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("roomId", roomId)
                .AddParams("operationType", "0")
                .AddParams("type", "2").Build().
                Execute((bool sucess, Dictionary<string, object> result) => {
                    if (sucess) {
                        HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("grouping_succeeded", "加群成功", false), true);
                    }
                });
        }

        //创建公司群
        private void CreateCompanyGroup_Click(object sender, EventArgs e) {
            // Finds the company node, starting from the row itself. The room jid is built as
            // "company_room_" plus the node id, so id "abc" gives "company_room_abc". Departments
            // use the same prefix with their own id.
            DepartmentData company = this.QueryCompanyNote(mCurrentItem.ItemData);
            string roomJid = string.Format("company_room_{0}", company.id);
            Friend room = FriendDao.Instance.GetByUserId(roomJid);
            // A room already stored locally under that jid is opened at once, with no server call.
            if (room != null) {
                Messenger.Default.Send(room, "START_NEW_CHAT");
                return;
            }
            // 不允许创建
            if (Applicate.DisabelCreateRoom()) {
                Applicate.GetWindow<FrmMain>().ShowTip(LanguageXmlUtils.GetValue("admin_prohibited_from_building_groups", "后台管理员已禁止普通成员建群", false), true);
                return;
            }
            // 是否已有相同公司群
            this.HttpGetRoomData(roomJid, true, () => {
                // Runs only when the server lookup fails. The marker text "create_company_room"
                // makes the search take every employee with a nickname in all departments below
                // the company.
                List<EmployeesData> data = new List<EmployeesData>();
                if (company.ExistChild) {
                    foreach (DepartmentData child in company.childNode) {
                        this.LoopDepartmentSearch(data, child, "create_company_room");
                    }
                }

                string name = company.departName; //公司名称
                string intro = name + "的公司群聊";
                // Gives the user id list in the bracketed form, for example "[1001,1002]".
                string userIds = this.AppendUserIds(data);
                // 创建群
                GroupUtils.HttpCreateRoom(name, intro, userIds, roomJid);
            });
        }

        /// <summary>
        /// Looks up a room by jid. A success reply with an empty member field leads to a prompt,
        /// and a join request if the user agrees. A success reply with members is stored as a local
        /// room with its members, and its chat is opened. Any failed reply runs createCall instead.
        /// </summary>
        private void HttpGetRoomData(string roomJid,bool isCompany,Action createCall) {
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "room/getRoomByJid")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("roomJid", roomJid).NoErrorTip().Build().Execute((bool success, Dictionary<string, object> result) => {
                    if (success) {  // 查询到相同公司或部门群,弹框提示用户是否加入
                        string member = UIUtils.DecodeString(result, "member");
                        if (UIUtils.IsNull(member)) {
                            string cType = isCompany ? "公司" : "部门";
                            bool confirm = HttpUtils.Instance.ShowPromptBox(cType + "群已存在,是否要加入群聊?", true);
                            if (confirm) {
                                string roomId = UIUtils.DecodeString(result, "id");
                                this.RequestJoinRoom(roomId);
                            }
                        }
                        else {
                            Friend newFriend = this.DecodeFriend(result);
                            newFriend.Status = 2;
                            newFriend.MsgNum = 1;
                            // The room is stored with Status 2 and MsgNum 1 before its members are
                            // decoded, since the members are keyed by its RoomId.
                            newFriend.InsertAuto();
                            // 反序列化room成员
                            RoomMemberDao.Instance.DecodeMember(member, newFriend.RoomId, true);
                            // 跳转会话界面
                            Messenger.Default.Send(newFriend, "START_NEW_CHAT");
                        }
                    } else {
                        createCall?.Invoke();
                    }
                });
        }

        //创建部门群
        private void tsmCreateDepart_Click(object sender, EventArgs e) {
            // 创建群的时候根据部门id转换成房间jid，后台房间jid不能重复
            string roomJid = string.Format("company_room_{0}", mCurrentItem.ItemData.id);
            // 已经加入该jid的群聊则直接进入
            Friend room = FriendDao.Instance.GetByUserId(roomJid);
            // A department room already stored locally is opened directly.
            if (room != null) {
                Messenger.Default.Send(room, "START_NEW_CHAT");
                return;
            }
            // 不允许创建
            if (Applicate.DisabelCreateRoom()) {
                Applicate.GetWindow<FrmMain>().ShowTip(LanguageXmlUtils.GetValue("admin_prohibited_from_building_groups", "后台管理员已禁止普通成员建群", false), true);
                return;
            }
            // The department's own members feed the picker. A department without members stops
            // here with a tip.
            List<Friend> data = mCurrentItem.ItemData.ToFriendList();
            if (UIUtils.IsNull(data)) { // 部门内没有成员不能创建群
                Applicate.GetWindow<FrmMain>().ShowTip(LanguageXmlUtils.GetValue("cannot_create_a_group_without_a_member_in_the_department", "部门没有成员不能创建群", false), true);
                return;
            }
            // 是否已有相同的部门群一起拉群
            this.HttpGetRoomData(roomJid, false, () => {
                // 选择联系人
                FrmFriendSelect select = Applicate.GetWindow<FrmFriendSelect>();
                // An already open picker is only brought forward, and no room is created on this
                // call.
                if (select == null) {
                    select = new FrmFriendSelect();
                }
                else {
                    select.Activate();
                    return;
                }
                select.LoadFriendsData(data);
                select.StartPosition = FormStartPosition.CenterScreen;
                select.AddConfrmListener((disFriend) => {
                    string name = mCurrentItem.ItemData.departName; // 部门名
                    string intro = name + "的部门群聊";
                    // The chosen users' ids come from the keys of the selection dictionary.
                    string userIds = this.AppendUserIds(disFriend);
                    // 创建群
                    GroupUtils.HttpCreateRoom(name, intro, userIds, roomJid);
                });
            });
        }

        private void tsmDepartChat_Click(object sender, EventArgs e) {
            
        }

        /// <summary>
        /// 更多公司
        /// </summary>
        private void Company_More_Click(object sender, EventArgs e) {
            // Opens the create and search company menu at the mouse position.
            cmsCompanyMore.Show(Cursor.Position);
        }

        //搜索公司
        private void SearchCompany_Click(object sender, EventArgs e) {
            // Keeps a single company search window: it is created the first time and brought
            // forward afterwards.
            FrmCompanyQuery companyQuery = Applicate.GetWindow<FrmCompanyQuery>();
            if (companyQuery == null) {
                companyQuery = new FrmCompanyQuery();
                companyQuery.Show();
            }
            else {
                companyQuery.Activate();
                companyQuery.Show();
                companyQuery.BringToFront();
            }
        }

        //创建公司
        private void CreateCompany_Click(object sender, EventArgs e) {
            // Unlike the rename handlers, an open name editor is only restored and activated, and
            // it keeps whatever action it was opened for.
            FrmMyColleagueEidt pcName = Applicate.GetWindow<FrmMyColleagueEidt>();
            if (pcName == null) {
                pcName = new FrmMyColleagueEidt();
            }
            else {
                pcName.WindowState = FormWindowState.Normal;
                pcName.Activate();
                return;
            }
            // Company names created here are limited to 12 characters, against 20 for the edit
            // dialogs.
            pcName.maxLength = 12;
            pcName.Location = new Point(PointToScreen(Point.Empty).X + (this.Width - pcName.Width) / 2, PointToScreen(Point.Empty).Y + (this.Height - pcName.Height) / 2);
            pcName.ColleagueName((data) => {
                HttpUtils.Instance.PopView(pcName);
                pcName.Close();
                this.CreateCompany_Http(data);
            });

            string title = LanguageXmlUtils.GetValue("title_create_company", "创建公司", false);
            string label = LanguageXmlUtils.GetValue("name_company_name", "公司名称", true);
            pcName.ShowThis(title, label, true);
        }

        /// <summary>
        /// Creates a company. Server errors are shown as a tip with the server's text. On success
        /// "join_company" is sent, and JoinCompany answers it by reloading the list.
        /// </summary>
        private void CreateCompany_Http(string comanyname) {
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "org/company/create")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("companyName", comanyname)
                .AddParams("createUserId", Applicate.MyAccount.userId).Build().AddErrorListener((code, err) => {
                    HttpUtils.Instance.ShowTip(err);
                }).Execute((bool suss, Dictionary<string, object> item) => {
                    if (suss) {
                        HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("created_successfully", "创建成功", false));
                        Messenger.Default.Send("1", "join_company");
                    }
                });
        }

        /// <summary>
        /// Shows or hides a red dot on the new colleague button. The dot is found by its control
        /// name "redPoint", so repeated calls add at most one. Clicking the dot does the same as
        /// clicking the button.
        /// </summary>
        public void DrawCompanyRed(bool drawPoint) {
            if (drawPoint) {
                if (!this.Controls.ContainsKey("redPoint")) {
                    PictureBox redPoint = new PictureBox();
                    redPoint.Name = "redPoint";
                    // The dot sits 20 pixels right of and 4 pixels above the button's corner; with
                    // the designer location (169, 28) it lands at (189, 24).
                    redPoint.Location = new Point(this.btnVerifyNotify.Location.X + 20, this.btnVerifyNotify.Location.Y - 4);
                    redPoint.Size = new Size(8, 8);
                    redPoint.BackColor = Color.Transparent;
                    redPoint.Paint += (object send, PaintEventArgs e) => {
                        Brush br = Brushes.Red;
                        // The ellipse box is one pixel smaller than the 8x8 control, so the circle
                        // runs from 0 to 7 and its edge is not clipped.
                        RectangleF re = new RectangleF(new Point(0, 0), new Size(redPoint.Width - 1, redPoint.Height - 1));
                        e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                        e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                        e.Graphics.FillEllipse(br, re);
                    };
                    redPoint.Click += this.btnVerifyNotify_Click;
                    this.Controls.Add(redPoint);
                    redPoint.BringToFront();
                }
            }
            else {
                if (this.Controls.ContainsKey("redPoint")) {
                    this.Controls.RemoveByKey("redPoint");
                }
            }
        }

        private void btnVerifyNotify_Click(object sender, EventArgs e) {
            // Resets the stored notice counter for this user to 0 before the verification window
            // is opened or brought forward.
            LocalDataUtils.SetIntData("company_notify" + Applicate.MyAccount.userId, 0);
            FrmCompanyVerfiy verfiy = Applicate.GetWindow<FrmCompanyVerfiy>();
            if (verfiy == null) {
                verfiy = new FrmCompanyVerfiy();
                verfiy.Show();
            } else {
                verfiy.Activate();
            }
        }

        /// <summary>
        /// Acts only when the search text changes. Empty after empty does nothing, and an unchanged
        /// text does nothing. Clearing a previous search reloads the tree from the server, and any
        /// new non-empty text runs a search. For example, "li" searches, a second "li" is ignored,
        /// "" reloads, and another "" returns at the first check.
        /// </summary>
        public void SearchText(string currText) {
			if (string.IsNullOrEmpty(currText) && string.IsNullOrEmpty(lastSearchText)) {
				LogUtils.Log("SearchTextChanged null");
				return;
			}
			// search done.
			if (String.Equals(lastSearchText, currText)) {
				LogUtils.Log("SearchTextChanged Equals");
				return;
			}
			// show friend list
			if (string.IsNullOrEmpty(currText) && !string.IsNullOrEmpty(lastSearchText)) {
                lastSearchText = currText;
                this.LoadCompanyList();
				return;
			}
			// search
			lastSearchText = currText;
			if (!string.IsNullOrEmpty(currText)) {
                this.LoadSearchList(currText);
                return;
			}
        }
        
        /// <summary>
        /// Returns early when no tree is loaded, leaving the list as it is. Otherwise the search
        /// starts at each company's child departments, so employees held directly on a company node
        /// are not searched. The matches replace the list content.
        /// </summary>
        private void LoadSearchList(string search) {
            if (mRootData == null || !mRootData.ExistChild) {
                return;
            }
            List<EmployeesData> data = new List<EmployeesData>();
            foreach (DepartmentData datument in mRootData.childNode) {
                if (datument.ExistChild) {
                    foreach (DepartmentData child in datument.childNode) {
                        this.LoopDepartmentSearch(data, child, search);
                    }
                }
            }
            mSearchAdapter.BindEmployessData(data);
            xListView.SetAdapter(mSearchAdapter);
        }

        /// <summary>
        /// Depth-first: a node's own employees are searched before those of its children.
        /// </summary>
        private void LoopDepartmentSearch(List<EmployeesData> list, DepartmentData data, string search) {
            this.SearchEmployessByName(list, data.employees, search, data.departName);
            if (data.ExistChild) {
                foreach (DepartmentData child in data.childNode) {
                    this.LoopDepartmentSearch(list, child, search);
                }
            }
        }

        /// <summary>
        /// Skips employees with empty nicknames. The marker "create_company_room" accepts all the
        /// rest; any other text must appear in the nickname ignoring case, so "LI" matches "ali".
        /// Each match gets its department's name written onto the employee object held in the tree.
        /// </summary>
        private void SearchEmployessByName(List<EmployeesData> list, List<EmployeesData> soures, string search, string name) {
            if (!UIUtils.IsNull(soures)) {
                foreach (EmployeesData data in soures) {
                    if (!UIUtils.IsNull(data.nickname)) {
                        // 创建好友群时搜索全部
                        if ("create_company_room".Equals(search)) {
                            data.departName = name;
                            list.Add(data);
                        }
                        else if (data.nickname.IndexOf(search, StringComparison.OrdinalIgnoreCase) > -1) {
                            data.departName = name;
                            list.Add(data);
                        }
                    }
                }
            }
        }

        internal void BindEvent(CompanySearchItem useNode) {
            // Search rows only need a click handler, since they have no menu.
            useNode.MouseDown += SearchItem_MouseDown;
        }

        /// <summary>
        /// Any button on a search row finds that row's department in the tree, reports it to the
        /// main form and shows the tree adapter again.
        /// </summary>
        private void SearchItem_MouseDown(object sender, MouseEventArgs e) {
            CompanySearchItem item = sender as CompanySearchItem;
            DepartmentData data = FindDepartmentById(mRootData, item.DepartmentId);
            MainForm.SelectCompany(data);
            this.xListView.SetAdapter(mAdapter);
        }

        /// <summary>
        /// Builds a bracketed, comma-joined id list: the trailing comma is removed before "]" is
        /// added, so ids 1001 and 1002 give "[1001,1002]".
        /// </summary>
        private string AppendUserIds(List<EmployeesData> data) {
            StringBuilder param = new StringBuilder();
            param.Append("[");
            foreach (EmployeesData item in data) {
                param.Append(item.userId).Append(",");
            }
            param.Remove(param.Length - 1, 1);
            param.Append("]");
            return param.ToString();
        }

        /// <summary>
        /// Same format, built from the selection dictionary's keys.
        /// </summary>
        private string AppendUserIds(Dictionary<string,Friend> select) {
            StringBuilder param = new StringBuilder();
            param.Append("[");
            foreach (string item in select.Keys) {
                param.Append(item).Append(",");
            }
            param.Remove(param.Length - 1, 1);
            param.Append("]");
            return param.ToString();
        }

        private void RightMenuStrip_Opening(object sender, CancelEventArgs e) {
            // Both the company and the department menu call this. The row the menu opens over
            // becomes mCurrentItem, which every menu action then uses. When the menu's source is
            // not a tree row, the field keeps its old value.
            UseCompanyItem source = (sender as ContextMenuStrip).SourceControl as UseCompanyItem;
            if(source != null) {
                this.mCurrentItem = source;
                // Adding members and showing the QR code are enabled only for rows whose IsCreated
                // is true.
                AddMember.Enabled = this.mCurrentItem.IsCreated;
                LookCompanyEqcode.Enabled = this.mCurrentItem.IsCreated;
                // The shared item names the action for this node (BindEvent leaves the last bound one's).
                this.DeleteCompany.Text = this.mCurrentItem.IsCreated ? LanguageXmlUtils.GetValue("destory_company", "删除公司", false) : LanguageXmlUtils.GetValue("quit_company", "退出公司", false);
            }
        }

        /// <summary>
        /// Adds a RoomMember carrying only the user id for each employee of the node, then does the
        /// same for each descendant. IsEmpty false is taken to mean that the employee list can be
        /// walked.
        /// </summary>
        private void LoopDepartmentMember(List<RoomMember> list, DepartmentData data) {
            if (!data.IsEmpty) {
                foreach (EmployeesData item in data.employees) {
                    RoomMember member = new RoomMember();
                    member.userId = item.userId;
                    list.Add(member);
                }
            }
            if (data.ExistChild) {
                foreach (DepartmentData child in data.childNode) {
                    this.LoopDepartmentMember(list, child);
                }
            }
        }

        /// <summary>
        ///查找公司部门根节点
        /// </summary>
        private DepartmentData QueryCompanyNote(DepartmentData data) {
            // Climbs ParentNode links until it reaches a node with an empty parentId, or a node
            // with no parent link, and returns that node. For B (parent A) under A (parent C),
            // with C's parentId empty, the result is C.
            if (UIUtils.IsNull(data.parentId)) {
                return data;
            }
            else {
                if (data.ParentNode != null) {
                    return QueryCompanyNote(data.ParentNode);
                }
            }
            return data;
        }
    }
}
