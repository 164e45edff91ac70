using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TestListView
{
    /// <summary>
    /// The calls IBaseAdapter makes on the list it is bound to: reload, refresh a row, delete a row,
    /// keep the end in view, and a multi-select mode in which a click marks or unmarks a row.
    /// </summary>
    public partial class SuperListView
    {
        private bool more_selected;
        /// <summary>
        /// Marked rows with the BackColor each had before it was marked.
        /// </summary>
        private readonly Dictionary<Control, Color> choices = new Dictionary<Control, Color>();
        private static readonly Color choice_color = Color.FromArgb(222, 235, 250);

        /// <summary>
        /// Builds every row again after the adapter's data changed. A list that opens at the top
        /// keeps its first shown row where it was; one that opens at the bottom shows its last row.
        /// With contentHeight above 0 the list's height follows its rows, up to contentHeight.
        /// </summary>
        public void DataChange(float contentHeight)
        {
            if (mAdapter == null)
            {
                return;
            }
            int first = frist_index;
            Control crl = GetItemControl(first);
            int offset = crl != null ? Math.Min(crl.Location.Y, 0) : 0;
            ClearChoices();
            SuspendLayout();
            ClearList();
            InitList();
            int count = mAdapter.GetItemCount();
            if (contentHeight > 0)
            {
                Height = (int)Math.Min(GetListHeight(), contentHeight);
            }
            if (count > 0)
            {
                if (mAdapter.direction)
                {
                    ShowRangeStart(Math.Min(first, count - 1), offset);
                }
                else
                {
                    ShowRangeEnd(count - 1, 0);
                }
            }
            RefreshListEmpty();
            ResumeLayout();
        }

        /// <summary>
        /// Shows the row at position again from the adapter. If rows were added or removed since
        /// the list was built, the whole list is rebuilt instead.
        /// </summary>
        public void RefreshCurenData(int position)
        {
            if (mAdapter == null)
            {
                return;
            }
            if (mCacheHeight == null || mAdapter.GetItemCount() != mCacheHeight.Length)
            {
                DataChange(0);
                return;
            }
            RefreshItem(position);
        }

        /// <summary>
        /// Removes the row at index from the view, then its data from the adapter, and disposes
        /// the row's control.
        /// </summary>
        public void DeleteItemData(int index)
        {
            if (mAdapter == null || index < 0 || index >= mAdapter.GetItemCount())
            {
                return;
            }
            Control crl = GetItemControl(index);
            RemoveItem(index);
            mAdapter.RemoveData(index);
            if (crl != null)
            {
                choices.Remove(crl);
                crl.Dispose();
            }
            RefreshListEmpty();
        }

        /// <summary>
        /// Aligns the last row to the bottom of the view: always when type is not 0, and with
        /// type 0 only when the last row is already shown (so a list viewed at its end stays there).
        /// </summary>
        public void ScrollToFileEnd(int type)
        {
            if (mAdapter == null)
            {
                return;
            }
            int count = mAdapter.GetItemCount();
            if (count == 0)
            {
                RefreshListEmpty();
                return;
            }
            if (type != 0 || last_index >= count - 1)
            {
                ShowRangeEnd(count - 1, 0);
            }
        }

        /// <summary>
        /// Turns multi-select on: from now on a left click on a row (or anything inside it) marks
        /// or unmarks that row, which is shown with a highlight colour.
        /// </summary>
        public void MoreSelectedMode()
        {
            if (more_selected)
            {
                return;
            }
            more_selected = true;
            foreach (Control crl in mCacheControl)
            {
                if (crl != null)
                {
                    HookChoice(crl);
                }
            }
            // Rows created later are hooked when they are added to the panel.
            panel1.ControlAdded += Choice_ControlAdded;
        }

        /// <summary>
        /// Unmarks every row and turns multi-select off.
        /// </summary>
        public void ClearChoices()
        {
            foreach (KeyValuePair<Control, Color> item in choices)
            {
                if (!item.Key.IsDisposed)
                {
                    item.Key.BackColor = item.Value;
                }
            }
            choices.Clear();
            more_selected = false;
            panel1.ControlAdded -= Choice_ControlAdded;
        }

        private void Choice_ControlAdded(object sender, ControlEventArgs e)
        {
            HookChoice(e.Control);
        }

        private void HookChoice(Control crl)
        {
            // Removing first keeps a row that is hooked again from toggling twice per click.
            crl.MouseClick -= Choice_MouseClick;
            crl.MouseClick += Choice_MouseClick;
            foreach (Control child in crl.Controls)
            {
                HookChoice(child);
            }
        }

        private void Choice_MouseClick(object sender, MouseEventArgs e)
        {
            if (!more_selected || e.Button != MouseButtons.Left)
            {
                return;
            }
            Control row = sender as Control;
            while (row != null && row.Parent != panel1)
            {
                row = row.Parent;
            }
            if (row == null)
            {
                return;
            }
            Color back;
            if (choices.TryGetValue(row, out back))
            {
                choices.Remove(row);
                row.BackColor = back;
            }
            else
            {
                choices[row] = row.BackColor;
                row.BackColor = choice_color;
            }
        }
    }
}
