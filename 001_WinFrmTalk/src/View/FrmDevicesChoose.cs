/*
 * Fills two columns with clickable rows, one per camera and one per microphone reported by
 * MediaHelper, and preselects the first row in each. Each column remembers one selected device:
 * its row gets a Gainsboro background and its name goes into video_name or audio_name. The hover
 * handlers only switch between White and WhiteSmoke, so they never repaint a selected row. Confirm
 * requires both names, copies the toggle into obs_push and closes with DialogResult.OK, so callers
 * should read the results only after that result.
 */
using MediaLibrary;
using MediaLibrary.Utils;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace WinFrmTalk.View
{
    public partial class FrmDevicesChoose : FrmBase
    {
        /// <summary>
        /// Stays null if Load finds no cameras, because no row exists to select.
        /// </summary>
        public string video_name { get; private set; }
        public string audio_name { get; private set; }
        /// <summary>
        /// The row highlighted in each column, kept so the next click can turn it back to White.
        /// </summary>
        DeviceItem LastVItem = null;
        DeviceItem LastAItem = null;
        /// <summary>
        /// Written only when confirm succeeds; otherwise it keeps false.
        /// </summary>
        public bool obs_push = false;
        public FrmDevicesChoose()
        {
            InitializeComponent();
        }

        private void FrmDevicesChoose_Load(object sender, EventArgs e)
        {
            List<DeviceInfo> cameras = MediaHelper.GetInputCamera();
            if (cameras != null && cameras.Count > 0)
            {
                bool first = true;
                foreach (DeviceInfo dev in cameras)
                {
                    DeviceItem item = new DeviceItem(dev.Name);
                    item.MouseEnter += Item_MouseEnter;
                    item.MouseLeave += Item_MouseLeave;
                    item.MouseClick += V_item_MouseClick;
                    // Example: 330 - 10 = 320 pixels, narrow enough to fit beside the panel's
                    // 5-pixel left padding without a horizontal overflow.
                    item.Width = flpVideo.Width - 10;
                    flpVideo.Controls.Add(item);
                    // Only the first device is preselected, so the dialog starts with a valid
                    // choice whenever the list is non-empty.
                    if (first)
                    {
                        item.BackColor = Color.Gainsboro;
                        video_name = dev.Name;
                        LastVItem = item;
                        first = false;
                    }
                }
            }
            List<DeviceInfo> audios = MediaHelper.GetInputAudio();
            if (audios != null && audios.Count > 0)
            {
                bool first = true;
                foreach (DeviceInfo dev in audios)
                {
                    DeviceItem item = new DeviceItem(dev.Name);
                    item.MouseEnter += Item_MouseEnter;
                    item.MouseLeave += Item_MouseLeave;
                    item.MouseClick += A_item_MouseClick;
                    item.Width = flpAudio.Width - 10;
                    flpAudio.Controls.Add(item);
                    if (first)
                    {
                        item.BackColor = Color.Gainsboro;
                        audio_name = dev.Name;
                        LastAItem = item;
                        first = false;
                    }
                }
            }
        }
        private void A_item_MouseClick(object sender, MouseEventArgs e)
        {
            if (sender is DeviceItem item)
            {
                // Compares names, not rows, so clicking the selected row, or another row with the
                // same name, changes nothing.
                if (item.device_name != audio_name)
                {
                    if (LastAItem != null)
                    {
                        LastAItem.BackColor = Color.White;
                    }
                    item.BackColor = Color.Gainsboro;
                    LastAItem = item;
                    audio_name = item.device_name;
                }
            }
        }
        private void V_item_MouseClick(object sender, MouseEventArgs e)
        {
            if (sender is DeviceItem item)
            {
                if (item.device_name != video_name)
                {
                    if (LastVItem != null)
                    {
                        LastVItem.BackColor = Color.White;
                    }
                    item.BackColor = Color.Gainsboro;
                    LastVItem = item;
                    video_name = item.device_name;
                }
            }
        }
        private void Item_MouseLeave(object sender, EventArgs e)
        {
            if (sender is Control ctrl)
            {
                // Reverts only the hover color; a Gainsboro selected row keeps its highlight.
                if (ctrl.BackColor == System.Drawing.Color.WhiteSmoke)
                    ctrl.BackColor = System.Drawing.Color.White;
            }
        }

        private void Item_MouseEnter(object sender, EventArgs e)
        {
            if (sender is Control ctrl)
            {
                if (ctrl.BackColor == System.Drawing.Color.White)
                    ctrl.BackColor = System.Drawing.Color.WhiteSmoke;
            }
        }

        private void BtnConfirm_MouseClick(object sender, MouseEventArgs e)
        {
            // Right and middle clicks are ignored.
            if (e.Button != MouseButtons.Left)
                return;
            // Both names must be set, so the dialog cannot be confirmed if either device list came
            // back empty.
            if (string.IsNullOrEmpty(audio_name) || string.IsNullOrEmpty(video_name))
            {
                HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("selected_to_live_broadcast", "视频或者音频必须选一个才能开启直播", false), false);
                return;
            }
            obs_push = useToggle1.Checked;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
