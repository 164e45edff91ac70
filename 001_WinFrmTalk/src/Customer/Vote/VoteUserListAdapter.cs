/*
 * Turns a list of ParicUser entries into fixed-height VoteUserItem rows through IBaseAdapter,
 * binding each entry and passing on the adapter's click handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace WinFrmTalk.Customer.Vote
{
    public class VoteUserListAdapter:IBaseAdapter
    {
        public Action<ParicUser> ItemClick { get; internal set; }
        List<ParicUser> mData;
        /// <summary>
        /// The list is held by reference, and null is allowed: GetItemCount then reports 0.
        /// </summary>
        public void SetDatas(List<ParicUser> mdata)
        {
            mData = mdata;
        }
        public ParicUser GetData(int index)
        {
            // There is no bounds check, so a null list or a bad index throws.
            return mData[index];
        }
        public override int GetItemCount()
        {
            if (mData == null)
            {
                return 0;
            }
            return mData.Count();
        }
        public override Control OnCreateControl(int index)
        {
            var data = GetData(index);

            VoteUserItem item = new VoteUserItem()
            {
                Anchor = (AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right)
            };
            item.BindItemData(data);
            // Later changes to ItemClick do not reach rows that already exist.
            item.ItemClick = ItemClick;
            return item;
        }
        public override int OnMeasureHeight(int index)
        {
            // Every row gets 52, whatever its index.
            return 52;
        }
        public override void RemoveData(int index)
        {
        }
    }
}
