/*
 * Internal four-value state enum; its default value is wait, the first member.
 */
using System.Windows.Forms;
using WinFrmTalk.Model;
using WinFrmTalk.socket;

namespace WinFrmTalk.Deskpan.Domain
{
    enum UploadState
    {
        wait,
        loading,
        pause,
        error
    }
}
