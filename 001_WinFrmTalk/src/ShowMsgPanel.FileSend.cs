/*
 * Adds a second button beside the chat toolbar's file button that sends the picked files straight
 * to the open single chat's contact through FrmSendFiles. InitFileSend copies the file button's
 * size, spacing and picture so the two look alike, and SendFilesDirectly checks the open chat
 * before it shows the file dialog.
 */
using System.Linq;
using System.Windows.Forms;
using WinFrmTalk.View;

namespace WinFrmTalk
{
    public partial class ShowMsgPanel
    {
        /// <summary>
        /// Puts the "直接发送文件" button beside the toolbar's file button: the files picked go straight
        /// to the contact of the open single chat (FrmSendFiles), not through the server.
        /// </summary>
        private void InitFileSend()
        {
            // Searches the toolbar and all its nested controls for btnFile; without it, no button
            // is added.
            Control file = tools.Controls.Find("btnFile", true).FirstOrDefault();
            if (file == null)
            {
                return;
            }
            var button = new PictureBox
            {
                Name = "btnSendDirect",
                Size = file.Size,
                Margin = file.Margin,
                Padding = file.Padding,
                SizeMode = PictureBoxSizeMode.StretchImage,
                Image = (file as PictureBox)?.Image,
                Cursor = Cursors.Hand
            };
            new ToolTip().SetToolTip(button, LanguageXmlUtils.GetValue("send_file_directly", "直接发送文件"));
            button.MouseClick += (s, e) =>
            {
                // Only a left click sends files; other mouse buttons do nothing.
                if (e.Button == MouseButtons.Left)
                {
                    SendFilesDirectly();
                }
            };
            file.Parent.Controls.Add(button);
            // Setting the child index to one past the file button's places the new button right
            // after it among the parent's controls.
            file.Parent.Controls.SetChildIndex(button, file.Parent.Controls.GetChildIndex(file) + 1);
        }

        private void SendFilesDirectly()
        {
            if (ChooseTarget == null)
            {
                return;
            }
            // Groups, devices and the user's own chat are refused with a tip, since direct sending
            // is only for a contact.
            if (ChooseTarget.IsGroup == 1 || ChooseTarget.IsDevice() || ChooseTarget.UserId == Applicate.MyAccount.userId)
            {
                HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("send_directly_to_contact_only", "只能直接发送文件给联系人"));
                return;
            }
            using (var dialog = new OpenFileDialog { Multiselect = true, Title = LanguageXmlUtils.GetValue("select_file", "请选择文件") })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    FrmSendFiles.SendFiles(ChooseTarget, dialog.FileNames);
                }
            }
        }
    }
}
