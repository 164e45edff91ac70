/*
 * Declares a callback type whose only argument is a USEGrouopsAdded control instance.
 */
using System.Windows.Forms;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;
using WinFrmTalk.socket;
using WinFrmTalk.Controls.CustomControls;

namespace WinFrmTalk.Controls.CustomControls
{
    public delegate void _CancelGroups(USEGrouopsAdded uSEGrouopsAdded);
}
