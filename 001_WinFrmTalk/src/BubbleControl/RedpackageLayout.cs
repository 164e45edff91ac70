/*
 * Renders a chat bubble for either a money transfer or a red packet, and mirrors its layout
 * according to who sent it. Both setters first place the two labels and pick their alignment and a
 * background image from the sender flag and the received flag, then fill in the text. tv_name
 * holds the amount or greeting and tv_sub holds the caption. Clicks on either label are re-raised
 * so that the host sees them as clicks on the whole bubble.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.BubbleControl
{
    public partial class RedpackageLayout : UserControl
    {
        /// <summary>
        /// The handlers are attached after InitializeComponent because the label fields are null
        /// until it creates them.
        /// </summary>
        public RedpackageLayout()
        {
            this.InitializeComponent();

            // Each label is wired to re-raise Click and MouseClick on this control, so handlers
            // attached to the bubble also fire when the user clicks the text.
            this.tv_sub.MouseClick += new MouseEventHandler(this.Parent_MouseClick);
            this.tv_name.MouseClick += new MouseEventHandler(this.Parent_MouseClick);
            this.tv_sub.Click += new System.EventHandler(this.Parent_Click);
            this.tv_name.Click += new System.EventHandler(this.Parent_Click);
        }

        //将事件传递给父级 button_Click不需处理
        private void Parent_Click(object sender, EventArgs e)
        {
            // OnClick raises this control's own Click event with the label's arguments, so
            // subscribers get the bubble as the sender.
            this.OnClick(e);

        }
        //将事件传递给父级 button_MouseClick不需处理
        private void Parent_MouseClick(object sender, MouseEventArgs e)
        {
            this.OnMouseClick(e);
        }
        private void Parent_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }

        // 设置 转账数据
        internal void SetTransferData(string money, string dest,bool isMySend2,bool receive)
        {
            if (isMySend2)
            {
                // Own messages put the labels at x=5 and right-align them, while others' messages
                // use the designer's x=50 with left alignment. The background is chosen by the two
                // flags: sent and received gives bg00, sent and pending gives bg10, other and
                // received gives bg01, other and pending gives bg11.
                this.tv_name.Location = new Point(5, 9);
                this.tv_sub.Location = new Point(5, 32);
                this.tv_name.TextAlign = ContentAlignment.TopRight;
                this.tv_sub.TextAlign = ContentAlignment.TopRight;
                this.BackgroundImage = receive ? Properties.Resources.ic_red_transfer_bg00 : Properties.Resources.ic_red_transfer_bg10;
            }
            else
            {
                this.tv_name.Location = new Point(50, 9);
                this.tv_sub.Location = new Point(50, 32);
                this.tv_name.TextAlign = ContentAlignment.TopLeft;
                this.tv_sub.TextAlign = ContentAlignment.TopLeft;
                this.BackgroundImage = receive ? Properties.Resources.ic_red_transfer_bg01 : Properties.Resources.ic_red_transfer_bg11;
            }

            // A received transfer always replaces the supplied caption, and an empty caption is
            // replaced as well. For example, isMySend2=true, receive=false and dest=null yields
            // the you_initiated_a_transfer text. Both received cases read the same "received" key
            // and differ only in their fallback text.
            if (receive || UIUtils.IsNull(dest))
            {
                if (isMySend2)
                {
                    if (receive)
                    {
                        dest = LanguageXmlUtils.GetValue("received", "已被接收", false);
                    }
                    else
                    {
                        dest = LanguageXmlUtils.GetValue("you_initiated_a_transfer", "你发起了一笔转账", false);
                    }
                }
                else
                {
                    if (receive)
                    {
                        dest = LanguageXmlUtils.GetValue("received", "已收款", false);
                    }
                    else
                    {
                        dest = LanguageXmlUtils.GetValue("party_initiated_a_transfer", "对方发起了一笔转账", false);
                    }
                }
            }
            this.tv_sub.Text = dest;
            // The amount is shown exactly as given with a yuan-sign prefix, so "100" becomes
            // "￥100"; no number formatting is applied.
            this.tv_name.Text = string.Format("￥{0}", money);
        }
        /// <summary>
        ///  设置 红包 数据
        /// </summary>
        /// <param name="content"></param>
        /// <param name="type">1=普通红包，2=拼手气红包，3=口令红包</param>
        /// <param name="isMySend2"></param>
        internal void SetRedPackageData(string content,string type, bool isMySend2, bool receive)
        {
            // Uses the same placement and flag-to-image scheme as SetTransferData, but with the
            // red-packet backgrounds.
            if (isMySend2)
            {
                this.tv_name.Location = new Point(5, 9);
                this.tv_sub.Location = new Point(5, 32);
                this.tv_name.TextAlign = ContentAlignment.TopRight;
                this.tv_sub.TextAlign = ContentAlignment.TopRight;
                this.BackgroundImage = receive ? Properties.Resources.ic_red_package_bg00 : Properties.Resources.ic_red_package_bg10;
            }
            else
            {
                this.tv_name.Location = new Point(50, 9);
                this.tv_sub.Location = new Point(50, 32);
                this.tv_name.TextAlign = ContentAlignment.TopLeft;
                this.tv_sub.TextAlign = ContentAlignment.TopLeft;
                this.BackgroundImage = receive ? Properties.Resources.ic_red_package_bg01 : Properties.Resources.ic_red_package_bg11;
            }
            // The caption comes from the type code, and content goes into tv_name unchanged.
            this.tv_sub.Text = toTypeText(type);
            this.tv_name.Text = content;
        }

        /// <summary>
        /// Maps "1", "2" or "3" to a localized label. Any other value, including null, falls back
        /// to the normal-packet label, the same result as "1".
        /// </summary>
        private string toTypeText(string type)
        {
            switch (type)
            {
                case "1":
                    return LanguageXmlUtils.GetValue("normal_red_packet", "普通红包", false);
                case"2":
                    return LanguageXmlUtils.GetValue("random_red_packet", "随机红包", false);
                case "3":
                    return LanguageXmlUtils.GetValue("password_red_packet", "口令红包", false);
                default:
                    return LanguageXmlUtils.GetValue("normal_red_packet", "普通红包", false);
            }
        }
    }
}
