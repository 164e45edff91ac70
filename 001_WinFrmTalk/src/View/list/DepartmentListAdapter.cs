/*
 * Turns a bound list of DepartmentData into 40-pixel UseDepartmentItem rows whose width comes from
 * mLayout, which also attaches its event handlers to each row. mLayout must be set before rows are
 * created, and with no data bound the count is zero.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk.View.list
{
    public class DepartmentListAdapter: IBaseAdapter
    {
        private List<DepartmentData> datas;

        public IDepartmentListEvent mLayout { get; set; }

        public void BindCompanyData(List<DepartmentData> data)
        {
            datas = data;
        }
        public override int GetItemCount()
        {
            if (datas != null)
            {
                return datas.Count;
            }
            else
            {
                return 0;
            }
        }
        public override Control OnCreateControl(int index)
        {

            var member = datas[index];
            var items = new WinFrmTalk.Controls.CustomControls.UseDepartmentItem();
            // Height is taken from OnMeasureHeight so the control matches the slot measured for
            // that index.
            items.Size = new Size(mLayout.LayoutWidth(), OnMeasureHeight(index));
            mLayout.BindEevent(items);
            items.ItemData = member;
            return items;
        }
        public override int OnMeasureHeight(int index)
        {
            return 40;
        }
        public override void RemoveData(int index)
        {
            datas.RemoveAt(index);
        }
    }
}
