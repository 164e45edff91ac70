// Replacement of the chat service's server: the company directory (org/...): companies with their departments and employees, requests to join, invitations, and the socket messages they cause: the invitation card from the inviter (type 100), and from the company notice account 10003 a request to join for the creator (type 101) and a change of the user's companies (type 290).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using PBMessage;

namespace ImServer
{
    public static class CompanyApi
    {
        private const int InviteType = 100, ApplyType = 101, ChangeType = 290;
        private const string NoticeId = "10003";

        public static void Register(Server server)
        {
            server.Route("org/company/getByUserId", ByUser);
            server.Route("org/company/create", Create);
            server.Route("org/company/modify", Modify);
            server.Route("org/company/quit", Quit);
            server.Route("org/company/delete", Delete);
            server.Route("org/company/search", Search);
            server.Route("org/company/apply/join", Apply);
            server.Route("org/company/apply/agree", r => Answer(r, true));
            server.Route("org/company/apply/refuse", r => Answer(r, false));
            server.Route("org/company/invite/user/join", Invite);
            server.Route("org/company/user/confirm/join", ConfirmJoin);
            server.Route("org/department/create", CreateDepartment);
            server.Route("org/department/modify", ModifyDepartment);
            server.Route("org/department/delete", DeleteDepartment);
            server.Public("org/departmemt/empList", EmployeeList);
            server.Route("org/employee/idlist", ColleagueIds);
        }

        // Runs work under the store's lock, then sends the socket messages it made (outside the lock).
        private static object Change(Request r, Func<List<ChatMessage>, object> work)
        {
            var sends = new List<ChatMessage>();
            object result;
            lock (r.Store.Sync)
            {
                result = work(sends);
            }
            foreach (ChatMessage message in sends)
            {
                r.Server.Socket.Deliver(message, message.toUserId, false, message.fromUserId);
            }
            return result;
        }

        private static ChatMessage Message(Request r, int type, string from, string fromName, string to, Company company, string fileName)
        {
            return new ChatMessage
            {
                messageHead = new MessageHead { from = from, to = to, messageId = Store.NewId(), chatType = 1 },
                fromUserId = from, fromUserName = fromName, toUserId = to, toUserName = Name(r, to),
                timeSend = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), type = type,
                objectId = company.id, content = company.companyName, fileName = fileName
            };
        }

        // Tells the users that their companies changed (the actor's client reloads by itself).
        private static void Notify(Request r, List<ChatMessage> sends, Company company, IEnumerable<string> users)
        {
            sends.AddRange(users.Where(u => u != r.UserId).Distinct().Select(u => Message(r, ChangeType, NoticeId, "", u, company, null)));
        }

        private static string Name(Request r, string userId) => r.Store.FindUser(userId)?.nickname ?? userId;

        private static Company Find(Request r)
        {
            return r.Store.Companies.TryGetValue(r.Need("companyId"), out Company company) ? company : throw new ApiError(1050101, "公司不存在");
        }

        // The company, when the caller created it.
        private static Company Own(Request r, Company company = null)
        {
            company = company ?? Find(r);
            return company.createUserId == r.UserId ? company : throw new ApiError(1050102, "只有公司创建者可以操作");
        }

        private static Department OwnDepartment(Request r, out Company company)
        {
            Department department;
            (company, department) = r.Store.FindDepartment(r.Need("departmentId"));
            if (department == null)
            {
                throw new ApiError(1050103, "部门不存在");
            }
            Own(r, company);
            return department;
        }

        private static bool AddEmployee(Request r, Company company, Department department, string userId, int role = 3)
        {
            if (company.IsMember(userId) || r.Store.FindUser(userId) == null)
            {
                return false;
            }
            department.employees.Add(new Employee { userId = userId, nickname = Name(r, userId), departmentId = department.id, companyId = company.id, role = role });
            return true;
        }

