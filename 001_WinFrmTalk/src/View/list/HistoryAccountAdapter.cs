/*
 * Lists saved HistoryAccount entries as 46-pixel AccountItem rows, each given the adapter's
 * OnRemove and OnSelected handlers when it is created. BindDatas keeps the caller's list, so
 * RemoveData shortens it, and GetIndexByFriendId returns the first row whose UserId matches, or
 * -1.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Model;

namespace WinFrmTalk.View.list
{
    public class HistoryAccountAdapter: IBaseAdapter
    {
        private List<HistoryAccount> mDatas;

        public System.EventHandler OnRemove { get; set; }

        public System.EventHandler OnSelected { get; set; }

        public override int GetItemCount()
        {
            if (mDatas != null)
            {
                return mDatas.Count;
            }
            else
            {
                return 0;
            }
        }

        public override Control OnCreateControl(int index)
        {
            var account = GetDatas(index);
            // The handlers are copied at creation, so assigning OnRemove or OnSelected later does
            // not reach rows already built.
            var item = new AccountItem() {AccountData = account,OnRemove = OnRemove,OnSelected = OnSelected};
            return item;
        }

        public override int OnMeasureHeight(int index)
        {
            return 46;
        }

        public HistoryAccount GetDatas(int index)
        {
            return mDatas[index];
        }

        internal void BindDatas(List<HistoryAccount> data)
        {
            mDatas = data;
        }

        public int GetIndexByFriendId(string userId)
        {
            for (int i = 0; i < GetItemCount(); i++)
            {
                // Matching is ordinal and case-sensitive.
                if (GetDatas(i).UserId.Equals(userId))
                {
                    return i;
                }
            }
            return -1;
        }

        public override void RemoveData(int index)
        {
            mDatas.RemoveAt(index);
        }

    }
}
