/*
 * A checkbox-like control made of a picture box and a label. The checked state is stored as a flag
 * in the picture box's AccessibleName. Clicks and wheel scrolls on either child are raised again
 * as this control's own events, so a handler on the control sees them. Unchecked text is grey and
 * darkens while the mouse is over it.
 */
using System;
using System.Windows.Forms;
using WinFrmTalk.Properties;
using System.Drawing;
using System.ComponentModel;

namespace WinFrmTalk.Controls.SystemControls
{
    public partial class RadioButtonx : UserControl
    {

        private String txt = String.Empty;
        [Browsable(true)]
        public String Text1
        {
            get { return txt; }
            // Keeps the field and the label text in step; the getter returns the field.
            set
            {
                txt = value;
                textBox.Text = value;
            }
        }
        public Boolean Checked
        {
            // Only "1" counts as checked, so setting false stores an empty flag and reads back
            // false.
            get { return btnClose.AccessibleName == "1"; }
            set
            {
                btnClose.Image = value ? Resources.ic_advance_check1 : Resources.ic_advance_check0;
                btnClose.AccessibleName = value ? "1" : "";
                textBox.ForeColor = value ? Color.FromArgb(50, 50, 51) : Color.FromArgb(187, 187, 187);
            }
        }

        public RadioButtonx()
        {
            InitializeComponent();
            // Wheel events on the children are forwarded to this control's MouseWheel.
            textBox.MouseWheel += new MouseEventHandler(Parent_MouseWheel);
            btnClose.MouseWheel += new MouseEventHandler(Parent_MouseWheel);

            this.btnClose.MouseClick += new MouseEventHandler(Item_RemoveClick);//向上传递鼠标事件
            this.textBox.MouseClick += new MouseEventHandler(Item_RemoveClick);//向上传递鼠标事件

            // Both the control and its children are hooked, because moving onto a child raises
            // MouseLeave on the control and then MouseEnter on the child.
            this.MouseEnter += new EventHandler(Item_MouseEnter);//鼠标进入移出变色
            this.btnClose.MouseEnter += new EventHandler(Item_MouseEnter);//鼠标进入移出变色
            this.textBox.MouseEnter += new EventHandler(Item_MouseEnter);//鼠标进入移出变色

            this.MouseLeave += new EventHandler(Item_MouseLeave);//鼠标进入移出变色
            this.btnClose.MouseLeave += new EventHandler(Item_MouseLeave);//鼠标进入移出变色
            this.textBox.MouseLeave += new EventHandler(Item_MouseLeave);//鼠标进入移出变色
        }
        private void Item_MouseLeave(object sender, EventArgs e)
        {
            if (!Checked)
            {
                textBox.ForeColor = Color.FromArgb(187, 187, 187);
            }
        }
        private void Item_MouseEnter(object sender, EventArgs e)
        {
            if (!Checked)
            {
                textBox.ForeColor = Color.FromArgb(50, 50, 51);
            }
        }


        private void Parent_MouseWheel(object sender, MouseEventArgs e)
        {
            this.OnMouseWheel(e);
        }

        private void Item_RemoveClick(object sender, MouseEventArgs e)
        {
            // The event args still hold coordinates relative to the child that was clicked.
            this.OnMouseClick(e);
        }
    }
}
