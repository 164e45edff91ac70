/*
 * TargetControl must be set before SetData, because setting it creates the adapter.
 */
using System.Windows.Forms;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;
using WinFrmTalk.View.list;

namespace WinFrmTalk.Controls.CustomControls
{
    public partial class SearchHistoryList : UserControl
    {
        public SearchHistoryList()
        {
            InitializeComponent();
        }
    }
}
