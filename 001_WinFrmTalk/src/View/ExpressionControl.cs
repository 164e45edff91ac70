/*
 * Expression kind enum and a parameterless void delegate.
 */
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Controls;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;

namespace WinFrmTalk.View
{
    public enum ExpressionType
    {
        /// <summary>
        /// default(ExpressionType) is Emoji, not None, because None is the sixth value.
        /// </summary>
        Emoji, Gif, Image, Dice, Jsb, None, CYC
    }
    public delegate void DelData();

}
