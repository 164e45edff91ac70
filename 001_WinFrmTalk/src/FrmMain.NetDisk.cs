using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Deskpan;

namespace WinFrmTalk
{
    /// <summary>
    /// The net disk's entry in the navigation strip (until the left menu joins): choosing "网盘"
    /// opens the net-disk window on the user's own drive, as the left menu's item does; the
    /// column then offers the same item to open it again.
    /// </summary>
    public partial class FrmMain
    {
        partial void InitNetDisk()
        {
            var panel = new Panel { BackColor = Color.FromArgb(245, 245, 245) };
            var item = new RecentMenuItem { LblName = LanguageXmlUtils.GetValue("personal_storage", "个人网盘"), Dock = DockStyle.Top, Height = 40 };
            item.MouseClick += (s, e) => OpenNetDisk();
            panel.Controls.Add(item);
            AddNavItem(LanguageXmlUtils.GetValue("net_disk", "网盘"), panel).Click += (s, e) => OpenNetDisk();
        }

        /// <summary>Brings the user's net-disk window forward, opening it when there is none for this account.</summary>
        private void OpenNetDisk()
        {
            FrmDeskpan window = Applicate.GetWindow<FrmDeskpan>();
            if (window != null && window.UserId == Applicate.MyAccount.userId)
            {
                Applicate.FormShow(window);
                return;
            }
            window = new FrmDeskpan();
            window.SetData();
            window.Show();
        }
    }
}
