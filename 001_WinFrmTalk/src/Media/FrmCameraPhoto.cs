/*
 * Lets the user choose a camera, preview it in the picture box, save one still image as a jpg and
 * hand its path to whoever set CameraTake. Load fills the camera list and selects the first entry,
 * which fires the selection handler that stops any running preview, waits, shows the first
 * resolution and starts playback. The capture button works in two stages, switched by whether
 * btnRetake is visible: the first press saves the photo, and the second sends the path and closes
 * the form. delayTime is shared by selection and button presses, so a capture within 3 time units
 * of the last start or press is refused.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using MediaLibrary;
using MediaLibrary.Utils;

namespace WinFrmTalk.Media
{
    public partial class FrmCameraPhoto : FrmBase
    {//捕获静态图像
        /// <summary>
        /// Starts at -1 so the first selection, index 0, never matches it and always starts a
        /// preview.
        /// </summary>
        private int mCameraIndex = -1;
        //要连接的摄像头列表
        private List<DeviceInfo> DeviceList;
        private CameraKernel kernel;
        /// <summary>
        /// Time of the last preview start or accepted capture press, read by the throttle in
        /// btnConnect_Click.
        /// </summary>
        private int delayTime;
        /// <summary>
        /// Written by the first capture press and read by the second, which passes it to
        /// CameraTake.
        /// </summary>
        private string PhotoPath;
        //摄像上传返回照片路径
        public Action<string> CameraTake;
        public FrmCameraPhoto()
        {
            InitializeComponent();
            LoadLanguageText();
            this.Load += FrmVideoPlayer_Load;
        }
        private void LoadLanguageText()
        {
            if (!Applicate.ENABLE_MULTI_LANGUAGE)
            {
                return;
            }
           
            this.Text = LanguageXmlUtils.GetValue("camera", this.Text);
            label1.Text = LanguageXmlUtils.GetValue("camera", label1.Text);
            label2.Text = LanguageXmlUtils.GetValue("resolution", label2.Text);
            btnRetake.Text = LanguageXmlUtils.GetValue("remake", btnRetake.Text);
            btnConnect.Text = LanguageXmlUtils.GetValue("frmTakePhoto_title", btnConnect.Text);
        }
        private void FrmVideoPlayer_Load(object sender, EventArgs e)
        {
            kernel = new CameraKernel();
            //初始化视频输入设备
            DeviceList = MediaHelper.GetInputCamera();
            // With no cameras the combo is disabled and no index is selected, so no preview ever
            // starts.
            if (UIUtils.IsNull(DeviceList))
            {
                comboBox_camera.Enabled = false;
                return;
            }

            foreach (var device in DeviceList)
            {
                comboBox_camera.Items.Add(device.Name);

            }
            // Setting the index raises SelectedIndexChanged, which is what starts the first
            // preview.
            comboBox_camera.SelectedIndex = 0;
        }

        private void Camera_SelectedIndexChanged(object sender, EventArgs e)
        {
            Console.WriteLine(comboBox_camera.SelectedIndex);
            // Picking the camera that is already running does nothing.
            if (this.mCameraIndex == this.comboBox_camera.SelectedIndex)
            {
                return;
            }

            this.mCameraIndex = comboBox_camera.SelectedIndex;//摄像头索引
            if (kernel.Playing)
            {
                kernel.Stop();
            }

            // Waits about 400 ms while pumping window messages, so the form keeps responding
            // between stopping and restarting the preview.
            int start = Environment.TickCount;
            while (Math.Abs(Environment.TickCount - start) < 400)
            {//400毫秒 延迟
                Application.DoEvents();
            }

            string deviceName = Convert.ToString(this.comboBox_camera.SelectedItem);
            Console.WriteLine("Selected Device:" + deviceName);

            this.comboBox_videoecode.Items.Clear();

            // Uses mCameraIndex on DeviceList, which relies on the combo items being added in the
            // same order as DeviceList; only the first resolution is shown, and that combo is
            // disabled.
            List<Resolution> groupList = MediaHelper.GetCameraResolution(this.DeviceList[this.mCameraIndex].MonikerString);
            if (!UIUtils.IsNull(groupList))
            {

                string itemStrinng = string.Format("{0} x {1}", groupList[0].FrameWidth, groupList[0].FrameHeight);
                this.comboBox_videoecode.Items.Add(itemStrinng);
                this.comboBox_videoecode.SelectedIndex = 0;
            }

            kernel.Play(deviceName, pictureBox1);
            
            delayTime = TimeUtils.CurrentIntTime();
        }

        /// <summary>
        /// Restarts the preview after a capture and returns the button to its capture stage.
        /// </summary>
        private void btnRetake_Click(object sender, EventArgs e)
        {
            string deviceName = Convert.ToString(this.comboBox_camera.SelectedItem);
            Console.WriteLine("Selected Device:" + deviceName);
            kernel.Play(deviceName, pictureBox1);

            btnRetake.Visible = false;
            this.btnConnect.Text = LanguageXmlUtils.GetValue("frmTakePhoto_title", "拍照");
        }
        private void btnConnect_Click(object sender, EventArgs e)
        {
            /*0.4.拍照*/
            int now = TimeUtils.CurrentIntTime();
            // Example: if delayTime is 100 and now is 102, the difference 2 is below 3, so a tip
            // is shown and delayTime is not updated.
            if (now - delayTime < 3)
            {
                ShowTip(LanguageXmlUtils.GetValue("please_wait", "请稍候"), true);
                return;
            }
            delayTime = now;
            if (btnRetake.Visible)
            {
                /*0.5.发送拍照的图片*/
                HttpUtils.Instance.PopView(this);
                // Nothing is sent if no handler is attached, but the form still stops the camera
                // and closes.
                this.CameraTake?.Invoke(PhotoPath);

                kernel.Stop();
                this.Close();
            }
            else
            {

                // The file name comes from the current time, so each capture writes a new file in
                // the image folder.
                PhotoPath = AppDirectory.ImageFolderPath + "picture_" + TimeUtils.CurrentTime() + ".jpg";
                kernel.TakePhoto(PhotoPath);

                btnRetake.Visible = true;
                this.btnConnect.Text = LanguageXmlUtils.GetValue("send", "发送");
            }
        }
        /// <summary>
        /// The camera is stopped and released only if it is still playing; the method always
        /// returns false.
        /// </summary>
        protected override bool InterceptClose()
        {
            if (kernel.Playing)
            {
                kernel.Stop();
                kernel = null;
            }
            return false;
        }
    }
}
