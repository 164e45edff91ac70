// Replacement of the chat service's server: the companies, each with its departments (the first the company's own node), their employees, the users asking to join and the invitations waiting for the invited user's confirmation.
using System.Collections.Generic;
using System.Linq;

namespace ImServer
{
    public class Company
    {
        public string id;
        public string companyName;
        public string createUserId;
        /// <summary>1: an invited user joins by confirming the invitation card; 0: at once.</summary>
        public int inviteJoinCompanyIsNeedUserConfirm = 1;
        /// <summary>The company's own node first, then the departments, parents before children.</summary>
        public readonly List<Department> Departments = new List<Department>();
        /// <summary>Users asking to join, waiting for the creator.</summary>
        public readonly HashSet<string> Applicants = new HashSet<string>();
        /// <summary>Invited users waiting to confirm -> the department they join.</summary>
        public readonly Dictionary<string, string> Invited = new Dictionary<string, string>();

        public Department Root => Departments[0];

        public Department FindDepartment(string departmentId) => Departments.FirstOrDefault(d => d.id == departmentId);

        /// <summary>Every employee's id, each once.</summary>
        public List<string> MemberIds() => Departments.SelectMany(d => d.employees).Select(e => e.userId).Distinct().ToList();

        public bool IsMember(string userId) => Departments.Any(d => d.employees.Any(e => e.userId == userId));
    }

    public class Department
    {
        public string id;
        public string companyId;
        /// <summary>Empty for the company's own node.</summary>
        public string parentId = "";
        public string departName;
        public string createUserId;
        /// <summary>1 the company's own node, 2 a department.</summary>
        public int type = 2;
        public List<Employee> employees = new List<Employee>();
    }

    public class Employee
    {
        public string userId;
        public string nickname;
        public string position = "";
        public string departmentId;
        public string companyId;
        /// <summary>1 the company's creator, 3 an employee.</summary>
        public int role = 3;
    }

    public partial class Store
    {
        /// <summary>Companies by id.</summary>
        public readonly Dictionary<string, Company> Companies = new Dictionary<string, Company>();

        /// <summary>The department with this id and its company (null, null when there is none).</summary>
        public (Company, Department) FindDepartment(string departmentId) => Locked(() =>
        {
            foreach (Company company in Companies.Values)
            {
                Department department = company.FindDepartment(departmentId);
                if (department != null)
                {
                    return (company, department);
                }
            }
            return ((Company)null, (Department)null);
        });
    }
}