        // A company as the tree reads it; a user whose request waits gets only the company's node.
        private static JObject Json(Company company, string userId)
        {
            bool member = company.IsMember(userId);
            return new JObject
            {
                ["id"] = company.id,
                ["companyName"] = company.companyName,
                ["createUserId"] = company.createUserId,
                ["isChecked"] = member ? 1 : 0,
                ["inviteJoinCompanyIsNeedUserConfirm"] = company.inviteJoinCompanyIsNeedUserConfirm,
                ["departments"] = new JArray((member ? company.Departments : company.Departments.Take(1)).Select(d =>
                {
                    JObject json = JObject.FromObject(d);
                    if (!member)
                    {
                        json["employees"] = new JArray();
                    }
                    return json;
                }))
            };
        }

        // The companies of userId (else the caller) and those it asked to join.
        private static object ByUser(Request r)
        {
            string userId = r["userId"] ?? r.UserId;
            lock (r.Store.Sync)
            {
                return new JArray(r.Store.Companies.Values.Where(c => c.IsMember(userId) || c.Applicants.Contains(userId)).Select(c => Json(c, userId)));
            }
        }

        private static object Create(Request r) => Change(r, sends =>
        {
            string name = r.Need("companyName").Trim();
            if (r.Store.Companies.Values.Any(c => c.companyName == name))
            {
                throw new ApiError(1050104, "公司名称已存在");
            }
            var company = new Company { id = Store.NewId(), companyName = name, createUserId = r.UserId };
            company.Departments.Add(new Department { id = Store.NewId(), companyId = company.id, departName = name, createUserId = r.UserId, type = 1 });
            AddEmployee(r, company, company.Root, r.UserId, 1);
            r.Store.Companies[company.id] = company;
            return Json(company, r.UserId);
        });

        // companyName and inviteJoinCompanyIsNeedUserConfirm, each when given.
        private static object Modify(Request r) => Change(r, sends =>
        {
            Company company = Own(r);
            if (!string.IsNullOrEmpty(r["companyName"]))
            {
                company.companyName = company.Root.departName = r["companyName"].Trim();
            }
            if (int.TryParse(r["inviteJoinCompanyIsNeedUserConfirm"], out int confirm))
            {
                company.inviteJoinCompanyIsNeedUserConfirm = confirm == 0 ? 0 : 1;
            }
            Notify(r, sends, company, company.MemberIds());
            return null;
        });

        private static object Quit(Request r) => Change(r, sends =>
        {
            Company company = Find(r);
            if (company.createUserId == r.UserId)
            {
                throw new ApiError(1050105, "创建者不能退出公司");
            }
            if (!company.IsMember(r.UserId))
            {
                throw new ApiError(1050106, "不是公司成员");
            }
            company.Departments.ForEach(d => d.employees.RemoveAll(e => e.userId == r.UserId));
            Notify(r, sends, company, company.MemberIds());
            return null;
        });

        private static object Delete(Request r) => Change(r, sends =>
        {
            Company company = Own(r);
            r.Store.Companies.Remove(company.id);
            Notify(r, sends, company, company.MemberIds().Concat(company.Applicants));
            return null;
        });

        // [{id, companyName, createUserId, nickname (the creator's), empNum, state}], state 1 a
        // member, 2 asked to join, 0 neither.
        private static object Search(Request r)
        {
            string keyword = r.Need("keyword").Trim();
            lock (r.Store.Sync)
            {
                return r.Store.Companies.Values.Where(c => c.companyName.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0).Select(c => new
                {
                    c.id,
                    c.companyName,
                    c.createUserId,
                    nickname = Name(r, c.createUserId),
                    empNum = c.MemberIds().Count,
                    state = c.IsMember(r.UserId) ? 1 : c.Applicants.Contains(r.UserId) ? 2 : 0
                }).ToList();
            }
        }

        // The caller asks to join: the creator gets the request (once).
        private static object Apply(Request r) => Change(r, sends =>
        {
            Company company = Find(r);
            if (company.IsMember(r.UserId))
            {
                throw new ApiError(1050107, "已是公司成员");
            }
            if (company.Applicants.Add(r.UserId))
            {
                sends.Add(Message(r, ApplyType, NoticeId, Name(r, r.UserId), company.createUserId, company, r.UserId));
            }
            return null;
        });

