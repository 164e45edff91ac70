/*
 * Contract for binding events to department list items and reporting a layout width.
 */
using System.Windows.Forms;

namespace WinFrmTalk.View.list
{
    public interface IDepartmentListEvent
    {
        void BindEevent(WinFrmTalk.Controls.CustomControls.UseDepartmentItem item);
        int LayoutWidth();
    }
}
