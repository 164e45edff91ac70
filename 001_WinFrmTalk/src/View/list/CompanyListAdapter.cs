using System.Collections.Generic;
using System.Windows.Forms;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Model;

namespace WinFrmTalk.View.list
{
    /// <summary>
    /// The company tree's rows: the shown nodes of the bound root (an invisible root, its
    /// companies, and the departments of each open node), each made a UseCompanyItem whose events
    /// the layout binds.
    /// </summary>
    public class CompanyListAdapter : IBaseAdapter
    {
        private DepartmentData root;

        public CompanyListLayout listLayout;

        public CompanyListAdapter()
        {
            fullWidth = true;
        }

        public void BindFriendData(DepartmentData data)
        {
            root = data;
        }

        public override int GetItemCount()
        {
            return root == null ? 0 : root.Count;
        }

        public DepartmentData GetIndexData(int index)
        {
            return root?.GetNode(index) as DepartmentData;
        }

        /// <summary>The row of a node, or -1 when it is not shown (under a closed node, or not in the tree).</summary>
        public int GetIndexByNodex(DepartmentData node)
        {
            for (int i = 0; i < GetItemCount(); i++)
            {
                if (GetIndexData(i) == node)
                {
                    return i;
                }
            }
            return -1;
        }

        public override Control OnCreateControl(int index)
        {
            var item = new UseCompanyItem { ItemData = GetIndexData(index) };
            listLayout.BindEvent(item);
            return item;
        }

        public override int OnMeasureHeight(int index)
        {
            return GetIndexData(index).NodeLevel == 1 ? 56 : 40;
        }

        public override void RemoveData(int index)
        {
            DepartmentData node = GetIndexData(index);
            node?.ParentNode?.RemoveNode(node);
        }
    }

    /// <summary>
    /// The colleagues found by the company tree's search, one CompanySearchItem each.
    /// </summary>
    public class CompanySearchAdapter : IBaseAdapter
    {
        private List<EmployeesData> datas = new List<EmployeesData>();

        public CompanyListLayout listLayout;

        public CompanySearchAdapter()
        {
            fullWidth = true;
        }

        public void BindEmployessData(List<EmployeesData> data)
        {
            datas = data;
        }

        public override int GetItemCount()
        {
            return datas.Count;
        }

        public override Control OnCreateControl(int index)
        {
            var item = new CompanySearchItem { Data = datas[index] };
            listLayout.BindEvent(item);
            return item;
        }

        public override int OnMeasureHeight(int index)
        {
            return 56;
        }

        public override void RemoveData(int index)
        {
            datas.RemoveAt(index);
        }
    }
}
