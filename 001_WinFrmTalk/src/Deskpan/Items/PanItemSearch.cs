/*
 * A list row that shows one cloud-disk entry: its name, a "creator, time, 创建" line, and an icon
 * picked from its category. The row re-raises its children's mouse activity as its own, so an
 * owner can handle the row as one control. SetItemData has to run before Download, because
 * Download reads itemData. The delete button is turned into a right-button MouseDown on the row,
 * so MouseDown listeners can tell it apart by button. Download posts the entry on the
 * "pan_trans_down" message channel.
 */
using System;
using System.Windows.Forms;

using System.Drawing;

namespace WinFrmTalk.Deskpan.Items
{
    public partial class PanItemSearch : UserControl
    {
        /// <summary>
        /// Every child and the row itself share the same enter and leave handlers, so the grey
        /// highlight follows the pointer across the whole row. Click and down forwarding skips the
        /// delete button, which raises its own right-button event instead.
        /// </summary>
        public PanItemSearch()
        {
            InitializeComponent();
            this.MouseEnter += PanItemSearch_MouseEnter;
            this.ivIcon.MouseEnter += PanItemSearch_MouseEnter;
            this.tvName.MouseEnter += PanItemSearch_MouseEnter;
            this.tvState.MouseEnter += PanItemSearch_MouseEnter;
            this.btnDeletion.MouseEnter += PanItemSearch_MouseEnter;

            this.MouseLeave += PanItemSearch_MouseLeave;
            this.ivIcon.MouseLeave += PanItemSearch_MouseLeave;
            this.tvName.MouseLeave += PanItemSearch_MouseLeave;
            this.tvState.MouseLeave += PanItemSearch_MouseLeave;
            this.btnDeletion.MouseLeave += PanItemSearch_MouseLeave;

            ivIcon.MouseClick += Item_MouseClick;
            tvName.MouseClick += Item_MouseClick;
            tvState.MouseClick += Item_MouseClick;

            ivIcon.MouseDown += Item_MouseDown;
            tvName.MouseDown += Item_MouseDown;
            tvState.MouseDown += Item_MouseDown;

        }

        /// <summary>
        /// The child's event args are passed through unchanged, so X and Y are relative to that
        /// child, not to the row.
        /// </summary>
        private void Item_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        private void Item_MouseClick(object sender, MouseEventArgs e)
        {
            OnMouseClick(e);
        }



        private void PanItemSearch_MouseLeave(object sender, EventArgs e)
        {
            this.BackColor = Color.White;
        }

        private void PanItemSearch_MouseEnter(object sender, EventArgs e)
        {
            this.BackColor = Color.FromArgb(235, 235, 235);
        }


        /// <summary>
        /// Stays null until SetItemData runs.
        /// </summary>
        public Domain.PanDataInfo itemData { get; private set; }


        /// <summary>
        /// 设置文件展示数据
        /// </summary>
        /// <param name="itemData"></param>
        internal void SetItemData(Domain.PanDataInfo itemData)
        {
            this.itemData = itemData;

            // The time is shown as, for example, "03/07 14:05", after the creator name.
            string time = TimeUtils.FromatTime(itemData.uploadTime, "MM/dd HH:mm");
            tvName.Text = itemData.name;

            string createName = itemData.creatorName;
            tvState.Text = createName + " " + time + " 创建";
            // Categories 1 and 3 get fixed folder images; any other value takes its icon from
            // fullUrl.
            if (itemData.category == 1)
            {
                ivIcon.Image = Properties.Resources.ic_pan_floder;
            }
            else if (itemData.category == 3)
            {
                ivIcon.Image = Properties.Resources.ic_pan_floder3;
            }
            else
            {
                PanUtils.SetIcon(itemData.fullUrl, ivIcon);

            }
        }

        private void btnDeletion_MouseClick(object sender, MouseEventArgs e)
        {
            // Keeps the click count, position and delta but forces the right button, so the row's
            // MouseDown listeners see a right press. The coordinates are relative to the delete
            // button.
            MouseEventArgs e1 = new MouseEventArgs(MouseButtons.Right, e.Clicks, e.X, e.Y, e.Delta);
            OnMouseDown(e1);
        }

        /// <summary>
        /// 下载文件至本地
        /// </summary>
        internal void Download()
        {
            // The flag is only ever set here, so after the first call each later call returns at
            // once and the entry is posted once per row.
            if (isDownloading)
            {
                return;
            }

            isDownloading = true;
            string localPath = AppDirectory.FileFolderPath + itemData.name;
            // The message carries the entry itself; the computed path is not part of it.
            Messenger.Default.Send<Domain.PanDataInfo>(itemData, "pan_trans_down");
         
        }
        bool isDownloading;

    }
}
