/*
 * Declares an internal static helper that receives a TableLayoutPanel by reference and performs no
 * work on it.
 */
using System.Windows.Forms;

namespace WinFrmTalk
{
    internal class ShowInfoPanelManager
    {
        /// <summary>
        /// 添加检测到的显示器行
        /// </summary>
        /// <param name="showInfo_panel"></param>
        internal static void AddRow(ref TableLayoutPanel showInfo_panel)
        {
        }
    }

}
