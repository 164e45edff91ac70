/*
 * Shows one row of a company and department tree from an ItemData. SetLocation lays the row out
 * either as a top-level company or as an indented department, and SetData refreshes the text,
 * arrow and label color. Both methods store the ItemData that the IsSelected setter reads later,
 * so one of them must run before the selection changes. Expend sets the arrow image from IsExpand,
 * and child mouse events are raised again on the control so its owner can handle clicks anywhere
 * on the row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.Controls.CustomControls
{
    public partial class UseCompaneyNode : UserControl
    {
        private bool isSelected = false;
        public ItemData itemData;
        public UseCompaneyNode()
        {
            InitializeComponent();
        }
        public bool IsSelected
        {
            get => isSelected;
            set
            {
                isSelected = value;
                // Level-1 company rows only change their background. Department rows also swap to
                // the current-department icon and turn the label green, unless their first
                // department has no employees; then the label turns gray and the early return
                // skips the green.
                if (IsSelected)
                {
                    this.BackColor = ColorTranslator.FromHtml("#CAC8C6");
                    if (itemData.NodeLevel != 1)
                    {
                        this.pic_head.Image = Properties.Resources.ic_DepartCurrent;
                        if (itemData.departments[0].employees.Count == 0)
                        {
                            this.LbltextForeColor = Color.Gray;
                            return;
                        }
                       this.lbltext.ForeColor = ColorTranslator.FromHtml("#31C931");
                    }
                }
                else
                {
                    this.BackColor = Color.Transparent;
                    if (itemData.NodeLevel != 1)
                    {
                        this.pic_head.Image = Properties.Resources.ic_Depart;
                        if (itemData.departments[0].employees.Count == 0)
                        {
                            this.LbltextForeColor = Color.Gray;
                            return;
                        }
                        this.lbltext.ForeColor = ColorTranslator.FromHtml("#323233");
                    }
                }
            }
        }
        public Color LbltextForeColor
        {
            get => lbltext.ForeColor;
            set => lbltext.ForeColor = value;
        }
        public void Expend(bool isexpend)
        {
            if (isexpend)
            {
                this.pic_ex.Image = WinFrmTalk.Properties.Resources.ic_up;
            }
            else
            {
                this.pic_ex.Image = WinFrmTalk.Properties.Resources.ic_down;
            }
        }
        /// <summary>
        /// Sets absolute sizes and positions before ModifyLocation adds the indent, so calling this
        /// again does not stack offsets. For example, a level-2 department icon ends at X 31+20=51
        /// and its label at 75+20=95, while a level-1 company icon ends at 16+10=26.
        /// </summary>
        public void SetLocation(ItemData itemData)
        {
            this.itemData = itemData;
            this.lbltext.Text = UIUtils.IsNull(itemData.companyName) ? itemData.departName : itemData.companyName;

            if (itemData.NodeLevel == 1)
            {
                this.pic_head.Image = WinFrmTalk.Properties.Resources.ic_Company;
                this.Height = 56;
                this.pic_head.Location = new System.Drawing.Point(16, 8);
                this.pic_head.Size = new System.Drawing.Size(40, 40);
                this.lbltext.Location = new System.Drawing.Point(68, 18);

                this.pic_ex.Visible = true;
            }
            else
            {
                this.pic_head.Image = WinFrmTalk.Properties.Resources.ic_Depart;
                this.Height = 40;
               
                this.pic_head.Location = new System.Drawing.Point(31, 15);
                this.pic_head.Size = new System.Drawing.Size(11, 11);
                this.lbltext.Location = new System.Drawing.Point(75, 10);
                this.pic_ex.Visible = false;
            }
            // A row without children hides the arrow even at level 1, and its label turns gray
            // when its first department has no employees; this indexes departments[0], so that
            // list must not be empty.
            if (!itemData.ExistChild)
            {
                pic_ex.Visible = false;
                if (itemData.departments[0].employees.Count == 0)
                {
                    this.LbltextForeColor = Color.Gray;
                }
            }
            Expend(itemData.IsExpand);
            ModifyLocation(itemData.NodeLevel);
        }

        internal void ModifyLocation(int nodeLevel)
        {
            // The indent is 10 pixels per level and moves only the icon and the label; the arrow
            // stays anchored to the right edge.
            var locaX = nodeLevel * 10;
            ModifyLocation(locaX, this.lbltext);
            ModifyLocation(locaX, this.pic_head);
        }
        public void ModifyLocation(int locaX,Control control)
        {
            var location = control.Location;
            location.X += locaX;
            control.Location = location;
        }
        /// <summary>
        /// Unlike SetLocation, this keeps the current size, positions and icon and adds the indent
        /// to the current X, so each call moves the icon and label another NodeLevel*10 pixels to
        /// the right.
        /// </summary>
        public void SetData(ItemData itemData)
        {
            this.itemData = itemData;
            this.lbltext.Text = UIUtils.IsNull(itemData.companyName)? itemData.departName: itemData.companyName;
            if (!itemData.ExistChild)
            {
                pic_ex.Visible = false;
                if (itemData.departments[0].employees.Count == 0)
                {
                    this.LbltextForeColor = Color.Gray;
                }
            }
            Expend(itemData.IsExpand);
            this.ModifyLocation(itemData.NodeLevel);
           
        }
        #region 引用父类事件
        public void FriendItem_MouseEnter(object sender, System.EventArgs e)
        {
        }

        private void Parent_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }
        public void Parent_MouseLeave(object sender, System.EventArgs e)
        {
            this.OnMouseLeave(e);
        }

        public void Parent_MouseEnter(object sender, System.EventArgs e)
        {
            this.OnMouseEnter(e);
        }
        public void FriendItem_MouseLeave(object sender, System.EventArgs e)
        {
            // Only unselected rows drop their background here, so a selected row keeps its
            // highlight; the matching enter handler above does nothing.
            if (!IsSelected)
            {
                this.BackColor = Color.Transparent;
            }
        }
        private void Parent_MouseClick(object sender, MouseEventArgs e)
        {
            this.OnMouseClick(e);
        }
        #endregion
    }
}
