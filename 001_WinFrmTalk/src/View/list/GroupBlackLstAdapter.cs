/*
 * Shows a group's blacklisted members as white, 44-pixel UserSelectItem rows anchored to stretch
 * sideways. Each row's picture click is moved off the control's own pictureBox1_Click handler and
 * onto FrmGroupBlacklist.ClearToBlack. Bingdata keeps the caller's list by reference, so
 * InsertData and RemoveData edit that same list, and FrmGroupBlacklist must be set before rows are
 * built.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Controls;
using WinFrmTalk.Model;

namespace WinFrmTalk.View.list
{
    public class GroupBlackLstAdapter : IBaseAdapter
    {
        public List<Friend> mdatas;

        public FrmGroupBlacklist FrmGroupBlacklist;

        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override int GetItemCount()
        {
            return mdatas.Count;
        }

        public override Control OnCreateControl(int index)
        {
            var Items = new UserSelectItem();
            Items.BackColor = Color.White;
            Items.Friend = mdatas[index];
            Items.Anchor = AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right;
            // 8 * 5 + 4 is 44, the same height OnMeasureHeight reports.
            Items.Size = new Size(316, 8 * 5 + 4);
            // Detaching the built-in handler first means a click on the picture no longer runs
            // pictureBox1_Click, only the form's handler added next.
            Items.pictureBox1.MouseClick -= Items.pictureBox1_Click;
            Items.pictureBox1.MouseClick += FrmGroupBlacklist.ClearToBlack;
            return Items;
        }

        public void Bingdata(List<Friend> friends)
        {
            mdatas = friends;
        }

        public override int OnMeasureHeight(int index)
        {
            return 8 * 5 + 4;
        }

        public void InsertData(int index, Friend data)
        {
            mdatas.Insert(index, data);
        }

        public override void RemoveData(int index)
        {
            mdatas.RemoveAt(index);
        }

        public override string ToString()
        {
            return base.ToString();
        }

    }
}
