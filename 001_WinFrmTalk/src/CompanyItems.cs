using System.Collections.Generic;
using WinFrmTalk.Model;

namespace WinFrmTalk
{
    /// <summary>
    /// A colleague as the colleague search lists it.
    /// </summary>
    public class employeesItem
    {
        public string userId;
        public string nickname;
        public string position;
    }

    /// <summary>
    /// A node of the older company tree (UserPartner): a company (companyName, its departments)
    /// or one department (departName; departments[0] is that department with its employees).
    /// </summary>
    public class ItemData : Nodex<ItemData>
    {
        public string companyName;
        public string departName;
        public List<DepartmentData> departments = new List<DepartmentData>();
    }
}
