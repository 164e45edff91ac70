/*
 * Backs the search-history list: each SearchRecent becomes a 30-pixel SearchHistoryItem of
 * ItemWidth width that carries the adapter's remove and select handlers. BindData shares the list
 * with the caller. InsertData both inserts into it and saves the entry through SearchRecentDao,
 * while RemoveData and RemoveAllData change only the in-memory list. GetIndexById and IsContains
 * look entries up by id and by exact content.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using WinFrmTalk.Controls.CustomControls.ItemControl;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;

namespace WinFrmTalk.View.list
{
    public class SearchHistoryAdapter: IBaseAdapter
    {
        private List<SearchRecent> datas;

        private int _itemWidth;

        public int ItemWidth
        {
            get
            {
                return _itemWidth;
            }
            set
            {
                _itemWidth = value;
            }
        }

        public System.EventHandler OnRemove { get; set; }
        public System.EventHandler OnSelected { get; set; }

        public void BindData(List<SearchRecent> data)
        {
            datas = data;
        }

        public override int GetItemCount()
        {
            return datas.Count;
        }

        public override Control OnCreateControl(int index)
        {
            // ItemWidth and the handlers are read at creation, so set them before rows are built;
            // a later change does not reach existing rows.
            return new SearchHistoryItem { Width = ItemWidth,ItemData = datas[index], OnRemove = OnRemove, OnSelected = OnSelected };
        }

        public override int OnMeasureHeight(int index)
        {
            return 30;
        }

        public override void RemoveData(int index)
        {
            datas.RemoveAt(index);
        }

        public int GetIndexById(int SearchId)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                if (datas[i].SearchId == SearchId)
                {
                    return i;
                }
            }
            return -1;
        }

        public SearchRecent GetDataByIndex(int Index)
        {
            // An empty list yields null, but any other out-of-range Index throws, for example
            // Index 5 on three entries.
            if (datas.Count == 0)
            {
                return null;
            }
            return datas[Index];
        }

        public bool IsContains(string content)
        {
            // Content is compared with ==, an exact, case-sensitive string match.
            var items = datas.Where(s => s.Content == content).ToList();
            if(items.Count>0)
            {
                return true;
            }
            return false;
        }

        public void InsertData(int Index,SearchRecent searchRecent)
        {
            datas.Insert(Index,searchRecent);
            // The entry is stored both in the list and through SearchRecentDao.
            SearchRecentDao.Instance.InsertData(searchRecent);
        }

        public void RemoveAllData()
        {
            datas.Clear();
        }

    }
}
