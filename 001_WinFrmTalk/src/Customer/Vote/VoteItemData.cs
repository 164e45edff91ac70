/*
 * Describes one vote option and the voters who chose it. From that voter list it derives a voter
 * count and a comma-joined string of voter nicknames; both fall back to 0 or an empty string when
 * UIUtils.IsNull flags the list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace WinFrmTalk.Customer.Vote
{
    public class VoteItemData
    {
        //投票选项ID
        public string _id;
        //投票选项名称 选项用|分割
        public string name;
        //是否投过票 0否，1
        public int haveVote;
        //依赖于投票选项的 参与投票的人员
        public List<ParicUser> userList;

        internal int GetUsersCount()
        {
            if (UIUtils.IsNull(userList))
            {
                return 0;
            }

            return userList.Count;
        }

        internal string GetNameAppend()
        {
            if (UIUtils.IsNull(userList))
            {
                return "";
            }

            StringBuilder stringBuilder = new StringBuilder();
            // Appends a comma after every nickname, so the string always ends in one extra comma.
            foreach (ParicUser paricUser in userList)
            {
                stringBuilder.Append(paricUser.nickName);
                stringBuilder.Append(",");
            }

            // Drops that trailing comma, so voters A and B give "A,B".
            stringBuilder.Remove(stringBuilder.Length - 1, 1);
            return stringBuilder.ToString();
        }

        internal bool IsHaveVote()
        {
            return haveVote == 1;
        }
    }
}
