/*
 * Renders a message whose text is followed by clickable menu questions, decoded as a JSON list of
 * CompanyMenu from objectId, with optional trailing text from fileName. ContentControl builds the
 * text and records character offsets. RichTextBox_MouseDown uses those offsets to map a left click
 * back to one CompanyMenu, which it publishes through Messenger under the "on_send_company_meun"
 * token. TomenuContent builds a similar plain string statically, without any offsets.
 */
using Newtonsoft.Json;
using RichTextBoxLinks;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk.BubbleLayout
{
    public class EQCompanyMenuControl : EQBaseControl
    {
        /// <summary>
        /// MenuStart and MenuLenth bound the highlighted menu region in the text box. mspilt holds,
        /// for each menu item, the offset at which that item's line ends, in the same order as
        /// menuList.
        /// </summary>
        private int MenuStart;
        private int MenuLenth;
        private List<CompanyMenu> menuList;
        private List<int> mspilt = new List<int>();
        private RichTextBoxEx richTextBox;
        public EQCompanyMenuControl(MessageObject messageObject)
            : base(messageObject)
        {

        }

        public override Control ContentControl()
        {
            mspilt.Clear();
            MenuStart = 0;
            MenuLenth = 0;
            StringBuilder sb = new StringBuilder();
            if (!UIUtils.IsNull(messageObject.content))
            {
                sb.Append(messageObject.content);
                sb.Append(" \r\n"); //换行是为了留给菜单部分用
                // Offsets count each \r\n as a single character, so the menu begins one before the
                // builder length; for content "Hi" the builder holds 5 characters and MenuStart is
                // 4.
                MenuStart = sb.Length - 1;
            }
            else
            {
                MenuStart = 0;
            }
            int i = MenuStart;
            string menuContent = string.Empty;
            if (!UIUtils.IsNull(messageObject.objectId))
            {
                List<CompanyMenu> list = JsonConvert.DeserializeObject<List<CompanyMenu>>(messageObject.objectId);
                menuList = list;
                foreach (CompanyMenu item in list)
                {
                    sb.Append(item.question);
                    sb.Append("\r\n");
                    // Worked example from MenuStart 4 with questions "A1" and "B22": i becomes 7
                    // and then 11, so mspilt is [7, 11] and MenuLenth is 7.
                    i += item.question.Length + 1;
                    mspilt.Add(i);
                    menuContent += item.question;
                }
            }
            MenuLenth = i - MenuStart;//菜单内容的长度
            if (!UIUtils.IsNull(messageObject.fileName))
            {
                sb.Append(messageObject.fileName);
            }
            else
            {
                // Without fileName, the final menu line break is removed so the text ends on the
                // last question.
                sb.Remove(sb.Length - 2, 2);
            }
            string content = sb.ToString();
            richTextBox = BubbleUtils.CreateTextControl(Color.White);
            richTextBox.Size = new System.Drawing.Size(messageObject.BubbleWidth, messageObject.BubbleHeight);
            richTextBox.Text = content;
            richTextBox.KeyDown += RichTextBox_KeyDown;
            richTextBox.MouseDown += RichTextBox_MouseDown;
            ChangeMenuColor(richTextBox, MenuStart, MenuLenth);
            return richTextBox;
        }

        private void ChangeMenuColor(RichTextBoxEx richTextBox, int start, int length)
        {
            if (start < 0 || length <= 0)
            {
                return;
            }
            richTextBox.Select(start, length);
            richTextBox.SelectionColor = Color.FromArgb(22, 138, 205);
            richTextBox.SelectionLength = 0;
        }

        private void RichTextBox_DoubleClick(object sender, EventArgs e)
        {
        }

        private void RichTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            RichTextBoxEx rtb = sender as RichTextBoxEx;
            if (rtb != null && e.Control && e.KeyCode == Keys.C)
            {
                // Ctrl+C copies the selection, or the whole text when nothing is selected.
                string text = rtb.SelectionLength > 0 ? rtb.SelectedText : rtb.Text;
                Clipboard.Clear();
                Clipboard.SetText(text);
            }
        }
        private void RichTextBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            int position = this.richTextBox.SelectionStart;
            // Only offsets inside the menu region are handled, and the first split at or beyond
            // the offset picks the item; with splits [7, 11], offset 5 selects the first item and
            // offset 9 the second.
            if (position >= MenuStart && position <= MenuLenth + MenuStart)
            {
                for (int i = 0; i < mspilt.Count; i++)
                {
                    if (mspilt[i] >= position)
                    {
                        CompanyMenu cm = this.menuList[i];
                        Messenger.Default.Send<CompanyMenu>(cm, "on_send_company_meun");
                        return;
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (richTextBox != null)
            {
                richTextBox.FreeCache();
                richTextBox.Dispose();
                richTextBox = null;
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// 菜单类型转换为文本信息
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static string TomenuContent(MessageObject msg)
        {
            StringBuilder sb = new StringBuilder();
            if (!UIUtils.IsNull(msg.content))
            {
                sb.Append(msg.content);
                sb.Append(" \r\n"); //换行是为了留给菜单部分用
            }
            string menuContent = string.Empty;
            if (!UIUtils.IsNull(msg.objectId))
            {
                List<CompanyMenu> list = JsonConvert.DeserializeObject<List<CompanyMenu>>(msg.objectId);
                foreach (CompanyMenu item in list)
                {
                    sb.Append(item.question);
                    sb.Append(" \r\n");
                    menuContent += item.question;
                }
            }
            if (!UIUtils.IsNull(msg.fileName))
            {
                sb.Append(msg.fileName);
            }
            else
            {
                // Unlike ContentControl, each question here is followed by " \r\n", so removing
                // two characters leaves a trailing space after the last question.
                sb.Remove(sb.Length - 2, 2);
            }
            return sb.ToString();
        }
    }
}
