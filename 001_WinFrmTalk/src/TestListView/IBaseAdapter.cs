/*
 * Base for list adapters that feed a SuperListView: a subclass supplies the row count, creates
 * each row's control, measures row heights and removes rows from its own data, while this class
 * keeps the bound list and forwards change notifications to it. BindListView has to run before any
 * Notify or item method, because each of them calls through the stored list reference.
 */
using System.Windows.Forms;

namespace TestListView
{
    public abstract class IBaseAdapter : GroupView
    {
        private SuperListView list_view;
        private float contentHeight;

        public int ItemWidth { get; set; }

        /// <summary>
        /// 获取列表行数
        /// </summary>
        /// <returns></returns>
        public abstract int GetItemCount();

        /// <summary>
        /// 创建控件
        /// </summary>
        /// <param name="index">索引</param>
        /// <returns></returns>
        public abstract Control OnCreateControl(int index);

        /// <summary>
        /// 测量控件的最大值
        /// </summary>
        /// <param name="index">索引</param>
        /// <returns></returns>
        public abstract int OnMeasureHeight(int index);

        /// <summary>
        /// 删除下标为index的数据
        /// </summary>
        /// <param name="index">索引</param>
        public abstract void RemoveData(int index);

        public IBaseAdapter()
        {

        }

        public void BindListView(SuperListView list_view, float contentHeight)
        {
            this.list_view = list_view;
            this.contentHeight = contentHeight;
        }

        public void NotifyDataSetChanged()
        {
            // Marshals the refresh onto the thread that owns this adapter's control, so data
            // changed on a worker thread can still reload the list with the content height given
            // at binding.
            Invoke(new MethodInvoker(delegate
            {
                list_view.DataChange(contentHeight);
            }));
        }

        public void NotifyItemChanged(int position = 0)
        {
            list_view.RefreshCurenData(position);
        }

        public void DeleteItemData(int index, int type = 0)
        {
            list_view.DeleteItemData(index);
            list_view.ScrollToFileEnd(type);
        }

        public void InsertTop()
        {
            list_view.InsertItem(0);
        }

        public void MoreSelected()
        {
            list_view.MoreSelectedMode();
        }

        public void ClearChoices()
        {
            list_view.ClearChoices();
        }
    }
}
