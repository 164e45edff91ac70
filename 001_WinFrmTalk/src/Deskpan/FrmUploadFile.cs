/*
 * Pops up a small borderless menu with three entries: upload file, upload folder and new folder.
 * Each click runs the delegate the owner assigned to that entry, if any, and then closes the form.
 * The designer labels serve as fallbacks when multi-language text is enabled. A toggling flag
 * makes only every second deactivation hide the form.
 */
using System;
using System.Windows.Forms;
using WinFrmTalk;
using WinFrmTalk.Controls.CustomControls;

namespace WinFrmTalk.Deskpan
{
    public partial class FrmUploadFile : FrmBase
    {
        public FrmUploadFile()
        {
            this.ControlBox = false;
            this.PushStack = false;
            // InitializeComponent must run first so that the three menu items exist before
            // LoadLanguageText replaces their labels.
            InitializeComponent();
            LoadLanguageText();

            this.Deactivate += new EventHandler(FrmRecentMenu_Deactivate);
        }

        /// <summary>
        /// 使用多语言加载默认菜单
        /// </summary>
        private void LoadLanguageText()
        {
            if (!Applicate.ENABLE_MULTI_LANGUAGE) { return; }
            this.btnUploadFile.LblName = LanguageXmlUtils.GetValue("btn_upload_files", btnUploadFile.LblName);
            this.btnUploadFloder.LblName = LanguageXmlUtils.GetValue("upload_folder", btnUploadFloder.LblName);
            this.btnCreateFloder.LblName = LanguageXmlUtils.GetValue("create_folder", btnCreateFloder.LblName);
        }

        /// <summary>
        /// Starts false, so the first Deactivate only flips it to true; the next one hides the form
        /// and resets it, so hides alternate with ignored deactivations.
        /// </summary>
        public bool isDeactivate = false;
        private void FrmRecentMenu_Deactivate(object sender, EventArgs e)
        {
            if (isDeactivate) this.Hide();
            isDeactivate = !isDeactivate;
        }

        #region 事件
        /// <summary>
        /// 新建文件夹委托
        /// </summary>
        public System.Action Click_CreateFloder { get; set; }


        public System.Action Click_UploadFloder { get; set; }

        public System.Action Click_UPloadFile { get; set; }
        #endregion


        private void btnCreateFloder_MouseClick(object sender, MouseEventArgs e)
        {
            if (Click_CreateFloder != null) Click_CreateFloder();
            this.Close();
        }



        private void btnUploadFile_MouseClick(object sender, MouseEventArgs e)
        {
            if (this.Click_UPloadFile != null) Click_UPloadFile();
            this.Close();
        }

        private void btnUploadFloder_MouseClick(object sender, MouseEventArgs e)
        {
            if (this.Click_UploadFloder != null) Click_UploadFloder();
            this.Close();
        }


    }
}
