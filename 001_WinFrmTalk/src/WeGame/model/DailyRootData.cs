/*
 * Is the top-level record for a log entry. It holds its id, title, the user's id and name, a
 * template id, a company id and a list of DailyData entries.
 */
using System.Collections.Generic;

namespace WinFrmTalk.WeGame.model
{
    public class DailyRootData
    {
        public string id
        {
            get;
            set;
        }
        /// <summary>
        /// 日志标题
        /// </summary>
        public string title
        {
            get;
            set;
        }

        public string userId
        {
            get;
            set;
        }

        /// <summary>
        /// 用户姓名
        /// </summary>
        public string userName
        {
            get;
            set;
        }

        public string templateId
        {
            get;
            set;
        }

        public string companyId
        {
            get;
            set;
        }

        /// <summary>
        /// Has no initializer, so it is null until it is assigned or deserialized.
        /// </summary>
        public List<DailyData> contents
        {
            get;
            set;
        }

    }
}
