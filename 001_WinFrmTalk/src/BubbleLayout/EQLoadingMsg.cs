/*
 * Renders a centered, transparent "show more chat records" label whose click invokes the
 * LoadmoreMessage callback. ShowLoadDialog then hides the label and starts a 28-pixel loading
 * spinner parented to this control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk.BubbleLayout
{
    public class EQLoadingMsg : EQBaseControl
    {
        private System.Windows.Forms.Label labMoreMsg;
        private LodingUtils loding;

        /// <summary>
        /// Assigned from inside the assembly. When it is null, a click does nothing but still
        /// returns true.
        /// </summary>
        public Action LoadmoreMessage { get; internal set; }

        public EQLoadingMsg(MessageObject messageObject) : base(messageObject)
        {
        }

        public override Control ContentControl()
        {
            labMoreMsg = new System.Windows.Forms.Label();
            labMoreMsg.Name = "labMoreMsg";
            labMoreMsg.Size = new System.Drawing.Size(150, 30);
            labMoreMsg.Font = new Font("微软雅黑", 12, FontStyle.Bold, GraphicsUnit.Pixel,
                ((byte)(134)));
            labMoreMsg.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(78)))),
                ((int)(((byte)(169)))), ((int)(((byte)(233)))));
            labMoreMsg.Text = LanguageXmlUtils.GetValue("show_more_records", "显示更多的聊天记录");
            labMoreMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            labMoreMsg.Cursor = System.Windows.Forms.Cursors.Hand;
            return labMoreMsg;
        }

        internal void ShowLoadDialog()
        {
            // The null check lets ShowLoadDialog run before ContentControl has created the label.
            if (labMoreMsg != null)
                labMoreMsg.Visible = false;
            StartLoding(this);
        }

        private void StartLoding(Control parent_crl, string title = "")
        {
            // The spinner is created once, and repeated calls reuse it instead of stacking new
            // ones.
            if (loding == null)
            {
                loding = new LodingUtils();
                loding.Title = title;
                loding.size = new System.Drawing.Size(28, 28);
                loding.parent = parent_crl;
                loding.BgColor = System.Drawing.Color.Transparent;
                loding.start();
            }
        }

        public override Color GetBackColor(bool isLeft)
        {
            return Color.Transparent;
        }

        internal override bool OnClickInterceptEvent()
        {
            LoadmoreMessage?.Invoke();
            return true;
        }

        internal override BubbleAlignment ContentAlign()
        {
            return BubbleAlignment.Center;
        }
    }
}
