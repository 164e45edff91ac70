/*
 * Shows one text row per string in a bound list, each 298 wide and 32 high, and passes row mouse
 * presses to this adapter's subscribers; BindDatas must run before rows are created or removed.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using WinFrmTalk.Controls.CustomControls;

namespace WinFrmTalk.View.list
{
    public class InputMatchAdapter : IBaseAdapter
    {
        public    event MouseEventHandler   MouseDown;
        private   List<string> mDatas;
        public override int GetItemCount()
        {
            // Before BindDatas the list is null, so the count is 0.
            if (mDatas != null)
            {
                return mDatas.Count;
            }
            return 0;
        }

        public override Control OnCreateControl(int index)
        {
            var mMessageLeftMsg = mDatas[index];
            var _userFriendlyCard = new Usertext
            {
                sometext= mMessageLeftMsg,
                Width = 298
            };
            // Only handlers already subscribed are attached to this row.
            _userFriendlyCard.MouseDown+= MouseDown;
            return _userFriendlyCard;
        }

        public override int OnMeasureHeight(int index)
        {
            return 32;
        }

        public void BindDatas(List<string> data)
        {
            // The caller's list is kept, so RemoveData also shrinks it.
            this.mDatas = data;
        }

        public override void RemoveData(int index)
        {
            mDatas.RemoveAt(index);
        }
    }
}
