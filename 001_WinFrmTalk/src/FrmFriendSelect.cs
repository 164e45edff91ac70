using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using WinFrmTalk.Model;

namespace WinFrmTalk
{
    /// <summary>
    /// Picks friends (and groups) from the local contacts, or from a given list, or the user's
    /// colleagues; see FriendPickerBase. The LoadFriendsData overloads without a show flag open
    /// the window themselves; for the others the caller calls Show.
    /// </summary>
    public class FrmFriendSelect : FriendPickerBase
    {
        /// <summary>
        /// Most contacts that may be ticked; 0 for no limit.
        /// </summary>
        public int max_number
        {
            get { return MaxNumber; }
            set { MaxNumber = value; }
        }

        /// <summary>
        /// type 1: friends and groups (where a message can be sent); any other: friends only.
        /// existIds are already present. Opens the window.
        /// </summary>
        public void LoadFriendsData(int type, string existIds)
        {
            SetItems(type == 1 ? SortContacts(new Friend().GetAllList(Applicate.IsopenPrive ? 1 : 0)) : SortContacts(new Friend().GetFriendsList()), existIds);
            ShowPicker();
        }

        /// <summary>
        /// Friends; existIds (e.g. "u1 u2 ") are already present. Opens the window.
        /// </summary>
        public void LoadFriendsData(string existIds)
        {
            LoadFriendsData(0, existIds);
        }

        /// <summary>
        /// Picks from the given contacts. Opens the window.
        /// </summary>
        public void LoadFriendsData(List<Friend> friends)
        {
            SetItems(friends);
            ShowPicker();
        }

        /// <summary>
        /// Friends, with the groups when withGroups; existIds (e.g. "[u1,u2]") are already present.
        /// Opens the window when show is set.
        /// </summary>
        public void LoadFriendsData(string existIds, bool withGroups, bool show)
        {
            SetItems(SortContacts(withGroups ? new Friend().GetAllList(Applicate.IsopenPrive ? 1 : 0) : new Friend().GetFriendsList()), existIds);
            if (show)
            {
                ShowPicker();
            }
        }

        /// <summary>
        /// Friends, leaving out the ids in removeIds (e.g. "me,a,b,").
        /// </summary>
        public void LoadFriendsDataByRemoves(string removeIds)
        {
            var removes = ParseIds(removeIds);
            SetItems(SortContacts(new Friend().GetFriendsList()).Where(f => !removes.Contains(f.UserId)));
        }

        /// <summary>
        /// The members of the user's companies, read from the server; existIds are already present.
        /// </summary>
        public void LoadCompanyListData(string existIds)
        {
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.apiUrl + "org/company/getByUserId")
                .AddParams("access_token", Applicate.Access_Token)
                .AddParams("userId", Applicate.MyAccount.userId)
                .Build().ExecuteJson<JArray>((success, companies) =>
                {
                    if (!success || IsDisposed || companies == null)
                    {
                        return;
                    }
                    // Each company lists its departments, each department its employees.
                    var colleagues = companies.SelectMany(c => c["departments"] as JArray ?? new JArray())
                        .SelectMany(d => d["employees"] as JArray ?? new JArray())
                        .Select(e => new Friend { UserId = (string)e["userId"], NickName = (string)e["nickname"] })
                        .OrderBy(f => f.GetFristASCIICode()).ThenBy(f => f.NickName);
                    SetItems(colleagues, existIds);
                });
        }

        /// <summary>
        /// People first, then groups; each by initial, then name.
        /// </summary>
        private static IEnumerable<Friend> SortContacts(IEnumerable<Friend> friends)
        {
            return friends.OrderBy(f => f.IsGroup).ThenBy(f => f.GetFristASCIICode()).ThenBy(f => f.GetRemarkName());
        }
    }
}
