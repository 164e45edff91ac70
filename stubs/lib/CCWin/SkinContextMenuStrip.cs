// Replacement of the CCWin skin-control library: only the members WinFrmTalk uses.
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    /// <summary>
    /// A context menu painted with the skin colours below; the radius, round-style, anamorphosis
    /// and title settings are kept but the menu is drawn square.
    /// </summary>
    public class SkinContextMenuStrip : ContextMenuStrip
    {
        public SkinContextMenuStrip()
        {
            Renderer = new SkinMenuRenderer(this);
        }

        /// <summary>Colour of the sub-menu arrow.</summary>
        public Color Arrow { get; set; } = Color.Black;
        /// <summary>Background of the menu.</summary>
        public Color Back { get; set; } = Color.White;
        /// <summary>Background of the image margin.</summary>
        public Color Base { get; set; } = Color.White;
        /// <summary>Line between the image margin and the item texts.</summary>
        public Color DropDownImageSeparator { get; set; } = Color.Empty;
        /// <summary>Text colour of an item.</summary>
        public Color Fore { get; set; } = Color.Black;
        /// <summary>Text colour of the item under the mouse.</summary>
        public Color HoverFore { get; set; } = Color.Black;
        /// <summary>Frame of the item under the mouse, drawn when ItemBorderShow is set.</summary>
        public Color ItemBorder { get; set; } = Color.Empty;
        public bool ItemBorderShow { get; set; }
        /// <summary>Fill of the item under the mouse.</summary>
        public Color ItemHover { get; set; } = Color.Gainsboro;
        /// <summary>Fill of the item being pressed.</summary>
        public Color ItemPressed { get; set; } = Color.Gainsboro;
        /// <summary>Colour of the separators.</summary>
        public Color ItemSplitter { get; set; } = Color.Gainsboro;
        public Color TitleColor { get; set; } = Color.White;
        public int BackRadius { get; set; }
        public int ItemRadius { get; set; }
        public int TitleRadius { get; set; }
        public RoundStyle RadiusStyle { get; set; }
        public RoundStyle ItemRadiusStyle { get; set; }
        public RoundStyle TitleRadiusStyle { get; set; }
        public bool ItemAnamorphosis { get; set; }
        public bool TitleAnamorphosis { get; set; }
        public bool SkinAllColor { get; set; }

        private class SkinMenuRenderer : ToolStripProfessionalRenderer
        {
            private readonly SkinContextMenuStrip menu;

            public SkinMenuRenderer(SkinContextMenuStrip menu)
            {
                this.menu = menu;
            }

            protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
            {
                using (var brush = new SolidBrush(menu.Back))
                {
                    e.Graphics.FillRectangle(brush, e.AffectedBounds);
                }
            }

            protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
            {
                var r = e.AffectedBounds;
                using (var brush = new SolidBrush(menu.Base))
                {
                    e.Graphics.FillRectangle(brush, r);
                }
                if (!menu.DropDownImageSeparator.IsEmpty)
                {
                    using (var pen = new Pen(menu.DropDownImageSeparator))
                    {
                        e.Graphics.DrawLine(pen, r.Right - 1, r.Top, r.Right - 1, r.Bottom);
                    }
                }
            }

            protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
            {
                if (!e.Item.Selected || !e.Item.Enabled)
                {
                    return;
                }
                var r = new Rectangle(2, 0, e.Item.Width - 4, e.Item.Height - 1);
                using (var brush = new SolidBrush(e.Item.Pressed ? menu.ItemPressed : menu.ItemHover))
                {
                    e.Graphics.FillRectangle(brush, r);
                }
                if (menu.ItemBorderShow && !menu.ItemBorder.IsEmpty)
                {
                    using (var pen = new Pen(menu.ItemBorder))
                    {
                        e.Graphics.DrawRectangle(pen, r);
                    }
                }
            }

            protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
            {
                if (e.Item.Enabled)
                {
                    e.TextColor = e.Item.Selected ? menu.HoverFore : menu.Fore;
                }
                base.OnRenderItemText(e);
            }

            protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
            {
                int y = e.Item.Height / 2;
                using (var pen = new Pen(menu.ItemSplitter))
                {
                    e.Graphics.DrawLine(pen, menu.Padding.Left + 4, y, e.Item.Width - 4, y);
                }
            }

            protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
            {
                e.ArrowColor = menu.Arrow;
                base.OnRenderArrow(e);
            }
        }
    }
}
