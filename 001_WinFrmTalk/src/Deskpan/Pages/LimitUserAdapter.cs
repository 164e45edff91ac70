/*
 * Feeds AuthorityUser rows to a SuperListView. Each row is a 48-pixel PanItemLimit bound to one
 * user, and it gets the page's remove and mode-switch callbacks. This lets clicks on a row call
 * back into the page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WinFrmTalk.Deskpan.Items;
using WinFrmTalk.Model;

namespace WinFrmTalk.Deskpan.Pages
{
    class LimitUserAdapter : IBaseAdapter
    {
        public List<AuthorityUser> ListData = new List<AuthorityUser>();
        public Action<AuthorityUser> RemoveUser { get; set; }
        public Action SwitchMode { get; set; }

        private bool Manager { get; set; }

        /// <summary>
        /// Stores the caller's list itself, not a copy. The list must be set before GetItemCount or
        /// OnCreateControl runs.
        /// </summary>
        public void SetListData(List<AuthorityUser> data, bool isManager)
        {
            this.ListData = data;
            this.Manager = isManager;
        }

        public override int GetItemCount()
        {
            return this.ListData.Count;
        }

        /// <summary>
        /// Reads RemoveUser and SwitchMode at creation time, so they must be assigned before the
        /// list view builds its rows.
        /// </summary>
        public override Control OnCreateControl(int index)
        {
            PanItemLimit item = new PanItemLimit();
            item.BindData(this.ListData[index],this.Manager);
            item.RemoveUser = this.RemoveUser;
            item.SwitchMode = this.SwitchMode;
            return item;
        }

        public override int OnMeasureHeight(int index)
        {
            return 48;
        }

        public override void RemoveData(int index)
        {
        }
    }
}
