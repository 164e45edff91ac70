using System.Windows.Forms;
using CSkin;
using System.Drawing.Imaging;
using JxImPacket;
using WinFrmTalk.Extensions;
using WinFrmTalk.Common.Extension;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;
using System.Timers;
using WinFrmTalk.DBHelper;
using WinFrmTalk.Gloabls;
using WinFrmTalk.View;
using WinFrmTalk.Common;
using WinFrmTalk.View.Multilang;
using WinFrmTalk.Controls;

namespace WinFrmTalk.Controls.CustomControls
{
    /// <summary>
    /// Passes the card itself; isAdd tells the handler whether the group is being added or removed.
    /// </summary>
    public delegate void _DeleteGroups(USEGroupCard usegropcard, bool isAdd);
}
