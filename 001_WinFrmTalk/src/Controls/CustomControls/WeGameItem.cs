using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.WeGame;
using WinFrmTalk.WeGame.model;

namespace WinFrmTalk.Controls.CustomControls
{
    /// <summary>
    /// A row of the mini-program grid (WeGameAdapter, 60 px): one or two mini programs side by side,
    /// each its icon and name; a click on one opens it (WeProgramManager.OpenWeProgram).
    /// </summary>
    public class WeGameItem : UserControl
    {
        private WeProgramInfo[] itemData = new WeProgramInfo[0];

        public WeGameItem()
        {
            Size = new Size(360, 60);
            BackColor = Color.White;
            Resize += (s, e) => PlaceCells();
        }

        /// <summary>The one or two mini programs of the row.</summary>
        public WeProgramInfo[] ItemData
        {
            get { return itemData; }
            set
            {
                itemData = value ?? new WeProgramInfo[0];
                Controls.Clear();
                foreach (WeProgramInfo game in itemData)
                {
                    var cell = new Panel { Cursor = Cursors.Hand };
                    var icon = new PictureBox { Bounds = new Rectangle(10, 10, 40, 40), SizeMode = PictureBoxSizeMode.Zoom, Image = Properties.Resources.Icon.ToBitmap() };
                    var name = new Label { Bounds = new Rectangle(58, 10, 110, 40), Text = game.name, TextAlign = ContentAlignment.MiddleLeft, AutoEllipsis = true, Font = Applicate.myFont };
                    if (!UIUtils.IsNull(game.icon))
                    {
                        ImageLoader.Instance.DisplayImage(game.icon, icon);
                    }
                    foreach (Control control in new Control[] { cell, icon, name })
                    {
                        control.Click += (s, e) => WeProgramManager.Instance.OpenWeProgram(game);
                    }
                    cell.Controls.AddRange(new Control[] { icon, name });
                    Controls.Add(cell);
                }
                PlaceCells();
            }
        }

        private void PlaceCells()
        {
            for (int i = 0; i < Controls.Count; i++)
            {
                Controls[i].Bounds = new Rectangle(i * Width / 2, 0, Width / 2, Height);
            }
        }
    }
}