        // The creator lets userId in (into the company's own node) or refuses.
        private static object Answer(Request r, bool agree) => Change(r, sends =>
        {
            Company company = Own(r);
            string userId = r.Need("userId");
            if (!company.Applicants.Remove(userId))
            {
                throw new ApiError(1050108, "申请已处理");
            }
            if (agree)
            {
                AddEmployee(r, company, company.Root, userId);
            }
            Notify(r, sends, company, agree ? company.MemberIds() : new List<string> { userId });
            return null;
        });

        // inviteUserIdStr "a,b" into departmentId: each gets the invitation card, or joins at once
        // when the company needs no confirmation.
        private static object Invite(Request r) => Change(r, sends =>
        {
            Company company = Own(r);
            Department department = company.FindDepartment(r.Need("departmentId")) ?? throw new ApiError(1050103, "部门不存在");
            var joined = new List<string>();
            foreach (string userId in r.Need("inviteUserIdStr").Split(',').Select(s => s.Trim()).Where(s => s.Length > 0 && r.Store.FindUser(s) != null && !company.IsMember(s)))
            {
                if (company.inviteJoinCompanyIsNeedUserConfirm == 1)
                {
                    company.Invited[userId] = department.id;
                    sends.Add(Message(r, InviteType, r.UserId, Name(r, r.UserId), userId, company, department.id));
                }
                else if (AddEmployee(r, company, department, userId))
                {
                    joined.Add(userId);
                }
            }
            if (joined.Count > 0)
            {
                Notify(r, sends, company, company.MemberIds());
            }
            return null;
        });

        // The invited caller confirms the card; a member already is answered yes.
        private static object ConfirmJoin(Request r) => Change(r, sends =>
        {
            if (!r.Store.Companies.TryGetValue(r.Need("companyId"), out Company company) || !(company.IsMember(r.UserId) || company.Invited.ContainsKey(r.UserId)))
            {
                throw new ApiError(1050109, "邀请已失效");
            }
            if (company.Invited.TryGetValue(r.UserId, out string departmentId))
            {
                company.Invited.Remove(r.UserId);
                AddEmployee(r, company, company.FindDepartment(departmentId) ?? company.Root, r.UserId);
                Notify(r, sends, company, company.MemberIds());
            }
            return null;
        });

        // A department under parentId; answers it as the tree reads it.
        private static object CreateDepartment(Request r) => Change(r, sends =>
        {
            Company company = Own(r);
            Department parent = company.FindDepartment(r.Need("parentId")) ?? throw new ApiError(1050103, "部门不存在");
            var department = new Department { id = Store.NewId(), companyId = company.id, parentId = parent.id, departName = r.Need("departName").Trim(), createUserId = r.UserId };
            company.Departments.Add(department);
            Notify(r, sends, company, company.MemberIds());
            return JObject.FromObject(department);
        });

        // dpartmentName, as the app spells it.
        private static object ModifyDepartment(Request r) => Change(r, sends =>
        {
            Department department = OwnDepartment(r, out Company company);
            department.departName = r.Need("dpartmentName").Trim();
            if (department.type == 1)
            {
                company.companyName = department.departName;
            }
            Notify(r, sends, company, company.MemberIds());
            return null;
        });

        // Only an empty department with no sub-departments.
        private static object DeleteDepartment(Request r) => Change(r, sends =>
        {
            Department department = OwnDepartment(r, out Company company);
            if (department.type == 1 || department.employees.Count > 0 || company.Departments.Any(d => d.parentId == department.id))
            {
                throw new ApiError(1050110, "该部门内存在成员或子部门，不能被删除");
            }
            company.Departments.Remove(department);
            Notify(r, sends, company, company.MemberIds());
            return null;
        });

        // The department's employees (no token, as the app calls it).
        private static object EmployeeList(Request r)
        {
            Department department = r.Store.FindDepartment(r.Need("departmentId")).Item2 ?? throw new ApiError(1050103, "部门不存在");
            lock (r.Store.Sync)
            {
                return JArray.FromObject(department.employees);
            }
        }

        // The ids of the caller's colleagues in all its companies.
        private static object ColleagueIds(Request r)
        {
            lock (r.Store.Sync)
            {
                return r.Store.Companies.Values.Where(c => c.IsMember(r.UserId)).SelectMany(c => c.MemberIds()).Where(u => u != r.UserId).Distinct().ToList();
            }
        }
    }
}
