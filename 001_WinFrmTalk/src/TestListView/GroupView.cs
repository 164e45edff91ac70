using System.Windows.Forms;

namespace TestListView
{
    /// <summary>
    /// Base of the list adapters: the layout settings SuperListView, XListView and Usepanel read from
    /// their adapter. It is a hidden control with its own window handle, made on the thread that
    /// creates the adapter, so IBaseAdapter can Invoke list work onto that thread.
    /// </summary>
    public class GroupView : Control
    {
        /// <summary>
        /// true: the list opens at its first row; false: it opens with the last row at the bottom.
        /// </summary>
        public bool direction = true;

        /// <summary>
        /// When the list is resized, its rows are laid out again at the same scroll percentage.
        /// </summary>
        public bool resizeFull;

        /// <summary>
        /// Every row is given the width of the list when it is created.
        /// </summary>
        public bool fullWidth;

        /// <summary>
        /// Pixels of space added below every row.
        /// </summary>
        public int interval;

        public GroupView()
        {
            Visible = false;
            CreateHandle();
        }
    }
}
