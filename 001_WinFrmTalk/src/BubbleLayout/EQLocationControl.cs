/*
 * Renders a fixed-size location card and, on click, shows the message's location on a map in the
 * built-in browser window. ContentControl fills a LocationLayoutx from the message. The click
 * handler sends a read receipt, checks the map key and browser support, then reuses or creates a
 * single FrmBrowser and calls OpenMap on it.
 */
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.BubbleControl;
using WinFrmTalk.Model;
using WinFrmTalk.View;

namespace WinFrmTalk.BubbleLayout
{
    /// <summary>
    /// 位置信息布局
    /// </summary>
    public class EQLocationControl : EQBaseControl
    {
        /// <summary>
        /// Card width in pixels; the height is fixed at 144 in ContentControl.
        /// </summary>
        internal const int MaxWidth = 218;

        public EQLocationControl(MessageObject messageObject) : base(messageObject)
        {

        }
        public override Control ContentControl()
        {
            var layout = new LocationLayoutx();
            layout.Size = new Size(MaxWidth, 144);
            layout.MouseClick += Parent_MouseClick;
            layout.SetDataContent(messageObject);
            return layout;
        }

        public override Color GetBackColor(bool isLeft)
        {
            return Color.White;
        }

        internal override bool AvailableRedPoint()
        {
            // A red dot shows for a received message whose isRead is 0, unless AvailableReadDel()
            // is true.
            return isLeftBubble && !AvailableReadDel() && messageObject.isRead == 0 ? true : false;
        }

        internal override bool AvailableBubbleFrame()
        {
            // No bubble frame is drawn around the map card.
            return false;
        }

        /// <summary>
        /// 点击事件
        /// </summary>
        /// <returns></returns>
        internal override bool OnClickInterceptEvent()
        {
            // The receipt is sent before the key and browser checks, so it goes out even when the
            // map cannot open.
            SendReadMessage(true);
            // the map service's key (the setting baiduApiKey); the map opens only when it is set
            if (UIUtils.IsNull(Applicate.BAIDU_API_KEY))
            {
                HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("please_configure_baidu_api_key", "请先配置百度API_KEY"));
                return true;
            }
            if (!Applicate.BrowserEnabel)
            {
                HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("browser_cannot_be_loaded_on_this_system", "浏览器在此系统无法加载"));
                return true;
            }
            // Only one browser window is used. An existing one is shown and then pointed at this
            // message's location. A new one is created and receives only the OpenMap call.
            var frmBrowser = Applicate.GetWindow<FrmBrowser>();
            if (frmBrowser == null)
            {
                frmBrowser = new FrmBrowser();
            }
            else
            {
                Applicate.FormShow(frmBrowser);
            }
            frmBrowser.OpenMap(messageObject);
            return true;
        }

        private void Parent_MouseClick(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    break;
                case MouseButtons.Right:
                    break;
                case MouseButtons.Middle:
                    break;
                case MouseButtons.XButton1:
                    break;
                case MouseButtons.XButton2:
                    break;
                case MouseButtons.None:
                    break;
            }
        }
    }
}
