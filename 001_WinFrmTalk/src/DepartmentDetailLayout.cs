using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BaseControls;
using WinFrmTalk.Controls;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.View.list;

namespace WinFrmTalk
{
    /// <summary>
    /// The right side of the company directory (FrmMain.SelectCompany): the chosen company or
    /// department, its sub-departments (a click shows one) and its colleagues, read again from
    /// org/departmemt/empList; "发消息" opens a chat, "查找同事" searches the colleagues of the node
    /// and its sub-departments. It follows the tree's renames, member refreshes and removals.
    /// </summary>
    public class DepartmentDetailLayout : UserControl, IDepartmentListEvent
    {
        private readonly Label lblTitle = new Label { AutoSize = false, AutoEllipsis = true, Bounds = new Rectangle(20, 16, 300, 30), ForeColor = Color.FromArgb(51, 51, 51) };
        private readonly SuperListView departList = new SuperListView { BackColor = Color.White };
        private readonly SuperListView userList = new SuperListView { BackColor = Color.White };
        private readonly DepartmentListAdapter departAdapter = new DepartmentListAdapter();
        private readonly ColleagueAdapter userAdapter = new ColleagueAdapter();

        public DepartmentDetailLayout()
        {
            BackColor = Color.White;
            Font = Applicate.myFont;
            lblTitle.Font = new Font(Applicate.myFont.FontFamily, 12f);
            var btnSearch = new ButtonEx
            {
                Text = LanguageXmlUtils.GetValue("query_colleague", "查找同事"),
                Size = new Size(80, 28),
                Anchor = AnchorStyles.Top | AnchorStyles.Right,
                Raduis = 3,
                Cursor = Cursors.Hand,
                FillColor = Applicate.BackColor,
                EnterColor = Applicate.EnterColor,
                FrameColor = Applicate.FrameColor,
                ForeColor = Color.White
            };
            btnSearch.Location = new Point(Width - 100, 17);
            btnSearch.Click += (s, e) => SearchColleagues();
            departList.Anchor = userList.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            userList.Anchor |= AnchorStyles.Bottom;
            departAdapter.mLayout = this;
            userAdapter.OnChat = StartChat;
            Controls.AddRange(new Control[] { lblTitle, btnSearch, departList, userList });
            Messenger.Default.Register<DepartmentData>(this, "refresh_department_user", d => Display());
            Messenger.Default.Register<DepartmentData>(this, "update_dpartment_name", d => Display());
            Messenger.Default.Register<string>(this, "delete_department", id => Display());
            Messenger.Default.Register<string>(this, "delete_company", id => ShowDepartment(Department?.companyId == id ? null : Department));
            Disposed += (s, e) => Messenger.Default.Unregister(this);
        }

        /// <summary>The node shown, or null.</summary>
        public DepartmentData Department { get; private set; }

        /// <summary>Shows a node (null: nothing) and reads its colleagues from the server.</summary>
        public void ShowDepartment(DepartmentData data)
        {
            Department = data;
            Display();
            if (data == null)
            {
                return;
            }
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "org/departmemt/empList").AddParams("departmentId", data.id).NoErrorTip().Build()
                .ExecuteJson<List<EmployeesData>>((success, list) =>
                {
                    if (success && list != null && data == Department && !IsDisposed)
                    {
                        data.employees = list;
                        Display();
                    }
                });
        }

        private void Display()
        {
            DepartmentData data = Department;
            List<DepartmentData> departs = data == null ? new List<DepartmentData>() : data.childNode.Cast<DepartmentData>().ToList();
            List<employeesItem> users = data == null || data.IsEmpty ? new List<employeesItem>() : data.employees.Select(ToItem).ToList();
            lblTitle.Text = data == null ? "" : string.Format("{0} ({1})", data.departName, users.Count);
            departList.SetBounds(0, 60, Width, Math.Min(departs.Count, 4) * 40);
            userList.SetBounds(0, departList.Bottom + (departs.Count > 0 ? 8 : 0), Width, Height - departList.Bottom - 8);
            departAdapter.BindCompanyData(departs);
            departList.SetAdapter(departAdapter);
            userAdapter.Datas = users;
            userList.SetAdapter(userAdapter);
        }

        private static employeesItem ToItem(EmployeesData e)
        {
            return new employeesItem { userId = e.userId, nickname = e.nickname, position = e.position ?? "" };
        }

        /// <summary>The colleague search over the node and its sub-departments.</summary>
        private void SearchColleagues()
        {
            if (Department == null)
            {
                return;
            }
            var search = new FrmMycoolleageSearch
            {
                employeesItems = Department.SelfAndDescendants().Where(d => !d.IsEmpty).SelectMany(d => d.employees)
                    .GroupBy(e => e.userId).Select(g => ToItem(g.First())).ToList(),
                companytips = Department.departName
            };
            search.Show();
        }

        private static void StartChat(UserSearmycollage item)
        {
            employeesItem colleague = item.DataContext;
            Friend friend = FriendDao.Instance.GetByUserId(colleague.userId) ?? new Friend { UserId = colleague.userId, NickName = colleague.nickname };
            Messenger.Default.Send(friend, "START_NEW_CHAT");
        }

        public void BindEevent(UseDepartmentItem item)
        {
            item.MouseClick += (s, e) => ShowDepartment(item.ItemData);
        }

        public int LayoutWidth()
        {
            return departList.ItemGroupWidth;
        }

        /// <summary>The colleagues, one UserSearmycollage each.</summary>
        private class ColleagueAdapter : IBaseAdapter
        {
            public List<employeesItem> Datas = new List<employeesItem>();
            public FrmMycoolleageSearch.CollageProcesOnClickItem OnChat;

            public ColleagueAdapter()
            {
                fullWidth = true;
            }

            public override int GetItemCount()
            {
                return Datas.Count;
            }

            public override Control OnCreateControl(int index)
            {
                return new UserSearmycollage { OnClickSend = OnChat, DataContext = Datas[index] };
            }

            public override int OnMeasureHeight(int index)
            {
                return 52;
            }

            public override void RemoveData(int index)
            {
                Datas.RemoveAt(index);
            }
        }
    }
}
