using System.Windows.Forms;
using CSkin;
using WinFrmTalk.Common.Extension;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;
using WinFrmTalk.socket;
using WinFrmTalk.View.Multilang;
using WinFrmTalk.DBHelper;
using WinFrmTalk.Gloabls;
using WinFrmTalk.Controls.CustomControls;

namespace WinFrmTalk.Controls.CustomControls
{
    /// <summary>
    /// Passes the control itself so the handler knows which group entry to cancel.
    /// </summary>
    public delegate void _CancelGroups(USEGrouopsAdded uSEGrouopsAdded);
}
