/*
 * Implements a virtualized vertical list in which an adapter supplies the item count, the measured
 * heights and the item controls. The view creates item controls only when they are needed and
 * caches each one, with its height, in two parallel per-index arrays. Only the items from
 * frist_index to last_index are positioned inside panel1. Before each refill, hide_currt_page_item
 * parks every child at Y 32767, and the fill passes then reposition the items that are needed. A
 * wheel scroll shifts the first visible control's Y and refills through FillChildView. A
 * scroll-bar drag maps its 0–100 progress to a pixel offset, GetIndexByOffset turns that offset
 * into a start index, and ShowRangeStart lays the items out from there. Insert, remove, move and
 * refresh keep both caches aligned with the adapter, then repair total_height and the scroll bar.
 */
namespace TestListView
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using WinFrmTalk;

    public partial class SuperListView : UserControl
    {
        /// <summary>
        /// Supplies the item count, heights, controls and the layout flags direction, fullWidth,
        /// resizeFull and interval. It stays null until SetAdapter receives a non-null adapter.
        /// </summary>
        private IBaseAdapter mAdapter;
        /// <summary>
        /// Cached height per index, with the adapter's interval already added. A value of 0 means
        /// the item is not measured yet, so GetItemHeight asks the adapter and stores the result.
        /// InitList and the insert, remove and move methods keep this array the same length and
        /// order as mCacheControl.
        /// </summary>
        private int[] mCacheHeight;
        /// <summary>
        /// Cached item control per index. Null means the control was never created or has been
        /// disposed and cleared.
        /// </summary>
        private Control[] mCacheControl;
        /// <summary>
        /// Cached sum of all item heights. Any value of 0 or below makes GetListHeight recompute it
        /// by summing every item.
        /// </summary>
        private int total_height;
        private int frist_index;
        private int last_index;
        /// <summary>
        /// Last scroll-bar progress (0–100) that was applied. OnScrollBar_Scroll uses it to skip
        /// repeated events, and SuperListView_SizeChanged uses it to keep the same relative
        /// position after a resize.
        /// </summary>
        private int last_progress;
        /// <summary>
        /// Last non-zero Height. ViewHeight falls back to it while the control reports a height of
        /// 0.
        /// </summary>
        private int last_view_height;
        private bool noMouseMove;
        /// <summary>
        /// Set to true after a wheel scroll has actually moved the content. IsPastScroll reads it
        /// and MarkScroll clears it.
        /// </summary>
        private bool isMouseScroll;
        /// <summary>
        /// Watermark tile cell size. DrawMark sets it, together with the brush, format, font and
        /// text below, and XListView_Paint uses these to draw the tiles.
        /// </summary>
        private int mark_width;
        private int mark_height;
        private Brush mark_brush;
        private StringFormat mark_format;
        private Font mark_font;
        private string mark_text;
        /// <summary>
        /// Background image that RefreshListEmpty shows on panel1 whenever panel1 has no child
        /// controls.
        /// </summary>
        private Bitmap emptyImg;
        /// <summary>
        /// Item-count threshold above which DisposeCheck disposes cached controls that lie far from
        /// the visible range.
        /// </summary>
        private int max_cache_count = 100;
        /// <summary>
        /// Per-instance lock that serializes the cache-array edits in SetAdapter, InsertItem,
        /// RemoveItem and MoveItem.
        /// </summary>
        private readonly object item_lock = new object();
        /// <summary>
        /// Static lock, so FillChildView layout passes never interleave across any SuperListView
        /// instance.
        /// </summary>
        private static readonly object fill_lock = new object();
        private static readonly object scrollMove_lock = new object();

        /// <summary>Handles the SizeChanged event of the SuperListView control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void SuperListView_SizeChanged(object sender, EventArgs e)
        {
            // This runs only when the adapter asks for resizeFull. Zeroing total_height forces a
            // fresh sum, and last_progress is turned back into a pixel offset. Example: progress
            // 50, list height 1000, Height 400 gives a range of 600 and an offset of -300. With
            // items of 120, GetIndexByOffset returns index 3 with offset 60, and ShowRangeStart(3,
            // 60) puts item 2 at -60, which is exactly 300 pixels scrolled.
            if (mAdapter != null && mAdapter.resizeFull && mAdapter.GetItemCount() > 0)
            {
                total_height = 0;
                int height = GetListHeight() - Height;
                int offset = Convert.ToInt32(last_progress / 100f * height * -1f);
                int index = GetIndexByOffset(ref offset);
                ShowRangeStart(index, offset);
            }
        }

        public SuperListView()
        {
            InitializeComponent();
            // These style flags make the control paint itself with double buffering and allow a
            // transparent back color.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // The wheel over the panel or over the scroll bar both route to View_MouseWheel, so
            // either of them scrolls the list.
            panel1.MouseWheel += new MouseEventHandler(View_MouseWheel);
            vScrollBar.MouseWheel += new MouseEventHandler(View_MouseWheel);
            Load += new System.EventHandler(SuperListView_Load);
            this.SizeChanged += SuperListView_SizeChanged;
        }

        /// <summary>Handles the Load event of the SuperListView control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void SuperListView_Load(object sender, System.EventArgs e)
        {
            this.RefreshListEmpty();
        }

        /// <summary>获取当前显示的第一个样本索引</summary>
        public int FristIndex
        {
            get
            {
                return this.frist_index;
            }
        }

        /// <summary>获取当前显示的最后一个样本索引</summary>
        public int LastIndex
        {
            get
            {
                return this.last_index;
            }
        }

        /// <summary>获取可视区域的高度</summary>
        public int ViewHeight
        {
            get
            {
                // A zero height, such as while the window is minimized, returns the last non-zero
                // height instead, so layout math never works against 0.
                if (this.Height > 0)
                {
                    this.last_view_height = this.Height;
                    return this.Height;
                }
                return this.last_view_height;
            }
        }

        /// <summary>获取滚动条的当前进度</summary>
        public int Progress
        {
            get
            {
                return this.vScrollBar.Value;
            }
        }

        /// <summary>获取样本区域的宽度</summary>
        public int ItemGroupWidth
        {
            get
            {
                return Width - vScrollBar.Width;
            }
        }

        /// <summary>获取或设置（右）滚动条的宽度。</summary>
        /// <value>The width of the scroll bar.</value>
        public int ScrollBarWidth
        {
            get
            {
                return this.vScrollBar.Width;
            }
            set
            {
                // panel1 is narrowed as well, so the items never sit underneath the wider or
                // narrower bar.
                this.vScrollBar.Width = value;
                this.panel1.Width = Width - value;
            }
        }

        /// <summary>获取或设置是否禁用鼠标滚轮滚动。</summary>
        /// <value><c>true</c> if [no mouse move]; otherwise, <c>false</c>.</value>
        public bool NoMouseMove
        {
            get
            {
                return noMouseMove;
            }
            set
            {
                this.noMouseMove = value;
            }
        }

        /// <summary>设置适配器</summary>
        public void SetAdapter(IBaseAdapter adapter)
        {
            // The adapter is stored first, so a null adapter only updates the empty-state
            // background and leaves the existing caches untouched.
            this.mAdapter = adapter;
            if (adapter == null)
            {
                this.RefreshListEmpty();
                return;
            }
            this.SuspendLayout();
            ClearList();
            InitList();
            lock (this.item_lock)
            {
                // When direction is true the list is anchored to its first item at the top.
                // Otherwise the last item is placed against the bottom edge, as ShowRangeEnd does
                // with offset 0.
                if (this.mAdapter.direction)
                {
                    this.ShowRangeStart(0, 0);
                }
                else
                {
                    this.ShowRangeEnd(this.mAdapter.GetItemCount() - 1, 0);
                }
            }
            RefreshListEmpty();
            this.ResumeLayout();
        }

        /// <summary>从指定样本和偏移填充子视图</summary>
        /// <param name="index">The index.</param>
        /// <param name="offset">The offset.</param>
        private void FillChildView(int index, int offset)
        {
            lock (fill_lock)
            {
                // An offset of 32767 means the first control is still parked by
                // hide_currt_page_item, so it is treated as a fresh layout from 0.
                if (offset == 32767)
                {
                    offset = 0;
                }
                this.panel1.SuspendLayout();
                this.hide_currt_page_item();
                // With a positive offset the first item starts below the top edge. Items are
                // filled downward from index, then fill_view_top fills upward from index-1 to
                // cover the gap above. With an offset of 0 or less, filling starts partly above
                // the top, and find_frist_by_last works out which item crosses the top edge.
                if (offset > 0)
                {
                    this.last_index = fill_view(index, offset, this.ViewHeight);
                    this.frist_index = fill_view_top(index - 1, offset);
                }
                else
                {
                    this.last_index = fill_view(index, offset, this.ViewHeight);
                    this.frist_index = find_frist_by_last(this.last_index);
                }
                this.panel1.ResumeLayout();
            }
        }

        /// <summary>清除缓存</summary>
        public void ClearList()
        {
            // Removing every child raises ControlRemoved, so RefreshListEmpty may switch panel1 to
            // the empty image.
            this.panel1.Controls.Clear();
            this.frist_index = 0;
            this.last_index = 0;
            this.total_height = 0;
            if (this.mCacheControl != null)
            {
                foreach (Control item in this.mCacheControl)
                {
                    if (item != null)
                    {
                        item.Dispose();
                    }
                }
            }
            // Empty arrays, rather than null, keep the Length checks in GetItemControl and
            // GetItemCreated valid until InitList sizes the arrays again.
            this.mCacheHeight = new int[] { };
            this.mCacheControl = new Control[] { };
            this.vScrollBar.SetProgress(0);
            Helpers.ClearMemory();
        }

        /// <summary>重置样本缓存空间的长度</summary>
        private void InitList()
        {
            if (mAdapter == null)
            {
                return;
            }
            // Every slot starts at height 0 and a null control, so each item is measured and
            // created lazily the first time a fill pass reaches it.
            int count = this.mAdapter.GetItemCount();
            this.mCacheHeight = new int[count];
            this.mCacheControl = new Control[count];
            this.frist_index = 0;
            this.last_index = 0;
            this.total_height = 0;
        }

        /// <summary>获取或创建样本的界面</summary>
        /// <param name="index">The index.</param>
        /// <returns>Control.</returns>
        private Control GetOrCreateControl(int index)
        {
            // An index outside the adapter's range returns null. A cached control is reused, and
            // only an uncached index asks the adapter to build a new one.
            if (index >= this.mAdapter.GetItemCount() || index < 0)
            {
                return null;
            }
            if (this.mCacheControl[index] != null)
            {
                return this.mCacheControl[index];
            }
            var crl = this.mAdapter.OnCreateControl(index);
            if (mAdapter.fullWidth)
            {
                crl.Width = panel1.Width;
            }
            // On Windows 7 every descendant also gets a MouseEnter handler that makes it the
            // active control.
            if (WinFrmTalk.Applicate.IsWin7System) // window 7 下解决鼠标滚动的冻结问题
            {
                AddCrlMouseEnter(crl);
            }
            AddCrlMouseWheel(crl);
            // Handlers are attached only here, once per creation, so a reused cached control never
            // gets a duplicate subscription.
            this.mCacheControl[index] = crl;
            return crl;
        }

        /// <summary>获取样本高度</summary>
        /// <param name="index">The index.</param>
        /// <returns>System.Int32.</returns>
        public int GetItemHeight(int index)
        {
            // No bounds check is made here, so callers must pass an index inside the cache. A
            // stored height of 0 counts as unmeasured and is measured again on every call.
            if (this.mCacheHeight[index] > 0)
            {
                return this.mCacheHeight[index];
            }
            var height = this.mAdapter.OnMeasureHeight(index) + this.mAdapter.interval;
            this.mCacheHeight[index] = height;
            return height;
        }

        /// <summary>获取样本控件</summary>
        /// <param name="index">The index.</param>
        /// <returns>Control.</returns>
        public Control GetItemControl(int index)
        {
            if (index >= this.mAdapter.GetItemCount() || index < 0)
            {
                return null;
            }
            // The method only reads the cache and never creates a control. The Length check covers
            // an adapter whose count has already grown past the cache.
            if (index < this.mCacheControl.Length && this.mCacheControl[index] != null)
            {
                return this.mCacheControl[index];
            }
            return null;
        }

        /// <summary>
        /// 判断样本是否已创建
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns><c>true</c> if [is item created] [the specified index]; otherwise, <c>false</c>.</returns>
        public bool GetItemCreated(int index)
        {
            if (mAdapter == null)
            {
                return false;
            }
            if (index >= this.mAdapter.GetItemCount() || index < 0)
            {
                return false;
            }
            if (index < this.mCacheControl.Length && this.mCacheControl[index] != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否已初始化集合
        /// </summary>
        /// <returns><c>true</c> if [is adapter initialize]; otherwise, <c>false</c>.</returns>
        public bool GetAdapterInit()
        {
            if (mAdapter == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>插入一个样本</summary>
        /// <param name="index">The index.</param>
        public void InsertItem(int index)
        {
            // The adapter is expected to already contain the new item, so its count is the cache
            // length plus one.
            if (mAdapter == null)
            {
                return;
            }
            if (index >= this.mAdapter.GetItemCount() || index < 0)
            {
                return;
            }
            lock (this.item_lock)
            {
                this.SuspendLayout();// 暂停布局
                try
                {
                    var listlength = this.mAdapter.GetItemCount();
                    // If the count grew by more than one, InsertRange handles the whole block.
                    // This path resumes layout itself, because the return skips the ResumeLayout
                    // call below.
                    if (listlength - this.mCacheHeight.Length > 1)
                    {
                        InsertRange(index);
                        this.ResumeLayout();
                        return;
                    }
                    int[] list = new int[listlength];
                    Control[] listControl = new Control[listlength];
                    int location = 0;
                    // Entries at or after index move up one slot, and the new slot is left at 0
                    // height with a null control so it is measured later. Example: with a cache
                    // length of 3 and an insert at 1, old 0 stays at 0, old 1 goes to 2 and old 2
                    // goes to 3.
                    for (var i = 0; i < listlength - 1; i++)
                    {
                        location = i;
                        if (i >= index)
                        {
                            location = i + 1;
                        }
                        list[location] = this.mCacheHeight[i];
                        listControl[location] = this.mCacheControl[i];
                    }
                    this.mCacheHeight = list;
                    this.mCacheControl = listControl;
                    // 计算总高度
                    if (this.total_height > 0)
                    {
                        this.total_height += GetItemHeight(index);
                    }
                    else
                    {
                        this.total_height = GetListHeight();
                    }
                    // 插入的位置在范围内
                    if (index >= this.frist_index - 1 && index <= this.last_index + 1 && this.last_index < listlength)
                    {
                        this.last_index++;
                    }
                    MoveItemLocation(0);
                    MoveScrollbar();
                }
                catch (Exception) { }
                this.ResumeLayout();
            }
        }

        /// <summary>检测缓存的集合，是否太长了</summary>
        private void DisposeCheck()
        {
            // Once the item count exceeds max_cache_count, this trims the created controls at
            // whichever end lies farther from the visible range. Example: with 250 items, a limit
            // of 100 and items 10–20 shown, 10 < 230, so the controls at indices 100–249 (all past
            // 20) are removed from the panel and disposed.
            int listlength = this.mAdapter.GetItemCount();
            if (listlength > this.max_cache_count)
            {
                if (this.frist_index < listlength - this.last_index)
                {
                    int x = this.max_cache_count;
                    while (x < listlength)
                    {
                        if (x > this.last_index)
                        {
                            var crl = GetItemControl(x);
                            if (crl != null)
                            {
                                this.mCacheControl[x] = null;
                                this.panel1.Controls.Remove(crl);
                                crl.Dispose();
                            }
                        }
                        x++;
                    }
                }
                else
                {
                    // The visible range is nearer the end, so the controls below listlength -
                    // max_cache_count that lie before frist_index are disposed instead. Their
                    // cached heights are kept.
                    int x = listlength - this.max_cache_count;
                    for (int i = 0; i < x; i++)
                    {
                        if (i < this.frist_index)
                        {
                            var crl = GetItemControl(i);
                            if (crl != null)
                            {
                                this.mCacheControl[i] = null;
                                this.panel1.Controls.Remove(crl);
                                crl.Dispose();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>插入多个样本</summary>
        /// <param name="index">The index.</param>
        public void InsertRange(int index)
        {
            // index is where the new block starts, and add_count is how far the adapter's count
            // has moved past the cache length.
            if (index >= mAdapter.GetItemCount() || index < 0)
            {
                return;
            }
            // With an empty cache, the list is simply rebuilt through SetAdapter.
            if (this.mCacheControl == null || this.mCacheControl.Length == 0)
            {
                SetAdapter(mAdapter);
                return;
            }
            this.SuspendLayout();
            try
            {
                var cache_len = this.mCacheControl.Length;
                var listlength = this.mAdapter.GetItemCount();
                var add_count = listlength - cache_len;
                if (add_count <= 0)
                {
                    this.ResumeLayout();
                    return;
                }
                int[] heightList = new int[listlength];
                Control[] listControl = new Control[listlength];
                // Entries before index are copied unchanged, and the new block is measured right
                // away so that total_add_height is known.
                for (var i = 0; i < index; i++)
                {
                    heightList[i] = this.mCacheHeight[i];
                    listControl[i] = this.mCacheControl[i];
                }
                int total_add_height = 0;
                for (var index_i = index; index_i < index + add_count; index_i++)
                {
                    var height = this.mAdapter.OnMeasureHeight(index_i) + this.mAdapter.interval;
                    heightList[index_i] = height;
                    total_add_height += height;
                }
                // Entries after the new block shift by add_count. Any control that already exists
                // is moved down by total_add_height, so it keeps sitting below the inserted items.
                for (var x = index + add_count; x < listlength; x++)
                {
                    var i = x - add_count;
                    heightList[x] = this.mCacheHeight[i];
                    Control crl = this.mCacheControl[i];
                    listControl[x] = crl;
                    if (crl != null)
                    {
                        ModifyLocation(crl, crl.Location.Y + total_add_height);
                    }
                }
                this.mCacheHeight = heightList;
                this.mCacheControl = listControl;
                // 重新计算高度
                this.total_height = -1;
                GetListHeight();
                this.vScrollBar.Visible = panel1.Height > this.ViewHeight;
                // For a bottom-anchored list, the previously first item now sits at add_count when
                // the block was inserted at 0, and keeping it on top holds the view still.
                // Example: 5 cached items plus 3 inserted at 0 puts the old item 0 at index 3.
                if (!this.mAdapter.direction)
                {
                    this.ShowRangeStart(add_count, 0);
                }
                else
                {
                    this.MoveItemLocation(0);
                }
                MoveScrollbar();
            }
            catch (Exception ex)
            {
                // The error is logged and layout is resumed, then the exception is rethrown to the
                // caller.
                LogUtils.Error("============================XListView============================\r\n" + ex.Message);
                this.ResumeLayout();
                throw;
            }
            this.ResumeLayout(true);
        }

        /// <summary>移除一个样本</summary>
        /// <param name="index">The index.</param>
        public void RemoveItem(int index)
        {
            if (mAdapter == null)
            {
                return;
            }
            if (index >= this.mAdapter.GetItemCount() || index < 0)
            {
                return;
            }
            // The cache shift at the end runs to GetItemCount()-1 and then drops the last slot, so
            // it relies on the adapter still counting the removed item.
            lock (this.item_lock)
            {
                this.SuspendLayout();
                var removeheight = GetItemHeight(index);
                this.total_height = GetListHeight() - removeheight;
                // Layout is repaired only when the removed item was on screen. Its control is
                // taken out of panel1, and its old Y decides how the gap is closed.
                if (index >= this.frist_index && index <= this.last_index)
                {
                    Control crl = this.GetItemControl(index);
                    if (crl != null)
                    {
                        this.panel1.Controls.Remove(crl);
                    }
                    int loc_old = crl.Location.Y; // 原来在显示界面中的位置
                    // The removed item was partly above the top edge. If the items above it can
                    // cover its space, fill_view_top slides them down so that they end where the
                    // removed item ended. The later items keep their places, and last_index drops
                    // by one because the later indices shift down.
                    if (loc_old < 0)
                    {
                        int h_h = GetListHeight(0, index - 1);
                        if ((h_h - (loc_old + removeheight)) >= 0)
                        {
                            this.frist_index = fill_view_top(index - 1, (crl.Location.Y + removeheight));
                            this.last_index--;
                        }
                        else
                        {
                            // 移除了上面的
                            this.hide_currt_page_item();
                            this.fill_view(0, 0, h_h);
                            this.last_index = this.fill_view(index + 1, h_h, this.Height) - 1;
                            this.frist_index = 0;
                        }
                    }
                    else
                    {
                        int h_l = this.GetListHeight((index + 1), (this.mAdapter.GetItemCount() - 1)); // 剩余下面的长度
                        // There is enough content below to fill the view from the removed item's
                        // Y, so the later items are pulled up into its place.
                        if (h_l > (this.ViewHeight - loc_old))
                        {
                            this.last_index = fill_view(index + 1, loc_old, this.Height) - 1;
                        }
                        else
                        {
                            int h_h = this.GetListHeight(0, index - 1);
                            // If the content below cannot reach the bottom, the view is
                            // bottom-aligned when the items above are tall enough. Otherwise it is
                            // laid out again from 0.
                            if (h_h > (loc_old + removeheight))
                            {
                                this.last_index = this.fill_view((index + 1), (this.Height - h_l), this.Height) - 1;
                                this.frist_index = this.fill_view_top(index - 1, (this.Height - h_l));
                            }
                            else
                            {
                                this.fill_view(0, 0, h_h);
                                this.last_index = this.fill_view(index + 1, h_h, this.Height) - 1;
                                this.frist_index = 0;
                            }
                        }
                    }
                }
                else if (index < this.frist_index && this.frist_index > 0)
                {
                    this.frist_index--;
                    this.last_index--;
                }
                if (this.total_height == 0)
                {
                    vScrollBar.SetProgress(0);
                }
                else
                {
                    this.MoveScrollbar();
                }
                // The cache arrays are shifted down over the removed slot, and Helpers.RemoveItem
                // then trims the now-duplicate last element.
                for (int x = index + 1; x < this.mAdapter.GetItemCount(); x++)
                {
                    this.mCacheHeight[x - 1] = this.mCacheHeight[x];
                    this.mCacheControl[x - 1] = this.mCacheControl[x];
                }
                this.mCacheHeight = Helpers.RemoveItem(this.mCacheHeight, this.mCacheHeight.Length - 1);
                this.mCacheControl = Helpers.RemoveItem(this.mCacheControl, this.mCacheControl.Length - 1);
                this.ResumeLayout();
            }
        }

        /// <summary>移动一个样本</summary>
        /// <param name="fromIndex">From index.</param>
        /// <param name="toIndex">The to index.</param>
        public void MoveItem(int fromIndex, int toIndex)
        {
            if (mAdapter == null)
            {
                return;
            }
            if (fromIndex >= mAdapter.GetItemCount() || fromIndex < 0)
            {
                return;
            }
            if (toIndex >= mAdapter.GetItemCount() || toIndex < 0)
            {
                return;
            }
            if (toIndex == fromIndex)
            {
                return;
            }
            lock (this.item_lock)
            {
                var index = fromIndex;
                var height = GetItemHeight(index);
                // The gap left by the moved item is closed with the same cases as RemoveItem
                // before its slot is relocated.
                if (index >= this.frist_index && index <= this.last_index)
                {
                    Control crl = this.GetItemControl(index);
                    if (crl != null)
                    {
                        this.panel1.Controls.Remove(crl);
                    }
                    int loc_old = crl.Location.Y;// 原来在显示界面中的位置
                    if (loc_old < 0)
                    {
                        // 取出当前位置以上的总高度
                        int h_h = GetListHeight(0, index - 1);
                        if ((h_h - (loc_old + height)) >= 0)
                        {
                            this.frist_index = fill_view_top(index - 1, (crl.Location.Y + height));
                        }
                        else
                        {
                            //移除了上面的
                            fill_view(0, 0, h_h);
                            this.last_index = fill_view(index + 1, h_h, Height) - 1;
                            this.frist_index = 0;
                        }
                    }
                    else
                    {
                        int h_l = GetListHeight(index + 1, mAdapter.GetItemCount() - 1);// 剩余下面的长度
                        if ((h_l - height) > 0)
                        {
                            // 底部还有相当一部分内容无法显示
                            this.last_index = fill_view(index + 1, loc_old, this.Height);
                        }
                        else
                        {
                            // 剩余的总高度
                            int h_h = GetListHeight(0, index - 1);
                            if (h_h > (loc_old + height))
                            {
                                last_index = fill_view((index + 1), Height - h_l, Height) - 1;
                                frist_index = fill_view_top(index - 1, Height - h_l);
                            }
                            else
                            {
                                //移除了上面的
                                fill_view(0, 0, h_h);
                                last_index = fill_view(index + 1, h_h, Height);
                                frist_index = 0;
                                if (last_index == frist_index)
                                {
                                    last_index = mAdapter.GetItemCount() - 1;
                                }
                            }
                        }
                    }
                }
                // The moved item's control is created if it was never built, so the destination
                // slot always holds a control.
                Control targetControl = GetItemControl(index);
                if (targetControl == null)
                {
                    targetControl = this.GetOrCreateControl(index);
                }
                // The entries between the two positions are rotated by one place. Example: a move
                // from 2 to 5 shifts entries 3–5 to 2–4, and the moved item lands in 5.
                if (fromIndex < toIndex)
                {
                    for (int x = fromIndex + 1; x <= toIndex; x++)
                    {
                        this.mCacheHeight[x - 1] = this.mCacheHeight[x];
                        this.mCacheControl[x - 1] = this.mCacheControl[x];
                    }
                }
                else
                {
                    for (int x = fromIndex - 1; x >= toIndex; x--)
                    {
                        this.mCacheHeight[x + 1] = this.mCacheHeight[x];
                        this.mCacheControl[x + 1] = this.mCacheControl[x];
                    }
                }
                this.mCacheHeight[toIndex] = height;
                this.mCacheControl[toIndex] = targetControl;
                index = toIndex;
                // Only a destination inside the visible range triggers a fresh layout from the
                // current first index.
                if (index >= this.frist_index && index <= this.last_index)
                {
                    ShowRangeStart(frist_index, 0);
                }
            }
        }

        /// <summary>刷新某一个样本</summary>
        /// <param name="index">The index.</param>
        public void RefreshItem(int index)
        {
            if (index >= this.mAdapter.GetItemCount() || index < 0)
            {
                return;
            }
            // Only an item that has already been measured needs any work. An unmeasured item will
            // be measured fresh the next time it is shown.
            if (this.mCacheHeight.Length > index && this.mCacheHeight[index] > 0)
            {
                var oldHeight = this.mCacheHeight[index];
                // Zeroing the cached height makes GetItemHeight measure the item again, and
                // total_height moves by the difference.
                this.mCacheHeight[index] = 0;
                var modify_height = this.GetItemHeight(index);
                total_height = this.total_height + (modify_height - oldHeight);
                if (index >= this.frist_index && index <= this.last_index)
                {
                    // A visible item gets a new control built at the old control's Y, and the old
                    // control is disposed.
                    Control crl = this.GetItemControl(index);
                    var crl_y = crl.Location.Y;// 显示页面中的位置
                    this.panel1.Controls.Remove(crl);
                    crl.Dispose();
                    crl = null;
                    this.mCacheControl[index] = null;
                    crl = this.GetOrCreateControl(index);
                    ModifyLocation(crl, crl_y);
                    this.panel1.Controls.Add(crl);
                    // The item shrank. If the content below it is shorter than the space that was
                    // freed, the page is laid out again, either bottom-aligned or from 0.
                    // Otherwise the following items are refilled from the new bottom. Example: an
                    // item at Y 100 that drops from 80 to 50 has the next item placed at 150.
                    if (oldHeight > modify_height)
                    {
                        int h_l = this.GetListHeight((index + 1), (this.mAdapter.GetItemCount() - 1)); // 剩余下面的长度
                        if (h_l < (oldHeight - modify_height)) // 空余下来的
                        {
                            this.hide_currt_page_item();
                            int h_h = this.GetListHeight(0, index);
                            if (h_h > this.Height - h_l)
                            {
                                this.last_index = this.fill_view((index + 1), this.Height - h_l, this.Height);
                                this.frist_index = this.fill_view_top(index, this.Height - h_l);
                            }
                            else
                            {
                                this.fill_view(0, 0, h_h);
                                this.last_index = this.fill_view(index + 1, h_h, this.Height);
                                this.frist_index = 0;
                            }
                        }
                        else
                        {
                            for (var x = index + 1; x <= last_index;)
                            {
                                var ctrl = GetItemControl(x++);
                                if (ctrl != null)
                                {
                                    panel1.Controls.Remove(ctrl);
                                }
                            }
                            this.last_index = this.fill_view(index + 1, crl_y + modify_height, this.Height);
                        }
                    }
                    else
                    {
                        // The item grew or kept its height. The following visible controls are
                        // detached, and refilling happens only while the new bottom is still
                        // inside the view and another item exists.
                        for (var x = index + 1; x <= last_index;)
                        {
                            var ctrl = GetItemControl(x++);
                            if (ctrl != null)
                            {
                                panel1.Controls.Remove(ctrl);
                            }
                        }
                        if (this.Height > (crl_y + modify_height) && index + 1 < this.mAdapter.GetItemCount())
                        {
                            this.last_index = this.fill_view(index + 1, crl_y + modify_height, this.Height);
                        }
                    }
                }
                else
                {
                    // 不在范围内，旧控件移出面板并释放，设置为空
                    Control old = this.GetItemControl(index);
                    if (old != null)
                    {
                        this.panel1.Controls.Remove(old);
                        old.Dispose();
                    }
                    this.mCacheControl[index] = null;
                }
                MoveScrollbar();
            }
        }

        /// <summary>重新刷新某一个样本的高度并修改。</summary>
        /// <param name="index">The index.</param>
        /// <param name="modify_height">高度修改，0：不修改。大于0：增加高度。小于0：减小高度。</param>
        /// <returns>修改控件的高度，并返回该控件。</returns>
        public Control RefreshItemHeight(int index, int modify_height)
        {
            if (index >= mAdapter.GetItemCount() || index < 0)
            {
                return null;
            }
            // Only the cached height and total_height change here, by modify_height. Example: 60
            // with +20 becomes 80 and adds 20 to the total. The control's own size is not touched
            // by this method.
            if (this.mCacheHeight.Length > index && this.mCacheHeight[index] > 0)
            {
                var oldHeight = this.mCacheHeight[index];
                this.mCacheHeight[index] = modify_height + oldHeight;
                var newHeight = modify_height + oldHeight;
                total_height = this.total_height + (newHeight - oldHeight);
                if (index >= this.frist_index && index <= this.last_index)
                {
                    Control crl = this.GetItemControl(index);
                    var crl_y = crl.Location.Y;// 显示页面中的位置
                    if (oldHeight > newHeight)
                    {
                        int h_l = this.GetListHeight((index + 1), (this.mAdapter.GetItemCount() - 1)); // 剩余下面的长度
                        if (h_l < (oldHeight - newHeight)) // 空余下来的
                        {
                            this.hide_currt_page_item();
                            int h_h = this.GetListHeight(0, index);
                            if (h_h > this.Height - h_l)
                            {
                                this.last_index = this.fill_view((index + 1), this.Height - h_l, this.Height);
                                this.frist_index = this.fill_view_top(index, this.Height - h_l);
                            }
                            else
                            {
                                this.fill_view(0, 0, h_h);
                                this.last_index = this.fill_view(index + 1, h_h, this.Height);
                                this.frist_index = 0;
                            }
                        }
                        else
                        {
                            for (var x = index + 1; x <= last_index;)
                            {
                                var ctrl = GetItemControl(x++);
                                if (ctrl != null)
                                {
                                    panel1.Controls.Remove(ctrl);
                                }
                            }
                            this.last_index = this.fill_view(index + 1, crl_y + newHeight, this.Height);
                        }
                    }
                    else
                    {
                        for (var x = index + 1; x <= last_index;)
                        {
                            var ctrl = GetItemControl(x++);
                            if (ctrl != null)
                            {
                                panel1.Controls.Remove(ctrl);
                            }
                        }
                        this.last_index = this.fill_view(index + 1, crl_y + newHeight, this.Height);
                    }
                }
                // This returns the cached control, which is null when the item was never created.
                // Nothing changes when the item is unmeasured.
                MoveScrollbar();
            }
            return this.mCacheControl[index];
        }

        /// <summary>
        /// 显示到某一个样本（置顶）
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="offset">The offset.</param>
        public void ShowRangeStart(int index, int offset = 0, bool isCreate = false)
        {
            // index is placed with its top at offset. A negative offset means the item is partly
            // scrolled above the top edge.
            if (index >= this.mAdapter.GetItemCount() || index < 0)
            {
                return;
            }
            this.hide_currt_page_item();
            if (offset < 0)
            {
                // 底部内容是否填充不满当前界面
                int h_l = GetListHeight(index, this.mAdapter.GetItemCount() - 1, ViewHeight - offset);
                // -1 means the items from index onward reach the bottom of the view, so filling
                // can start at offset without a gap below.
                if (h_l == -1)
                {
                    // 内容高度大于剩余的高度
                    this.last_index = fill_view(index, offset, this.Height);
                    this.frist_index = find_frist_by_last(this.last_index);
                }
                else
                {
                    // 后续内容不足，往前推
                    int h_h = GetListHeight(0, index - 1, ViewHeight + offset);
                    // If the content below cannot reach the bottom, the last item is pinned to the
                    // bottom when the items above are enough to fill the rest. Otherwise the list
                    // is laid out from 0.
                    if (h_h == -1)
                    {
                        // 往前拉后还是填充不满
                        last_index = mAdapter.GetItemCount() - 1;
                        frist_index = fill_view_top(last_index, ViewHeight, 0);
                    }
                    else
                    {
                        // 填充满界面
                        fill_view(0, 0, h_h);
                        last_index = fill_view(index, h_h, this.Height);
                        this.frist_index = 0;
                    }
                }
            }
            else
            {
                // With an offset of 0 or more, this asks whether the items above index can fill
                // the space above offset. With index > 0 and offset 0 they always can, because any
                // height is 0 or more. Example: index 5, offset 0, items of 100, ViewHeight 400
                // and 20 items gives frist_index 5 and last_index 8.
                int h_f = GetListHeight(0, index - 1, offset);
                if (h_f == -1)
                {
                    // 已经超出了范围
                    int h_l = GetListHeight(index, this.mAdapter.GetItemCount() - 1, ViewHeight - offset);
                    if (h_l == -1)
                    {
                        // 内容高度大于剩余的高度
                        this.frist_index = this.fill_view_top(index - 1, offset);
                        this.last_index = this.fill_view(index, offset, ViewHeight);
                    }
                    else// 后续内容不足，往前推
                    {
                        int h_h = this.GetListHeight(0, index - 1, ViewHeight - offset - h_l);
                        if (h_h == -1)
                        {
                            // 往前拉后还是填充不满
                            last_index = mAdapter.GetItemCount() - 1;
                            frist_index = fill_view_top(last_index, ViewHeight);
                        }
                        else
                        {
                            // 重新从 0 填充
                            this.frist_index = 0;
                            this.last_index = fill_view(0, 0, ViewHeight);
                        }
                    }
                }
                else
                {
                    // 重新从0 填充
                    this.frist_index = 0;
                    this.last_index = fill_view(0, 0, ViewHeight);
                }
            }
            this.MoveScrollbar();
        }

        /// <summary>
        /// 显示到最后一个位置
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="offset">The offset.</param>
        public void ShowRangeEnd(int index, int offset = 0, bool isCreate = false)
        {
            // index is placed with its bottom offset pixels above the view bottom, or below it
            // when offset is negative.
            if (index >= mAdapter.GetItemCount() || index < 0)
            {
                return;
            }
            hide_currt_page_item();
            if (offset > 0)
            {
                int h_l = this.GetListHeight((index + 1), (this.mAdapter.GetItemCount() - 1)); // 后续高度
                // If fewer pixels remain below index than offset, the last item is bottom-aligned
                // instead.
                if (h_l < offset)
                {
                    // 后续高度不足
                    last_index = fill_view((index + 1), this.ViewHeight - h_l, this.ViewHeight);
                    frist_index = fill_view_top(index, this.ViewHeight - h_l);
                }
                else
                {
                    // 填充满界面
                    int h_h = GetListHeight(0, index - 1);
                    int h_i = GetItemHeight(index);
                    if (h_h < (this.ViewHeight - (offset + h_i)))
                    {
                        // 前方高度不足
                        frist_index = 0;
                        last_index = fill_view(0, 0, this.ViewHeight);
                    }
                    else
                    {
                        // 正常填充
                        last_index = fill_view(index, (this.ViewHeight - offset - h_i), this.ViewHeight);
                        frist_index = fill_view_top(index, this.ViewHeight - offset);
                    }
                }
            }
            else
            {
                int h_h = GetListHeight(0, index - 1);
                int h_i = GetItemHeight(index);
                // A negative offset larger than the item's own height is reset to 0.
                if ((h_i + offset) < 0)
                {
                    offset = 0;
                }
                // Example: on the initial bottom-anchored load with items of 100 and ViewHeight
                // 400, the last item lands at 300, and the three items before it at 200, 100 and
                // 0.
                if (h_h > this.ViewHeight - (h_i + offset))
                {
                    // 前方填充满
                    last_index = fill_view(index, (this.ViewHeight - offset - h_i), this.ViewHeight);
                    frist_index = fill_view_top(index - 1, (this.ViewHeight - offset - h_i));
                }
                else
                {
                    // 前方页面不够
                    fill_view(0, 0, h_h);
                    last_index = fill_view(index, h_h, this.Height);
                    frist_index = 0;
                }
            }
            MoveScrollbar();
        }

        /// <summary>填充当前marginTop的视图层</summary>
        /// <param name="index">The index.</param>
        /// <param name="currnt_locate">The currnt_locate.</param>
        /// <param name="top_locate">The top_locate.</param>
        /// <returns>System.Int32.</returns>
        private int fill_view_top(int index, int currnt_locate, int top_locate = 0)
        {
            // The method walks upward, placing each item so that its bottom touches the top of the
            // item below, until the top reaches top_locate or index 0 is passed. It returns the
            // topmost placed index. If nothing is placed, it returns the item just below the start
            // index.
            for (; index >= 0 && top_locate < currnt_locate; index--)
            {
                var crl = GetOrCreateControl(index);
                if (!panel1.Controls.Contains(crl))
                {
                    panel1.Controls.Add(crl);
                }
                currnt_locate -= GetItemHeight(index);
                ModifyLocation(crl, currnt_locate);
            }
            return index + 1;
        }

        /// <summary>填充显示周，返回index 为末端</summary>
        /// <param name="index">The index.</param>
        /// <param name="top">The top.</param>
        /// <param name="end">The end.</param>
        /// <returns>System.Int32.</returns>
        private int fill_view(int index, int top, int end)
        {
            // The method places items downward from top until top reaches end or the items run
            // out, and returns the last placed index. If nothing was placed, it returns the start
            // index, clamped to the last item when the start is past the end.
            bool isStop = false;
            int tmp_y = 0;
            for (; index >= 0 && index < mAdapter.GetItemCount() && top < end; index++)
            {
                tmp_y = GetItemHeight(index);
                var crl = GetOrCreateControl(index);
                // 防止重复添加
                if (!panel1.Controls.Contains(crl))
                {
                    panel1.Controls.Add(crl);
                }
                ModifyLocation(crl, top);
                top = top + tmp_y;
                isStop = true;
            }
            if (isStop)
            {
                return index - 1;
            }
            else
            {
                // 超出总范围，返回最后一个位置
                if (index >= mAdapter.GetItemCount())
                {
                    return mAdapter.GetItemCount() - 1;
                }
                return index;
            }
        }

        /// <summary>隐藏当前界面，原处为32767</summary>
        private void hide_currt_page_item()
        {
            // Children are parked at Y 32767 instead of being removed, so they stay in
            // panel1.Controls and the next fill pass only needs to move them. Anything it does not
            // reuse stays far below the visible area.
            for (int i = 0; i < this.panel1.Controls.Count; i++)
            {
                if (this.panel1.Controls[i].Location.Y != 32767)
                {
                    ModifyLocation(panel1.Controls[i], 32767);
                }
            }
        }

        /// <summary>通过当前末端查找首端</summary>
        /// <param name="index">The index.</param>
        /// <returns>System.Int32.</returns>
        private int find_frist_by_last(int index)
        {
            // This steps back from the last item using cached heights until it reaches an item
            // whose top is at or above 0. Example: last at Y 250 with items of 100 gives last-3,
            // whose top is at -50.
            int top = GetItemLocation(index);
            while (index >= 0 && top > 0)
            {
                top = top - GetItemHeight(--index);
            }
            return index;
        }

        /// <summary>移动子View</summary>
        /// <param name="movey">The movey.</param>
        private void MoveItemLocation(int movey)
        {
            // The whole page is moved by movey relative to the first control's current Y. Example:
            // a first item at -30 with movey 40 refills from 10, and the gap above is filled from
            // frist_index-1.
            Control fircrl = GetItemControl(this.frist_index);
            if (fircrl != null)
            {
                FillChildView(this.frist_index, fircrl.Location.Y + movey);
            }
            else
            {
                FillChildView(this.frist_index, 0);
            }
        }

        /// <summary>根据当前位置更新滚动条</summary>
        private void MoveScrollbar()
        {
            // The scrollable range is the total height minus the view height. When the content
            // fits, the bar is hidden and reset.
            var height = this.GetListHeight() - this.Height;
            if (height <= 0)
            {
                vScrollBar.Visible = false;
                vScrollBar.SetProgress(0);
            }
            else
            {
                this.vScrollBar.Visible = true;
                Control crl = GetItemControl(this.frist_index);
                if (crl != null)
                {
                    // 计算当前页面上面 距离顶部的高
                    var pre_height = 0;
                    var crl_y = crl.Location.Y;// 第一个控件的位置
                    int x = 0;
                    while (x < frist_index)
                    {
                        pre_height += GetItemHeight(x++);
                    }
                    // 公式 滚动条移动位置 = (顶部控件高度 + 当前位置 ) / 总高度 * 100
                    int move_y = Convert.ToInt32((float)(Math.Abs(pre_height + Math.Abs(crl_y)) / (float)height) * (float)100);
                    move_y = Math.Min(move_y, 100);// 最大100
                    vScrollBar.SetProgress(move_y);
                }
            }
        }

        /// <summary>修改子View的y轴位置</summary>
        /// <param name="control">The control.</param>
        /// <param name="loc_y">The loc_y.</param>
        /// <param name="abs">if set to <c>true</c> [abs].</param>
        private void ModifyLocation(Control control, int loc_y, bool abs = true)
        {
            // Point is a struct, so the copy is edited and assigned back to Location. With abs set
            // to false, loc_y is added to the current Y instead of replacing it.
            Point loc = control.Location;
            if (abs)
            {
                loc.Y = loc_y;
            }
            else
            {
                loc.Y = loc.Y + loc_y;
            }
            control.Location = loc;
        }

        #region public method

        /// <summary>获取当前总高度</summary>
        /// <returns>System.Int32.</returns>
        public int GetListHeight()
        {
            // A positive cached total is returned as is. Otherwise every item is measured and
            // summed, so an empty list sums again on every call and returns 0.
            if (this.total_height > 0)
            {
                return this.total_height;
            }
            this.total_height = 0;
            for (int i = 0; i < mAdapter.GetItemCount(); i++)
            {
                this.total_height += GetItemHeight(i);
            }
            return this.total_height;
        }

        /// <summary>累加索引范围内的高度，达到填充高度时返回 -1</summary>
        /// <param name="index">The index.</param>
        /// <param name="end">The end.</param>
        /// <param name="fillHeight">The fill height.</param>
        /// <returns>System.Int32.</returns>
        private int GetListHeight(int index, int end, int fillHeight)
        {
            // The sum stops early and returns -1 once it reaches fillHeight, so -1 means "at least
            // fillHeight". An end below 0 means there are no items and gives 0. A fillHeight of 0
            // or less with at least one item returns -1 at once.
            int height = 0;
            if (end < 0)
            {
                return 0;
            }
            while (index <= end)
            {
                height += GetItemHeight(index++);
                if (height >= fillHeight) return -1;
            }
            return height;
        }

        /// <summary>Gets the height of the list.</summary>
        /// <param name="index">起始索引</param>
        /// <param name="end">结束索引</param>
        /// <returns>System.Int32.搜索索引相加的高度</returns>
        private int GetListHeight(int index, int end)
        {
            // Plain inclusive sum of the heights from index to end. It is 0 when index is greater
            // than end.
            int height = 0;
            while (index <= end)
            {
                height += GetItemHeight(index++);
            }
            return height;
        }

        /// <summary>获取样本控件在面板中的位置</summary>
        /// <param name="index">The index.</param>
        /// <returns>System.Int32.</returns>
        private int GetItemLocation(int index)
        {
            // The control is created if needed, so its Y is whatever the last layout or the
            // adapter gave it. An index outside the adapter's range returns -1.
            if (index >= mAdapter.GetItemCount() || index < 0)
            {
                return -1;
            }
            var crl = GetOrCreateControl(index);
            if (crl == null)
            {
                return -1;
            }
            return crl.Location.Y;
        }

        /// <summary>向控件的子控件内添加鼠标滚动事件</summary>
        /// <param name="crl">The control.</param>
        private void AddCrlMouseWheel(Control crl)
        {
            // The item itself always gets the wheel handler. Among its descendants, only
            // RichTextBox children do.
            crl.MouseWheel += new MouseEventHandler(View_MouseWheel);
            AddCrlMouseWheelList(crl.Controls);
        }

        /// <summary>向控件的子集中添加鼠标中拨事件</summary>
        /// <param name="controls">添加冻结BUG，只能加在 RichTextBox 上.</param>
        private void AddCrlMouseWheelList(Control.ControlCollection controls)
        {
            if (controls == null)
            {
                return;
            }
            foreach (Control child in controls)
            {
                if (child is RichTextBox)
                {
                    child.MouseWheel += new MouseEventHandler(View_MouseWheel);
                }
                AddCrlMouseWheelList(child.Controls);
            }
        }

        /// <summary>向控件的子控件内添加鼠标进入事件</summary>
        /// <param name="crl">The crl.</param>
        private void AddCrlMouseEnter(Control crl)
        {
            // Every descendant, at any depth, gets a MouseEnter handler that makes it the active
            // control.
            foreach (Control item in crl.Controls)
            {
                if (item.Controls.Count > 0)
                {
                    AddCrlMouseEnter(item);
                }
                item.MouseEnter += new EventHandler((object sender, EventArgs e) =>
                {
                    View_MouseEnter(sender, e);
                });
            }
        }

        /// <summary>鼠标滚动事件</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        private void View_MouseWheel(object sender, MouseEventArgs e)
        {
            // Each notch moves the content a fixed 40 pixels, whatever the size of Delta. A
            // positive delta moves the content down, which shows earlier items.
            if (mAdapter == null || mAdapter.GetItemCount() == 0 || this.noMouseMove)
            {
                return;
            }
            // MouseEventArgs.Delta 滚动次数。上正下负
            var delta = e.Delta > 0 ? 40 : -40;
            if (delta >= 0)
            {
                // 往上滚
                if (frist_index == 0)
                {
                    //  获取第一个控件的顶部边距
                    var loc_y = GetItemLocation(frist_index);
                    // When the first item sits exactly at 0 the list is already at the top, so
                    // HeaderRefresh is raised synchronously through Invoke and nothing moves.
                    if (loc_y == 0)
                    {
                        // 已经在最顶端
                        if (HeaderRefresh != null)
                        {
                            this.Invoke(HeaderRefresh);
                        }
                        return;
                    }
                    else if (loc_y > 0)
                    {
                        // 偏移量不足，拉满
                        if (HeaderRefresh != null)
                        {
                            this.Invoke(HeaderRefresh);
                        }
                        delta = -loc_y;
                    }
                    else
                    {
                        // 偏移量不足，拉满
                        if (Math.Abs(loc_y) <= delta)
                        {
                            delta = Math.Abs(loc_y);
                        }
                    }
                }
            }
            else
            {
                // 往下滚
                if (last_index == mAdapter.GetItemCount() - 1)
                {
                    // 获取最后控件的顶部边距
                    var loc_y = GetItemLocation(last_index);
                    // 获取最后控件的底部距离当前父容器的距离
                    var cha = Height - GetItemHeight(last_index) - loc_y;
                    if (cha == 0)
                    {
                        if (FooterRefresh != null)
                        {
                            this.Invoke(FooterRefresh);
                        }
                        return; // 无法滚动了
                    }
                    else if (cha > delta && cha > 0)
                    {
                        // 偏移量不足，拉满
                        delta = 0;
                    }
                    else if (cha < 0 && cha > delta)
                    {
                        delta = cha;
                    }
                }
            }
            if (delta == 0) return;
            MoveItemLocation(delta);
            MoveScrollbar();
            isMouseScroll = true;
        }

        /// <summary>当鼠标进入新控件时新控件获取焦点，对滚动条做处理</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void View_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // Any exception from changing the active control is ignored.
                ActiveControl = (Control)sender;
            }
            catch (Exception) { }
        }

        /// <summary>刷新页头</summary>
        public event EventScrollHandler HeaderRefresh;

        /// <summary>刷新页尾</summary>
        public event EventScrollHandler FooterRefresh;

        /// <summary>滚动条拖动时的事件</summary>
        private void OnScrollBar_Scroll()
        {
            lock (scrollMove_lock)
            {
                // This runs on XScrollBar.ScrollChangeListener. It skips an unchanged progress, an
                // empty list, and content shorter than the view.
                if (this.vScrollBar.Value == this.last_progress)
                {
                    return;
                }
                if (mAdapter == null || mAdapter.GetItemCount() == 0)
                {
                    return;
                }
                if (this.Height > GetListHeight())
                {
                    return;
                }
                this.last_progress = this.vScrollBar.Value;
                this.panel1.SuspendLayout();
                // 内容总高度 - 组件高度 得到滑动范围。
                float height = this.GetListHeight() - this.Height;
                // 当前滚动条位置 计算缓存长度
                int offset = Convert.ToInt32(this.last_progress / 100f * height * -1f);
                int index = GetIndexByOffset(ref offset);
                this.ShowRangeStart(index, offset);
                this.panel1.ResumeLayout();
                // DoEvents pumps pending messages, so the new layout paints while the bar is still
                // being dragged. Progress 0 then raises HeaderRefresh.
                Application.DoEvents();
                if (last_progress == 0)
                {
                    // 滚动条拉到了顶部，加载
                    if (HeaderRefresh != null)
                        this.Invoke(HeaderRefresh);
                }
            }
        }

        /// <summary>Gets the index by offset.</summary>
        /// <param name="offset">The offset.</param>
        /// <returns>System.Int32.</returns>
        private int GetIndexByOffset(ref int offset)
        {
            // A negative offset counts the pixels scrolled. Item heights are added until the
            // offset is 0 or more, or the last item is reached. The resulting index and the
            // positive remainder give where that item's top starts. An offset of 0 or more means
            // index 0 at offset 0.
            if (offset < 0)
            {
                int index = 0;
                while (index < this.mAdapter.GetItemCount() - 1 && offset < 0)
                {
                    offset = offset + GetItemHeight(index++);
                }
                return index;
            }
            else
            {
                offset = 0;
                return 0;
            }
        }

        /// <summary>通过名称查找控件</summary>
        /// <param name="crl_name">Name of the CRL.</param>
        /// <returns>Control[].</returns>
        public Control[] GetControlByName(string crl_name)
        {
            // Cached controls are searched in index order, skipping null and disposed ones. The
            // first non-empty match set from any descendant is returned, and null is returned when
            // nothing matches.
            if (mCacheControl == null || mCacheControl.Length == 0)
            {
                return null;
            }
            foreach (Control crl in mCacheControl)
            {
                if (crl == null || crl.IsDisposed)
                {
                    continue;
                }
                Control[] list = crl.Controls.Find(crl_name, true);
                if (list.Length > 0)
                {
                    return list;
                }
            }
            return null;
        }

        /// <summary>向控件中添加鼠标滚动事件，可以替代： View_MouseWheel</summary>
        /// <param name="crl">控件名称</param>
        public void AddMouseWheelToCrl(Control crl)
        {
            crl.MouseWheel += new MouseEventHandler(View_MouseWheel);
        }

        /// <summary>标记是否鼠标滚动过</summary>
        internal void MarkScroll() { isMouseScroll = false; }

        /// <summary>判断是否发生了鼠标滚动操作</summary>
        /// <returns><c>true</c> if [is past scroll]; otherwise, <c>false</c>.</returns>
        internal bool IsPastScroll() { return isMouseScroll; }

        /// <summary>
        /// 判断是否设置过集合
        /// </summary>
        /// <returns><c>true</c> if [is adapter initialize]; otherwise, <c>false</c>.</returns>
        public bool isSetAdapter()
        {
            if (mAdapter == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>使用GDI+技术在界面上添加水印文字</summary>
        public void DrawMark(string text, Color color)
        {
            // Font, brush and format are created only on the first call with non-empty text. Later
            // calls reuse them, so a different color has no effect after that. Empty text clears
            // the watermark, because Paint skips empty text.
            if (!UIUtils.IsNull(text) && mark_font == null)
            {
                mark_font = new Font("微软雅黑", 15f);
                mark_brush = new SolidBrush(color);
                mark_format = new StringFormat();
                mark_format.Alignment = StringAlignment.Center;
                mark_format.LineAlignment = StringAlignment.Center;
                mark_width = 200;
                mark_height = 100;
            }
            mark_text = text;
            Refresh();
        }

        /// <summary>Draws the back string.</summary>
        /// <param name="_graphics">The graphics.</param>
        /// <param name="s">The s.</param>
        /// <param name="font">The font.</param>
        /// <param name="brush">The brush.</param>
        /// <param name="point">The point.</param>
        /// <param name="format">The format.</param>
        /// <param name="angle">The angle.</param>
        private void DrawBackString(Graphics _graphics, string s, Font font, Brush brush, PointF point, StringFormat format, float angle)
        {
            // Graphics.Transform returns a copy, so rotating mtxTarget leaves mtxOrigin intact for
            // restoring after the text is drawn.
            System.Drawing.Drawing2D.Matrix mtxOrigin = _graphics.Transform;
            System.Drawing.Drawing2D.Matrix mtxTarget = _graphics.Transform;
            mtxTarget.RotateAt(angle, point);
            _graphics.Transform = mtxTarget;
            _graphics.DrawString(s, font, brush, point, format);
            _graphics.Transform = mtxOrigin;
        }

        /// <summary>Handles the Paint event of the XListView control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.PaintEventArgs"/> instance containing the event data.</param>
        private void XListView_Paint(object sender, PaintEventArgs e)
        {
            if (!UIUtils.IsNull(mark_text))
            {
                // Tiles cover 200x100 cells, and the loops run with <= so partial edge cells are
                // drawn. Odd rows shift by half a cell (100 pixels), and each tile is rotated -18
                // degrees around its point.
                for (int iy = 0; iy <= this.Height / mark_height; iy++)
                {
                    for (int ix = 0; ix <= this.Width / mark_width; ix++)
                    {
                        var offset = Convert.ToInt32((iy % 2) * 0.5f * mark_width);
                        DrawBackString(e.Graphics, mark_text, mark_font, mark_brush, new Point(ix * mark_width + offset, iy * mark_height), mark_format, -18f);
                    }
                }
            }
        }

        /// <summary>当空白时设置背景图片</summary>
        /// <param name="showEmpty">显示控件.</param>
        public void SetEmptyListImage(Bitmap showEmpty)
        {
            // The new image is applied at once if the panel is currently empty.
            emptyImg = showEmpty;
            RefreshListEmpty();
        }

        /// <summary>Handles the ItemAdded event of the List control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.ControlEventArgs"/> instance containing the event data.</param>
        private void List_ItemAdded(object sender, ControlEventArgs e)
        {
            // These handlers are wired to panel1.ControlAdded and ControlRemoved, so the empty
            // image follows the panel's children.
            RefreshListEmpty();
        }

        /// <summary>Handles the ItemRemove event of the List control.</summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.ControlEventArgs"/> instance containing the event data.</param>
        private void List_ItemRemove(object sender, ControlEventArgs e)
        {
            RefreshListEmpty();
        }

        /// <summary>刷新空状态</summary>
        public void RefreshListEmpty()
        {
            // Parked controls at Y 32767 still count as children, so the empty image appears only
            // when the panel truly has no controls.
            if (panel1.Controls.Count > 0)
            {
                panel1.BackgroundImage = null;
            }
            else
            {
                panel1.BackgroundImage = emptyImg;
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                // An extended window style bit is added to the base parameters and takes effect
                // when the window handle is created.
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }

        #endregion
    }
    
    #region Component Designer
    
    partial class SuperListView
    {
        private System.ComponentModel.IContainer components = null;
        private XScrollBar vScrollBar;
        private System.Windows.Forms.Panel panel1;

        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed first, and the base call then disposes the child
            // controls.
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds panel1 anchored on all four sides, with a 10-pixel XScrollBar at its right. It
        /// wires panel1's child add and remove events to the empty-state refresh, the bar's
        /// progress events to OnScrollBar_Scroll, and this control's Paint to the watermark drawer.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(SuperListView));
            this.panel1 = new System.Windows.Forms.Panel();
            this.vScrollBar = new XScrollBar();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top
                            | System.Windows.Forms.AnchorStyles.Bottom)
                            | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(140, 150);
            this.panel1.TabIndex = 2;
            this.panel1.ControlAdded += new System.Windows.Forms.ControlEventHandler(List_ItemAdded);
            this.panel1.ControlRemoved += new System.Windows.Forms.ControlEventHandler(List_ItemRemove);
            // 
            // vScrollBar
            // 
            this.vScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top
                            | System.Windows.Forms.AnchorStyles.Bottom)
                            | System.Windows.Forms.AnchorStyles.Right)));
            this.vScrollBar.BackColor = System.Drawing.Color.Transparent;
            this.vScrollBar.BackgroundImage = ((Image)(resources.GetObject("vScrollBar.BackgroundImage")));
            this.vScrollBar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.vScrollBar.Location = new System.Drawing.Point(140, 0);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(10, 150);
            this.vScrollBar.TabIndex = 1;
            this.vScrollBar.ScrollChangeListener += new XScrollBar.EventProgressHandler(OnScrollBar_Scroll);
            // 
            // SuperListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.vScrollBar);
            this.Name = "SuperListView";
            this.Paint += new System.Windows.Forms.PaintEventHandler(XListView_Paint);
            this.ResumeLayout(false);
        }

        #endregion
    }
    
    #endregion
}
