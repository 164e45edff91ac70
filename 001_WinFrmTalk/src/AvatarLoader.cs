/*
 * Chooses and loads the avatar shown in an AvatarViewx for a contact, a group or a bare user id.
 * The Friend overload sends null or hidden friends down the blank-id path, sends groups to a URL
 * built from a hash of the room id, and sends everyone else to the user-id path with the remark
 * name as the fallback text. LoadHttpUrl either sets a bundled image or drawn text and returns
 * false, or builds a download URL and returns true, so that LoadAsync runs only in the URL case.
 * Every caller shares the one instance built by the static constructor.
 */
namespace WinFrmTalk
{
    using System;
    using System.Drawing;
    using System.IO.IsolatedStorage;
    using System.Windows.Forms;
    using WinFrmTalk.Model;
    using WinFrmTalk.Properties;

    public class AvatarLoader
    {
        /// <summary>
        /// Set once in the static constructor, and the private constructor stops any other instance
        /// from being made, so Instance always returns this object.
        /// </summary>
        private static readonly AvatarLoader instance;

        static AvatarLoader()
        {
            instance = new AvatarLoader();
        }

        private AvatarLoader()
        {
        }

        public static AvatarLoader Instance => instance;

        internal void DisplayAvatar(Friend friend, AvatarViewx view)
        {
            if (friend == null || friend.IsHidingUser())
            {
                this.DisplayAvatar("", "", view);
                return;
            }

            if (friend.IsGroup == 1)
            {
                // 群聊，显示群头像
                this.DisplayGroupAvatar(friend.UserId, friend.RoomId, view);
                return;
            }

            var remarkName = friend.GetRemarkName();
            this.DisplayAvatar(friend.UserId, remarkName, view);
        }

        internal void DisplayAvatar(string userId, string drawText, AvatarViewx view, int role = 0)
        {
            var url = string.Empty;
            // When LoadHttpUrl returns false, the view already holds a resource image or drawn
            // text and nothing is downloaded; AccessibleName is set only on the URL path.
            if (this.LoadHttpUrl(userId, drawText, view, ref url))
            {
                view.AccessibleName = drawText;
                view.LoadAsync(url,role);
            }
        }

        internal void DisplayGroupAvatar(string roomJid, string roomId, AvatarViewx view)
        {
            // The same hash feeds both folder levels, and Math.Abs is applied after %, which in C#
            // keeps the sign of the dividend. For example, a hash of -123456 gives -3456 for both
            // moduli, so both folders become 3456.
            var value2 = UIUtils.HashCode(roomJid);
            var dir2 = (int)Math.Abs(value2 % 10000);
            var dir3 = (int)Math.Abs(value2 % 20000);

            var url = Applicate.URLDATA.data.downloadAvatarUrl + "avatar_group/o/" + dir2 + "/" + dir3 + "/" + roomJid + ".jpg";
            view.AccessibleName = "";
            view.LoadAsync(url,true);
        }

        /// <summary>
        /// 加载 HttpUrl 的方式 显示头像
        /// </summary>
        /// <param name="userId">用户的 Id 不为空 则显示头像</param>
        /// <param name="drawText"></param>
        /// <param name="view"></param>
        /// <param name="url">out 出参数  HttpUrl.</param>
        /// <returns>true 正常显示头像(指 Url) false 则 绘制 HeadText</returns>
        private bool LoadHttpUrl(string userId, string drawText, AvatarViewx view, ref string url)
        {
            // With no user id there is nothing to download: the default avatar is used when there
            // is also no text, otherwise the text is drawn as a placeholder.
            if (UIUtils.IsNull(userId))
            {
                if (UIUtils.IsNull(drawText))
                {
                    view.Image = Resources.avatar_default;
                }
                else
                {
                    view.DrawText(drawText);
                }

                return false;
            }

            // These fixed ids map straight to bundled icons without a network request;
            // string.Equals is ordinal and case-sensitive, so for example "Android" falls through
            // to the numeric check.
            if ("10000".Equals(userId))
            {
                view.Image = Resources.ic_head_service;
                return false;
            }

            if ("9997".Equals(userId))
            {
                view.Image = Resources.ic_head_label;
                return false;
            }

            if ("10001".Equals(userId))
            {
                view.Image = Resources.ic_head_verify;
                return false;
            }

            if ("9998".Equals(userId))
            {
                view.Image = Resources.ic_head_publics;
                return false;
            }

            if ("1100".Equals(userId))
            {
                view.Image = Resources.ic_head_pay;
                return false;
            }

            if ("9999".Equals(userId))
            {
                view.Image = Resources.ic_head_black;
                return false;
            }

            if ("1101".Equals(userId))
            {
                view.Image = Resources.ic_head_meet;
                return false;
            }
            
            if ("android".Equals(userId))
            {
                view.Image = Resources.ic_head_android;
                return false;
            }
            
            if ("ios".Equals(userId))
            {
                view.Image = Resources.ic_head_phone;
                return false;
            }
            
            if ("web".Equals(userId))
            {
                view.Image = Resources.ic_head_pc;
                return false;
            }
            
            if ("mac".Equals(userId))
            {
                view.Image = Resources.ic_head_ios;
                return false;
            }
            
            if ("allRoomMember".Equals(userId))
            {
                view.Image = Resources.avatar_group;
                return false;
            }
            
            // Ids that are not integers, such as "abc", and the ids 0 and -1 get the same fallback
            // as a missing id.
            var id = -1;
            if (!int.TryParse(userId, out id) || id == -1 || id == 0)
            {
                if (UIUtils.IsNull(drawText))
                {
                    view.Image = Resources.avatar_default;
                }
                else
                {
                    view.DrawText(drawText);
                }

                return false;
            }

            // The single folder level is id % 10000. For example, id 10023456 gives
            // avatar/t/3456/10023456.jpg, where the file name uses the original userId string.
            int dir1 = id % 10000;

            url = Applicate.URLDATA.data.downloadAvatarUrl + "avatar/t/" + dir1 + "/" + userId + ".jpg";
            return true;
        }
    }
}
