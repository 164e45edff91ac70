/*
 * Shows a list of employeesItem entries as rows of a fixed 52 pixels, each row control sized to
 * PanelWidth and wired to the search form's OnItemClickJoin handler.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using TestListView;
using WinFrmTalk.Controls;
using WinFrmTalk.Controls.CustomControls;

namespace WinFrmTalk.View.Common
{
    public class MyCollageAdapter : IBaseAdapter
    {
        List<employeesItem> mDatas;

        public override int GetItemCount()
        {
            return mDatas.Count;
        }


        public int PanelWidth { get; set; }

        /// <summary>
        /// Keeps the caller's list itself rather than a copy, so RemoveData also removes from that
        /// list; it must be bound before the list view asks for rows.
        /// </summary>
        public void BindFriendData(List<employeesItem> data)
        {
            mDatas = data;
        }
        public FrmMycoolleageSearch frmMycoolleageSearch { get; set; }
        public override Control OnCreateControl(int index)
        {
            // frmMycoolleageSearch has to be set before rows are created, because the click
            // handler is bound to it here.
            return new UserSearmycollage
            {
                Width = PanelWidth,
                Anchor = (AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right),
                OnClickSend = new FrmMycoolleageSearch.CollageProcesOnClickItem(frmMycoolleageSearch.OnItemClickJoin),
                DataContext = mDatas[index],
            };
        }

        public override int OnMeasureHeight(int index)
        {
            return 52;
        }

        public override void RemoveData(int index)
        {
            mDatas.RemoveAt(index);
        }
    }
}
