/*
 * Drives the meeting history list from a List of MeetInfo, building one 72-pixel MeetingListItem
 * per entry, wired to the host's ItemClick. A single context menu with a delete entry is created
 * once and attached to every row. When it is clicked, the row is recovered from the strip's
 * SourceControl, and its data goes to ItemDeletion. FindIndexById and RemoveData let the host
 * locate and drop a record by meeting id.
 */
using CCWin.SkinControl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace WinFrmTalk.Meeting
{
    public class MeetReocrdAdapter : IBaseAdapter
    {        
        private List<MeetInfo> mData;
        private SkinContextMenuStrip menuContent;

        public void SetDatas(List<MeetInfo> mdata)
        {
            this.mData = mdata;
        }

        public MeetReocrdAdapter()
        {
            this.fullWidth = true;
            ToolStripMenuItem menuItem = new ToolStripMenuItem("删除记录");
            // The menu is shared by all rows, so the clicked row is found through SourceControl,
            // the control the menu was opened on, instead of being captured per row.
            menuItem.Click += (object sen, EventArgs eve) =>
            {
                var m = ((ToolStripMenuItem)sen).Owner as SkinContextMenuStrip;
                var item = m.SourceControl as MeetingListItem;
                this.ItemDeletion?.Invoke(item.itemData);
            };
            this.menuContent = new SkinContextMenuStrip()
            {
                Arrow = System.Drawing.Color.Black,
                Back = System.Drawing.Color.White,
                BackRadius = 1,
                Base = System.Drawing.Color.White,
                DropDownImageSeparator = System.Drawing.Color.FromArgb(197, 197, 197),
                Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel),
                Fore = System.Drawing.Color.Black,
                HoverFore = System.Drawing.Color.Black,
                ItemAnamorphosis = false,
                ItemBorder = System.Drawing.Color.FromArgb(224, 224, 224),
                ItemBorderShow = false,
                ItemHover = System.Drawing.Color.FromArgb(224, 224, 224),
                ItemPressed = System.Drawing.Color.FromArgb(224, 224, 224),
                ItemRadius = 1,
                ItemRadiusStyle = CCWin.SkinClass.RoundStyle.All,
                ItemSplitter = System.Drawing.Color.FromArgb(224, 224, 224),
                Name = "contentMenuStrip",
                RadiusStyle = CCWin.SkinClass.RoundStyle.All,
                Size = new System.Drawing.Size(161, 358),
                SkinAllColor = true,
                TitleAnamorphosis = false,
                TitleColor = System.Drawing.Color.White,
                TitleRadius = 4,
                TitleRadiusStyle = CCWin.SkinClass.RoundStyle.All,

            };
            this.menuContent.Items.Add(menuItem);
        }

        public System.Action<MeetInfo> ItemClick { get; internal set; }
        public System.Action<MeetInfo> ItemDeletion { get; internal set; }

        public MeetInfo GetData(int index)
        {
            return this.mData[index];
        }

        /// <summary>
        /// An unset list counts as empty, so the view can render before SetDatas.
        /// </summary>
        public override int GetItemCount()
        {
            if (this.mData == null)
            {
                return 0 ;
            }
            return this.mData.Count();
        }

        public override Control OnCreateControl(int index)
        {
            var data = this.GetData(index);
            MeetingListItem meetListItem = new MeetingListItem();
            meetListItem.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            meetListItem.SetItemData(data);
            meetListItem.ItemClick = this.ItemClick;
            // Every row receives the same menu instance; only SourceControl tells the rows apart
            // in the click handler.
            meetListItem.ContextMenuStrip = this.menuContent;
            return meetListItem;
        }

        public override int OnMeasureHeight(int index)
        {
            return 72;
        }

        /// <summary>
        /// The index must lie within the list; a -1 from FindIndexById has to be filtered by the
        /// caller first.
        /// </summary>
        public override void RemoveData(int index)
        {
            this.mData.RemoveAt(index);
        }
        /// <summary>
        /// Linear search returning the first entry with this meetId, or -1 when the list is unset
        /// or has no match.
        /// </summary>
        internal int FindIndexById(string meetId)
        {
            if (mData != null)
            {
                for (int i = 0; i < this.mData.Count; i++)
                {
                    if (this.mData[i].meetId == meetId)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
    }
}
