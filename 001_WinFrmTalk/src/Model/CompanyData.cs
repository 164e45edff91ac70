using System.Collections.Generic;
using System.Linq;

namespace WinFrmTalk.Model
{
    /// <summary>
    /// org/company/getByUserId's reply: the companies of the signed-in user.
    /// </summary>
    public class HttpComanysData
    {
        public List<ComanyData> data;
    }

    /// <summary>
    /// One company: departments[0] is the company's own node (type 1, the company's name in
    /// departName), the others its departments, parents before children. isChecked 0: the user's
    /// request to join waits for the creator. inviteJoinCompanyIsNeedUserConfirm 1: an invited
    /// user joins by confirming the invitation card.
    /// </summary>
    public class ComanyData
    {
        public string id;
        public string companyName;
        public string createUserId;
        public int isChecked;
        public int inviteJoinCompanyIsNeedUserConfirm;
        public List<DepartmentData> departments;
    }

    /// <summary>
    /// A company or department node of the company tree, with its employees.
    /// </summary>
    public class DepartmentData : Nodex<DepartmentData>
    {
        public string id;
        public string companyId;
        /// <summary>Empty for the company's own node.</summary>
        public string parentId;
        public string departName;
        public string createUserId;
        /// <summary>1 the company's own node, 2 a department.</summary>
        public int type;
        public List<EmployeesData> employees;
        /// <summary>1 while the user's request to join the company waits (company node only).</summary>
        public int verify_check;
        /// <summary>1 when an invited user must confirm (the company's setting, on each node).</summary>
        public int invate_comfirm;

        public DepartmentData ParentNode { get; set; }

        /// <summary>No employees of its own (sub-departments aside).</summary>
        public bool IsEmpty => employees == null || employees.Count == 0;

        public bool EqualsData(DepartmentData other)
        {
            return other != null && id == other.id;
        }

        /// <summary>The node and every node below it, depth first.</summary>
        public IEnumerable<DepartmentData> SelfAndDescendants()
        {
            yield return this;
            foreach (DepartmentData child in childNode.Cast<DepartmentData>().SelectMany(c => c.SelfAndDescendants()))
            {
                yield return child;
            }
        }

        /// <summary>The employees of this node and its sub-departments, each once, as contacts.</summary>
        public List<Friend> ToFriendList()
        {
            return SelfAndDescendants().Where(d => !d.IsEmpty).SelectMany(d => d.employees)
                .GroupBy(e => e.userId).Select(g => new Friend { UserId = g.Key, NickName = g.First().nickname }).ToList();
        }
    }

    /// <summary>
    /// An employee of a department. departName is filled in by the colleague search.
    /// </summary>
    public class EmployeesData
    {
        public string userId;
        public string nickname;
        public string position;
        public string departmentId;
        public string companyId;
        /// <summary>1 the company's creator, 3 an employee.</summary>
        public int role;
        public string departName;
    }
}
