using System.Drawing;
using System.Windows.Forms;

namespace WinFrmTalk.BubbleControl
{
    /// <summary>
    /// The see-through layer laid over a bubble in multi-select mode: the bubble stays visible
    /// under it, while the clicks land on this layer (its MouseClick toggles the check box)
    /// instead of opening what the bubble holds.
    /// </summary>
    public class AlphaPanel : Panel
    {
        public AlphaPanel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            Cursor = Cursors.Hand;
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x20; // WS_EX_TRANSPARENT: the controls under it are painted first
                return cp;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // nothing: what lies under the layer shows through (painting the parent's background,
            // as a transparent colour does, would hide the bubble)
        }
    }
}
