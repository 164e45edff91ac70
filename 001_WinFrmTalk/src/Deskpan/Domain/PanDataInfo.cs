/*
 * Carries one file, folder or unit entry of a file listing, with its creator, upload, operation
 * and location details. IsManager combines the caller's listing type with this entry's staffType,
 * its creatorId or a supplied role to decide whether the entry counts as manageable.
 */
namespace WinFrmTalk.Deskpan.Domain
{
    public class PanDataInfo
    {
        public string id { get; set; }

        // 类型：0文件，1 文件夹, 2单位
        public int category { get; set; }

        // 文件名称
        public string name { get; set; }

        // 文件下载的地址，这个地址对应的另一个ip和域名
        public string fullUrl { get; set; }

        // 创建人名称
        public string creatorName { get; set; }

        // 上传时间
        public long uploadTime { get; set; }

        // 操作时间，实际的用处是排序
        public long operateTime { get; set; }

        // 操作用户名称
        public string operateUserName { get; set; }

        //3封印，5删除，6，创建，20授权，21取消授权，26转存
        public int operate { get; set; }

        // 文件大小，文件的时候才有
        public long size { get; set; }

        public string ownerId { get; set; }

        // 创建人id
        public string creatorId { get; set; }

        // 操作用户id
        public string operateUserId { get; set; }

        // 文件md5，文件的时候才有值
        public string md5Value { get; set; }

        public string path { get; set; }

        // 被转存的次数
        public int byTranspondCount { get; set; }

        public string pid { get; set; }

        // 文件类型：disk网盘，drive团队文件，groupDrive 群盘，company公司群盘
        public string fileLocation { get; set; }

        // 0内部，1客户，2 企业内部精简模式
        public int staffType { get; set; }

        public bool IsManager(int panType, int role = 0)
        {
            // Stays false for any panType other than 0, 1, 2, 10 and 11.
            bool isManager = false;
            if (panType == 1)
            {
                // For panType 1, only the entry's staffType decides. Values 0, 1, 2 and 5 pass,
                // and any other value fails.
                isManager = staffType == 0 || staffType == 1 || staffType == 2 || staffType == 5;
            }
            else if (panType == 11)
            {
                // For panType 11, the entry passes when the role is 1 or 2. It also passes when
                // the entry's creatorId matches Applicate.MyAccount.userId; with the default role
                // 0, only this creator match can pass.
                isManager = role == 1 || role == 2 || creatorId == Applicate.MyAccount.userId;
            }
            else if (panType == 0 || panType == 2 || panType == 11 || panType == 10)
            {
                // Listing types 0, 2 and 10 grant management regardless of staffType, role or
                // creator.
                isManager = true;
            }

            return isManager;
        }
    }
}
