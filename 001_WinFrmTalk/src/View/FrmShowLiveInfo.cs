/*
 * Shows a live room card: BindData stores the card, copies its name and notice into the two labels
 * and asks AvatarLoader to draw the card owner's avatar.
 */
using System.Windows.Forms;
namespace WinFrmTalk.View
{
    public partial  class FrmShowLiveInfo : FrmBase
    {
        WinFrmTalk.Model.LiveCardBean liveCardBean;
        public FrmShowLiveInfo()
        {
            InitializeComponent();
        }
        public void BindData(Model.LiveCardBean liveCardBean)
        {
            this.liveCardBean = liveCardBean;
            this.lblName.Text = liveCardBean.name;
            this.lblNotice.Text = liveCardBean.notice;
            AvatarLoader.Instance.DisplayAvatar(liveCardBean.userId, liveCardBean.name,picRoom, 0);
        }
    }
}
