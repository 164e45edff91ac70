using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk
{
    /// <summary>
    /// The company directory in the main window: the "同事" entry shows the company tree
    /// (CompanyListLayout, loaded when shown) in the left column; the node chosen in it shows its
    /// colleagues on the right (DepartmentDetailLayout), over the chat while the tree is shown.
    /// The tree's verify button shows a red dot while join requests wait ("company_verify_notify").
    /// </summary>
    public partial class FrmMain
    {
        private CompanyListLayout companyList;
        private DepartmentDetailLayout departmentDetail;

        partial void InitCompany()
        {
            companyList = new CompanyListLayout { MainForm = this };
            companyList.Disposed += (s, e) => Messenger.Default.Unregister(companyList);
            departmentDetail = new DepartmentDetailLayout { Dock = DockStyle.Fill, Visible = false };
            pnlChat.Controls.Add(departmentDetail);
            departmentDetail.BringToFront();
            AddNavItem(LanguageXmlUtils.GetValue("colleague", "同事"), companyList);
            companyList.VisibleChanged += (s, e) =>
            {
                departmentDetail.Visible = companyList.Visible && departmentDetail.Department != null;
                if (companyList.Visible)
                {
                    companyList.LoadData();
                }
            };
            companyList.DrawCompanyRed(LocalDataUtils.GetIntData("company_notify" + Applicate.MyAccount.userId) > 0);
            Messenger.Default.Register<int>(this, "company_verify_notify", count => companyList.DrawCompanyRed(count > 0));
        }

        /// <summary>Shows the colleagues of a company or department node on the right (null: none).</summary>
        public void SelectCompany(DepartmentData data)
        {
            departmentDetail.ShowDepartment(data);
            departmentDetail.Visible = data != null && companyList.Visible;
        }
    }
}
