/*
 * Drop-down of matching strings: ShowData makes the control visible, loads the matches into an
 * InputMatchAdapter shown in the list view and sizes itself to them, and a mouse press on a row
 * raises SelectText with that row's text.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.View.list;

namespace WinFrmTalk.View.Common
{
    public class UserInputPrompt : UserControl
    {
        InputMatchAdapter adapter;
        private IContainer components;
        /// <summary>
        /// Sits behind the list with a gray frame; the list is inset one pixel on each side, so the
        /// frame shows as a border around it.
        /// </summary>
        private BaseControls.ButtonEx buttonEx1;
        private TestListView.XListView xListView1;

        public UserInputPrompt()
        {
            InitializeComponent();
            adapter = new InputMatchAdapter();
            adapter.MouseDown += Adapter_MouseDown;
        }

        public event DelegateString SelectText;

        private void Adapter_MouseDown(object sender, MouseEventArgs e)
        {
            Usertext _UserText = sender as Usertext;
            SelectText?.Invoke(_UserText.chatText);
        }

        internal void ShowData(List<string> match)
        {
            Visible = true;
            adapter.BindDatas(match);
            xListView1.SetAdapter(adapter, true);
            // Allows 32 pixels per match, capped at 240: 5 matches give 160, while 10 matches give
            // 320 and are held to 240.
            int high = match.Count * 32;
            if (high >= 240)
            {
                high = 240;
            }
            Height = high;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonEx1 = new BaseControls.ButtonEx();
            this.xListView1 = new TestListView.XListView();
            this.SuspendLayout();
            // 
            // buttonEx1
            // 
            this.buttonEx1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.buttonEx1.EnterColor = Color.Empty;
            this.buttonEx1.FillColor = SystemColors.Control;
            this.buttonEx1.FrameColor = Color.Gray;
            this.buttonEx1.Location = new Point(0, 0);
            this.buttonEx1.Name = "buttonEx1";
            this.buttonEx1.Raduis = 0;
            this.buttonEx1.Size = new Size(300, 240);
            this.buttonEx1.TabIndex = 0;
            // 
            // xListView1
            // 
            this.xListView1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.xListView1.BackColor = Color.WhiteSmoke;
            this.xListView1.Location = new Point(1, 1);
            this.xListView1.Name = "xListView1";
            this.xListView1.ScrollBarWidth = 10;
            this.xListView1.Size = new Size(298, 238);
            this.xListView1.TabIndex = 1;
            // 
            // UserInputPrompt
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.xListView1);
            this.Controls.Add(this.buttonEx1);
            this.Name = "UserInputPrompt";
            this.Size = new Size(300, 240);
            this.ResumeLayout(false);
        }
    }
}
