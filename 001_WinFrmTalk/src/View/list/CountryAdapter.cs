/*
 * Feeds a list of Country records into fixed 35-pixel UserCountry rows whose clicks go to the
 * owning FrmSelectCountry. BindDatas keeps the caller's list by reference, so RemoveData also
 * shortens the caller's list, and frmCountry must be set before rows are built.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Model;

namespace WinFrmTalk.View.list
{
    public class CountryAdapter : IBaseAdapter
    {
        private List<Country> mDatas;

        public FrmSelectCountry frmCountry { get; set; }

        public override int GetItemCount()
        {
            // Before BindDatas is called the adapter reports zero rows.
            if (mDatas == null)
            {
                return 0;
            }
            else
            {
                return mDatas.Count;
            }
        }

        public override Control OnCreateControl(int index)
        {
            var country = mDatas[index];
            var item = new UserCountry() { CountryData = country };
            item.Click += frmCountry.OnClickCountry;
            return item;
        }

        public override int OnMeasureHeight(int index)
        {
            return 35;
        }

        public override void RemoveData(int index)
        {
            mDatas.RemoveAt(index);
        }

        public void BindDatas(List<Country> data)
        {
            mDatas = data;
        }
    }
}
