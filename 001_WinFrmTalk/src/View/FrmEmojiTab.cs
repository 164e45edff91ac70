using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WinFrmTalk.BubbleLayout;
using WinFrmTalk.Dictionarys;

namespace WinFrmTalk.View
{
    /// <summary>
    /// The expression panel the chat toolbar pops up above its emoji button: the emoji set of
    /// RtfEmojiDictionary (its art in Res/Emoji, blank where missing), the stickers in Res/Gif when
    /// there are any, and dice and rock-paper-scissors. A choice goes to expressionAction (set by the
    /// toolbar for its chat) as (kind, emoji name | sticker file name | "") and hides the panel, as
    /// does leaving it. One panel serves every chat (GetExpressionTab).
    /// </summary>
    public class FrmEmojiTab : Form
    {
        private const int Cell = 36;
        private static FrmEmojiTab instance;
        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        private readonly ToolTip tip = new ToolTip();

        public Action<ExpressionType, string> expressionAction;

        public static FrmEmojiTab GetExpressionTab()
        {
            if (instance == null || instance.IsDisposed)
            {
                instance = new FrmEmojiTab();
            }
            return instance;
        }

        private FrmEmojiTab()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = LanguageXmlUtils.GetValue("exps_default", "表情");
            ClientSize = new Size(Cell * 10 + 40, Cell * 5 + 70);
            BackColor = Color.White;
            var emoji = AddPage(LanguageXmlUtils.GetValue("exps_default", "表情"));
            for (int sort = 1; sort < 100; sort++)
            {
                string name = RtfEmojiDictionary.Instance.GetEmojiNameBySort(sort.ToString("00"));
                if (name.Length > 0)
                {
                    emoji.Controls.Add(NewCell(ResArt.Load(ResArt.Path("Emoji", name + ".png"), new Size(24, 24)), name, ExpressionType.Emoji, name));
                }
            }
            string gifs = Path.Combine(AppDirectory.AppCurrentDirectory, "Res", "Gif");
            if (Directory.Exists(gifs) && Directory.GetFiles(gifs, "*.gif").Length > 0)
            {
                var page = AddPage(LanguageXmlUtils.GetValue("animation", "动画"));
                foreach (string file in Directory.GetFiles(gifs, "*.gif").OrderBy(f => f))
                {
                    string fileName = Path.GetFileName(file);
                    page.Controls.Add(NewCell(ResArt.Load(file, new Size(32, 32)), fileName, ExpressionType.Gif, fileName));
                }
            }
            var games = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 30, BackColor = Color.FromArgb(245, 245, 245) };
            games.Controls.Add(NewGame(LanguageXmlUtils.GetValue("dice", "骰子"), ExpressionType.Dice));
            games.Controls.Add(NewGame(LanguageXmlUtils.GetValue("rock_paper_scissors", "剪刀石头布"), ExpressionType.Jsb));
            Controls.Add(tabs);
            Controls.Add(games);
        }

        /// <summary>Shows the emoji page.</summary>
        public void SwitchTabDefault()
        {
            tabs.SelectedIndex = 0;
        }

        private FlowLayoutPanel AddPage(string title)
        {
            var page = new TabPage(title) { BackColor = Color.White };
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, Padding = new Padding(2) };
            page.Controls.Add(flow);
            tabs.TabPages.Add(page);
            return flow;
        }

        private Control NewCell(Image image, string title, ExpressionType type, string value)
        {
            var cell = new PictureBox
            {
                Size = new Size(Cell - 2, Cell - 2),
                Margin = new Padding(1),
                Image = image,
                SizeMode = PictureBoxSizeMode.CenterImage,
                BorderStyle = BorderStyle.FixedSingle,
                Cursor = Cursors.Hand
            };
            tip.SetToolTip(cell, title);
            cell.Click += (s, e) => Choose(type, value);
            cell.MouseEnter += (s, e) => cell.BackColor = Color.FromArgb(230, 230, 230);
            cell.MouseLeave += (s, e) => cell.BackColor = Color.Transparent;
            return cell;
        }

        private Control NewGame(string title, ExpressionType type)
        {
            var link = new LinkLabel { Text = title, AutoSize = true, Margin = new Padding(8, 7, 8, 0) };
            link.Click += (s, e) => Choose(type, "");
            return link;
        }

        private void Choose(ExpressionType type, string value)
        {
            Hide();
            expressionAction?.Invoke(type, value);
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            Hide();
        }

        /// <summary>Closing only hides the shared panel.</summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
