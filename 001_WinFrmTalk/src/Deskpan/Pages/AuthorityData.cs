/*
 * Holds the folder permission data exchanged as JSON with the cloud-disk authority endpoints.
 * AuthorityData carries the access scope, the upload switch and two user lists. NominatorUser can
 * turn itself into an AuthorityUser, so admins and nominators can share one list of rows.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WinFrmTalk.Deskpan.Pages
{
    /// <summary>
    /// Deserialized from the authority/list response; either list may be absent, so readers must
    /// check for null before use.
    /// </summary>
    public class AuthorityData
    {
        /// <summary>
        /// 管理范围，0=全员可见，1=指定人可见
        /// </summary>
        public int authorityType { get; set; }

        /// <summary>
        /// 权限大小，1=指定管理员，2=指定授权者
        /// </summary>
        public int manageCategory { get; set; }

        /// <summary>
        /// 是否允许普通成员上传，1=允许，0不允许
        /// </summary>
        public int isUpload { get; set; }
        
        /// <summary>
        /// 管理员列表
        /// </summary>
        public List<AuthorityUser> admin_list { get; set; }

        /// <summary>
        /// 授权者列表
        /// </summary>
        public List<NominatorUser> nominator_list { get; set; }
    }

    /// <summary>
    /// One row of the permission list; it is also built for nominators and for a synthetic mode
    /// row.
    /// </summary>
    public class AuthorityUser
    {
        public string adminId { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        public string adminName { get; set; }

        /// <summary>
        /// 权限大小，1=指定管理员，2=指定授权者
        /// </summary>
        public int manageCategory { get; set; }

        /// <summary>
        /// 是否继承权限，1=继承 0=不继承
        /// </summary>
        [JsonIgnore]
        public int isInherit { get; set; }
    }

    public class NominatorUser
    {
        public string nominatorId { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        public string nominatorName { get; set; }

        /// <summary>
        /// 是否继承权限，1=继承 0=不继承
        /// </summary>
        public int isInherit { get; set; }

        /// <summary>
        /// manageCategory -1 separates converted nominators from real admins, whose values are 1 or
        /// 2. nominatorId moves into adminId, so the remove call sends that id.
        /// </summary>
        internal AuthorityUser ToAuthorityUser()
        {
            return new AuthorityUser()
            {
                adminId = nominatorId,
                adminName = nominatorName,
                isInherit = isInherit,
                manageCategory = -1
            };
        }
    }
}
