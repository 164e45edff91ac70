using Newtonsoft.Json;
using PBMessage;
using System.Windows.Forms;
using WinFrmTalk.Controls;
using WinFrmTalk.DBHelper;
using WinFrmTalk.Gloabls;
using WinFrmTalk.Live.Protocol;
using WinFrmTalk.Model;
using WinFrmTalk.Socket.Auth;
using WinFrmTalk.socket;
using WinFrmTalk.View.Multilang;
using JxImPacket;
using WinFrmTalk.Common;
using SocketLibrary.socket;
using WinFrmTalk.Service;
using WinFrmTalk.UpdateService.Version;
using WinFrmTalk.View;
using WinFrmTalk.Common.Extension;
using WinFrmTalk.Components;

namespace WinFrmTalk.Live
{
    /// <summary>
    /// A struct, so copies are by value: changing a copied item leaves the stored one unchanged,
    /// except for the shared textView label.
    /// </summary>
    public struct BarrageItem
    {
        public LabelEx textView;
        public int textColor;
        public string text;
        public int textSize;
        public int moveSpeed;
        /// <summary>
        /// Vertical placement of the item in the barrage area.
        /// </summary>
        public int verticalPos;
        /// <summary>
        /// Measured text width, kept so it need not be measured again.
        /// </summary>
        public int textMeasuredWidth;
    }
}
