using System;

namespace WinFrmTalk.Deskpan
{
    /// <summary>
    /// "新建文件夹" (new folder): the name box of FrmRenamePrompt, shown modeless; OK with a name
    /// hands it to ConfirmClick and closes.
    /// </summary>
    public class FrmCreateFloder : FrmRenamePrompt
    {
        public FrmCreateFloder()
        {
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            TitleText = LanguageXmlUtils.GetValue("create_folder", "新建文件夹");
            ContentText = LanguageXmlUtils.GetValue("create_folder", "新建文件夹");
        }

        public Action<string> ConfirmClick { get; set; }

        protected override void Confirm()
        {
            string name = ContentText;
            if (!UIUtils.IsNull(name))
            {
                ConfirmClick?.Invoke(name);
            }
            base.Confirm();
        }
    }
}
