/*
 * Declares a callback type taking a USEGroupCard control and a flag named isAdd.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;
using System.Timers;
using WinFrmTalk.View;
using WinFrmTalk.Controls;

namespace WinFrmTalk.Controls.CustomControls
{
    public delegate void _DeleteGroups(USEGroupCard usegropcard, bool isAdd);
}
