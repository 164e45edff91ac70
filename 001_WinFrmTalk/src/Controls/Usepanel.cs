/*
 * A user control that shows a long adapter-backed list as a grid of item controls inside a
 * FlowLayoutPanel. The FlowLayoutPanel is slid vertically inside a clipping Panel, and item
 * controls are created only as they scroll into view. SetAdapter resets the caches and positions
 * the list at the start or the end, then FillControlToPanel walks the item heights from the
 * current offset and adds missing controls until the viewport plus one row is covered. Three
 * parallel arrays, indexed by item position, hold measured heights, created flags and created
 * controls; insert and remove must grow, shift or shrink all three together. Mouse wheel and the
 * custom scrollbar both change the panel's Y offset (0 at the top, negative when scrolled), sync
 * the scrollbar as a 0–100 percentage and refill. The adapter must already contain new items
 * before InsertItem or InsertRange is called, and already lack the removed item before RemoveItem
 * is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TestListView;

namespace WinFrmTalk.Controls
{
    public class Usepanel : UserControl
    {
        /// <summary>
        /// Last positive Height seen by ViewHeight, returned instead when Height is 0 or less so
        /// layout math never sees a zero viewport.
        /// </summary>
        private int lastXListHeight;
        /// <summary>
        /// Adds the Win32 extended style WS_EX_COMPOSITED, so the control and all its children
        /// paint together while the inner panel is moved.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000; // 开启双缓冲
                return cp;
            }
        }
        /// <summary>
        /// HeaderRefresh is raised by the wheel handler when scrolling up at or above the top;
        /// FooterRefresh when scrolling down reaches or passes the bottom.
        /// </summary>
        public event EventScrollHandler HeaderRefresh;
        public event EventScrollHandler FooterRefresh;
        /// <summary>
        /// Both receive the running index from FillControlToPanel: CurrentStart the count of items
        /// passed to reach the offset, CurrentEnd the index after the last item considered.
        /// </summary>
        public event DelegateInt CurrentStart;
        public event DelegateInt CurrentEnd;
        /// <summary>
        /// Cached list height that GetListHeight returns while it is positive; ClearList and
        /// InsertItem set 0 and InsertRange sets -1 to force recomputation, and RemoveItem stores
        /// the new height here.
        /// </summary>
        private int total_height;//list集合的总高度

        /// <summary>
        /// Last scrollbar value handled by vScrollBar_Scroll; a repeated value is ignored.
        /// </summary>
        private int last_progress;
        /// <summary>
        /// Template control whose size and margins drive every row-based height calculation in
        /// Getheighte; each item is treated as having this size.
        /// </summary>
        public Control control;//初始化载入的控件
        public int count;//集合的数量
        public int fristheight;//第一次加载时候需要的高度

        /// <summary>
        /// Parallel caches, one slot per adapter item: mCacheHeight holds the measured height (0
        /// means not measured yet), mCacheCreated holds 1 once a control exists, and mCacheControl
        /// holds that control.
        /// </summary>
        private int[] mCacheHeight;
        private int[] mCacheCreated;
        private Control[] mCacheControl;

        private IBaseAdapter mAdapter;
        private Bitmap emptyImg;//列表为无时，显示的图片

        private IContainer components;
        private XScrollBar myVScrollBar1;
        public FlowLayoutPanel flowLayoutPanel1;
        public Panel panel1;

        /// <summary>
        /// Height of the visible area, falling back to lastXListHeight when the control currently
        /// has no positive height.
        /// </summary>
        public int ViewHeight
        {
            get
            {
                if (Height > 0)
                {
                    lastXListHeight = Height;
                    return Height;
                }
                return lastXListHeight;
            }
        }

        /// <summary>
        /// The add/remove hooks keep the empty-list background image in step with the number of
        /// child controls.
        /// </summary>
        public Usepanel()
        {
            InitializeComponent();
            flowLayoutPanel1.ControlAdded += new ControlEventHandler(List_ItemAdded);
            flowLayoutPanel1.ControlRemoved += new ControlEventHandler(List_ItemRemove);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// Resets both panels to the top and sizes panel1 and the scrollbar to fristheight.
        /// Getheighte is called only for its side effect of hiding the scrollbar when no template
        /// control is set.
        /// </summary>
        public void setdata()
        {
            flowLayoutPanel1.Top = 0;
            panel1.Top = 0;
            Getheighte();
            panel1.Height = fristheight;
            myVScrollBar1.Height = panel1.Height;
        }

        /// <summary>
        /// 计算目前高度
        /// </summary>
        /// <returns></returns>
        public int Getheighte()
        {
            if (control != null)
            {
                // Items per row equal the panel width divided by one item's width plus left
                // margin. For example, width 300 with an item 90 wide and margin 5 gives 300/95 =
                // 3 per row; count 7 gives 2 full rows plus a remainder, so 3 rows.
                int viewCount = flowLayoutPanel1.Width / (control.Width + control.Margin.Left);
                if (viewCount == 0)
                {
                    return 0;
                }
                else
                {
                    int rowCount = count / viewCount;

                    if (count % viewCount != 0)
                    {
                        rowCount++;
                    }

                    // The total is the row height with top and bottom margins times the rows, plus
                    // 20 pixels of padding; it returns 0 when not even one item fits in a row.
                    return (control.Height + control.Margin.Top + control.Margin.Bottom) * rowCount + 20;
                }
            }
            else
            {
                myVScrollBar1.Visible = false;
                return 0;
            }
            
        }

        /// <summary>
        /// Row-based height of the first count items, counting both side margins and adding no
        /// padding. For example, width 300 with an item 90 wide and margins 5+5 gives 3 per row, so
        /// count 4 becomes 2 rows. GetListHeight, FillControlToPanel and RemoveItem use this as the
        /// cumulative Y after an item.
        /// </summary>
        public int Getheighte(int count,Control control)
        {
            if (control != null)
            {
                int viewCount = flowLayoutPanel1.Width / (control.Width + control.Margin.Left+control.Margin.Right);
                if (viewCount == 0)
                {
                    return 0;
                }
                else
                {
                    int rowCount = count / viewCount;
                    int mode = count % viewCount;
                    if (mode  != 0)
                    {
                        rowCount++;
                    }

                    if(rowCount==0&&mode!=0)
                    {
                        rowCount = 1;
                    }

                    return (control.Height + control.Margin.Top + control.Margin.Bottom) * rowCount;
                }

            }
            else
            {
                return 0;
            }

        }

        /// <summary>
        /// Records the inner panel's starting height as fristheight.
        /// </summary>
        private void Usepanel_Load(object sender, EventArgs e)
        {
            fristheight = flowLayoutPanel1.Height;
        }

        /// <summary>
        /// Keeps the scrollbar on the right edge and both panels at full width. Because items per
        /// row depend on width, the list height is recomputed and the view refilled whenever an
        /// adapter is set.
        /// </summary>
        private void Usepanel_SizeChanged(object sender, EventArgs e)
        {
            myVScrollBar1.Height =ViewHeight;
            myVScrollBar1.Location = new Point(this.Width - myVScrollBar1.Width, 0);
            panel1.Width = this.Width;
            flowLayoutPanel1.Width = this.Width;
            if (mAdapter != null)
            {
                flowLayoutPanel1.Height = GetListHeight();
                FillControlToPanel();
            }

        }

        /// <summary>
        /// Any resize of the flow panel, including the ones made by SetAdapter and ShowRangeEndEx,
        /// re-sizes panel1 and the scrollbar to this control's height through setdata.
        /// </summary>
        private void flowLayoutPanel1_SizeChanged(object sender, EventArgs e)
        {
            fristheight = this.Height;
            setdata();
        }

        /// <summary>
        /// With a null adapter or isNeedLoad false, the adapter is only stored. Otherwise the
        /// caches are rebuilt and the view is positioned at the top when mAdapter.direction is
        /// true, or at the end when it is false. Controls are then filled in; exceptions in these
        /// steps are logged and not rethrown. The scrollbar appears only when the list is taller
        /// than panel1.
        /// </summary>
        public void SetAdapter(IBaseAdapter adapter, bool isNeedLoad = true)
        {
            mAdapter = adapter;
            if (adapter == null) return;
            if (!isNeedLoad) return;
            try
            {
                ClearList();
                if (mAdapter.direction)
                {
                    ShowRangeStart(0, 0);
                }
                else
                {
                    ShowRangeEndEx();
                }

                FillControlToPanel();
            }
            catch (Exception e)
            {
                LogUtils.Error("============================SetAdapterXListView============================\r\n" + e.Message);
            }
            ResumeLayout();
            flowLayoutPanel1.Height = GetListHeight();
            flowLayoutPanel1.Visible = true;
            myVScrollBar1.Visible = flowLayoutPanel1.Height > this.panel1.Height;
            if (myVScrollBar1.Visible)
                myVScrollBar1.BringToFront();
        }

        /// <summary>
        /// Returns the cached total_height if it is positive; otherwise it computes the row-based
        /// height from the adapter count and the template control without storing it.
        /// </summary>
        public int GetListHeight()
        {
            if (total_height > 0)
            {
                return total_height;
            }
            total_height = 0;
            return Getheighte(mAdapter.GetItemCount(),control);
        }

        /// <summary>
        /// Reallocates all three caches to the adapter's current count, so every slot starts
        /// unmeasured and uncreated. It then scrolls back to Y = 0, hides the scrollbar and passes
        /// the flow panel to Helpers.DisposeCrl. Helpers.ClearMemory runs only when a non-empty
        /// cache existed before.
        /// </summary>
        public void ClearList()
        {
            if (mAdapter == null)
            {
                return;
            }

            int length = mAdapter.GetItemCount();

            bool needClearMemory = false;
            if (mCacheHeight != null && mCacheHeight.Length > 0)
            {
                needClearMemory = true;
            }

            mCacheHeight = new int[length];
            mCacheCreated = new int[length];
            mCacheControl = new Control[length];
            total_height = 0;
            
            panel1.Height = 0;
            myVScrollBar1.Visible = false;
            Point dataLocation = flowLayoutPanel1.Location;
            dataLocation.Y = 0;
            flowLayoutPanel1.Location = dataLocation;
            Helpers.DisposeCrl(flowLayoutPanel1);
            if (needClearMemory)
            {
                Helpers.ClearMemory();
            }
        }

        /// <summary>
        /// Scrolls so that item start_index, shifted by offset pixels, sits at the top. The
        /// distance is the sum of measured heights before the item plus offset, clamped to the
        /// scrollable range. For example, items of 50, start 4 and offset 10 give 210; with a list
        /// of 400 and panel1 of 300 the range is 100, so the panel moves to -100.
        /// </summary>
        public void ShowRangeStart(int start_index, int offset, bool isFillCrl = false)
        {
            if (start_index >= mAdapter.GetItemCount() || start_index < 0) 
            {
                Console.WriteLine("xlistview ShowRangeStart  index " + start_index); return;
            }

            int distance = offset;
            for (int i = 0; i < start_index; i++)
            {
                distance += GetItemHeight(i);
            }
            int real_height = GetListHeight() - panel1.Height;
            if (real_height > 0 && distance > real_height)
            {
                distance = real_height;
            }
            MovePanelLocation(-distance);
            MoveScrollbar(flowLayoutPanel1.Location.Y);
            // With isFillCrl, a refill happens if the created controls from start_index onward do
            // not cover the view, if the start item has no control yet, or if start_index is 0.
            if (isFillCrl)
            {
                int item_height = 0;
                for (int i = start_index; i < mCacheControl.Length; i++)
                {
                    if (mCacheCreated[i] == 1)
                        item_height = item_height + mCacheControl[i].Height;
                }
                if (ViewHeight > item_height || mCacheCreated[start_index] != 1 || start_index < 1)
                {
                    FillControlToPanel();
                }
            }
        }

        /// <summary>
        /// A negative offset that would show space below the list's end snaps back to 0, the top,
        /// rather than to the bottom; positive or in-range values are applied unchanged.
        /// </summary>
        private void MovePanelLocation(int location_y)
        {
            //往下拉的时候（location_y 为正） 没有达到顶部时
            if (location_y < 0 && Math.Abs(location_y) + Height > flowLayoutPanel1.Height)
            {
                location_y = 0;
            }
            Point data_loc = flowLayoutPanel1.Location;
            data_loc.Y = location_y;
            flowLayoutPanel1.Location = data_loc;
        }

        //显示末尾
        private void ShowRangeEndEx()
        {
            if (mAdapter == null || mAdapter.GetItemCount() == 0) return;
            int allheight = 0;
            for (int i = 0; i < mAdapter.GetItemCount(); i++)
            {
                allheight += GetItemHeight(i);
            }
            flowLayoutPanel1.Size = new Size(this.Width, allheight);
            int distance = allheight - ViewHeight;
            if (distance < 0)
            {
                distance = 0;
            }
            MovePanelLocation(-distance);
            MoveScrollbar(flowLayoutPanel1.Location.Y);
        }

        /// <summary>
        /// 设置进度条
        /// </summary>
        /// <param name="location_y"></param>
        private void MoveScrollbar(int location_y)
        {
            int real_height = GetListHeight() - panel1.Height;
            if (real_height <= 0)
            {
                myVScrollBar1.SetProgress(0);
                return;
            }

            int p = Convert.ToInt32((float)Math.Abs(location_y) / (float)real_height * 100f);
            p = Math.Min(p, 100);
            myVScrollBar1.SetProgress(p);
        }

        //FlowLayoutPanel填充item
        private void FillControlToPanel()
        {
            int temp_height = 0;
            int count = 0;
            int now = Math.Abs(flowLayoutPanel1.Location.Y);
            int data_count = mAdapter.GetItemCount();
            while (temp_height < now && count < data_count)
            {
                temp_height += GetItemHeight(count++);
            }
            if (CurrentStart != null)
            {
                if (IsHandleCreated)
                    this.Invoke(CurrentStart, count);
                else
                {
                    HttpUtils.Instance.MainInvoke(CurrentStart, count);
                }
            }
           
            // If the straddling item at count-1 has no control yet, it is created. temp_height is
            // then rebuilt so the fill loop below starts from that item's bottom rather than from
            // the offset.
            if (count >= 1 && !DataCreated(count - 1))
            {
                
                var idx = count - 1;
                //添加缺少的数据（这里的数据没线程保护,不知道会不会出现问题）
                var nullCrl = GetControlNullCreate(idx);
                //不等就说明到顶部了
                if (now != Math.Abs(panel1.Location.Y))
                {
                    temp_height = 0;
                    
                    now = Math.Abs(flowLayoutPanel1.Location.Y);
                   
                    // When the previous item is already placed, its Y plus its own height and this
                    // item's height gives the bottom directly. Otherwise the heights are summed
                    // back to index 0, or taken row-based in the bottom branch.
                    if (DataCreated(idx - 1))
                    {
                        if (Math.Abs(mCacheControl[idx - 1].Location.Y) > 0)
                        {
                            temp_height = GetItemHeight(idx) + GetItemHeight(idx - 1) + Math.Abs(mCacheControl[idx - 1].Location.Y);
                        }
                        else
                        {
                            for (int i = idx; i > -1; i--)
                            {
                                temp_height += GetItemHeight(i);
                            }
                        }
                    }
                    else
                    {
                        for (int i = idx; i > -1; i--)
                        {
                            temp_height += GetItemHeight(i);
                        }
                    }
                   
                }
                if (flowLayoutPanel1.Height - this.Height != now)//如果相等   到底部了
                {
                    now = flowLayoutPanel1.Height - this.Height;
                    temp_height = 0;
                    if (DataCreated(idx - 1))
                    {
                        if (Math.Abs(mCacheControl[idx - 1].Location.Y) > 0)
                        {
                            temp_height = GetItemHeight(idx) + GetItemHeight(idx - 1) + Math.Abs(mCacheControl[idx - 1].Location.Y);
                        }
                        else
                        {
                            temp_height = Getheighte(idx, nullCrl);
                        }
                    }
                    else
                    {
                        temp_height = Getheighte(idx , nullCrl);
                    }
                   
                }
                flowLayoutPanel1.Controls.Add(nullCrl);
            }

            // Keeps adding items while the covered height is below the viewport bottom plus one
            // extra template item with margins. For example, now 0, Height 238 and a 60-pixel item
            // with margins 3+3 give a limit of 304. At 3 per row of 66, Getheighte(12) = 264 but
            // Getheighte(13) = 330, so the loop stops at count 13.
            while (temp_height < now + this.Height + control.Margin.Bottom + control.Height + control.Margin.Top && count < mAdapter.GetItemCount())
            {
                // If the panel has moved since now was taken, now and temp_height are re-derived
                // from the last placed item or from row heights before continuing.
                if (now != Math.Abs(flowLayoutPanel1.Location.Y))//如果相等  说明到底部了
                {
                    temp_height = 0;
                    now = Math.Abs(panel1.Location.Y);

                    if (DataCreated(count - 1))
                    {
                        if (Math.Abs(mCacheControl[count - 1].Location.Y) > 0)
                        {
                            temp_height = GetItemHeight(count - 1) + Math.Abs(mCacheControl[count - 1].Location.Y);
                        }
                        else
                        {
                            temp_height =Getheighte(count, control);
                        }
                    }
                    else
                    {
                        temp_height = Getheighte(count, control);
                    }
                }
                flowLayoutPanel1.Visible = true;
                flowLayoutPanel1.BringToFront();
                // Only items without a control are created and appended; controls that already
                // exist are left in place.
                if (!DataCreated(count))
                {
                    
                    Control crl = GetControlNullCreate(count);
                    crl.Visible = true;
                    flowLayoutPanel1.Controls.Add(crl);
                }
                count++;
                // After each step the covered height is recomputed as the row-based height of the
                // first count items, not by adding this item's measured height.
                temp_height = Getheighte(count, control);
            }
            if (CurrentEnd != null)
            {
                if (IsHandleCreated)
                    this.Invoke(CurrentEnd, count);
                else
                {
                    HttpUtils.Instance.MainInvoke(CurrentEnd, count);
                }
            }
          

           
        }

        /// <summary>
        /// 单个获取下item的高度  这里只可以增加item的高度不可以减少，不然会引发无法预料的错误
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public int GetItemHeight(int index)
        {
            if (mCacheHeight[index] > 0)
            {
                return mCacheHeight[index];
            }
            int height = mAdapter.OnMeasureHeight(index) + mAdapter.interval;
            mCacheHeight[index] = height;
            return height;
        }

        /// <summary>
        /// Out-of-range indexes, including -1, return false, so callers can test index-1 or index+1
        /// without their own bounds checks.
        /// </summary>
        public bool DataCreated(int index)
        {
            if (index < 0 || index >= mCacheCreated.Length)
            {
                return false;
            }
            return mCacheCreated[index] == 1;
        }

        /// <summary>
        /// 获取列表控件,无则创建
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private Control GetControlNullCreate(int index)
        {
            if (index >= mAdapter.GetItemCount() || index < 0) 
            {
                Console.WriteLine("xlistview GetControlNullCreate  index " + index); return null;
            }
            if (mCacheControl[index] != null)
            {
                return mCacheControl[index];
            }
            Control newView = mAdapter.OnCreateControl(index);
            if (Applicate.IsWin7System)
            {
                AddCrlMouseEnter(newView);
            }
            AddCrlMouseWheel(newView);
            mCacheControl[index] = newView;
            mCacheCreated[index] = 1;
            return newView;
        }


        /// <summary>
        /// Recursively subscribes every descendant of crl, though not crl itself, so that wheeling
        /// over any inner child scrolls the list. Each call adds new handlers, so it runs once per
        /// created control.
        /// </summary>
        private void AddCrlMouseWheel(Control crl)
        {
            foreach (Control item in crl.Controls)
            {
                if (item.Controls.Count > 0)
                {
                    AddCrlMouseWheel(item);
                }
                item.MouseWheel += (object sender, MouseEventArgs ev) => { View_MouseWheel(sender, ev); };

            }
        }

        /// <summary>
        /// Same recursive walk for MouseEnter, so hovering a child makes it this control's
        /// ActiveControl.
        /// </summary>
        private void AddCrlMouseEnter(Control crl)
        {
            foreach (Control item in crl.Controls)
            {
                if (item.Controls.Count > 0)
                {
                    AddCrlMouseEnter(item);
                }
                item.MouseEnter += (object sender, EventArgs e) => { View_MouseEnter(sender, e); };
            }
        }

        private void View_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // Failures from setting ActiveControl are swallowed so hover never throws.
                this.ActiveControl = (Control)sender;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// One standard wheel notch of ±120 shifts by ±30 pixels through the arithmetic right
        /// shift. A positive value moves content down toward the top, a negative value moves it
        /// toward the end.
        /// </summary>
        private void View_MouseWheel(object sender, MouseEventArgs e)
        {
            if (mAdapter == null || mAdapter.GetItemCount() == 0)
            {
                return;
            }
            int detla = e.Delta >> 2;

            //往下拉
            if (detla >= 0)
            {
                // 滑动至顶部
                if (flowLayoutPanel1.Location.Y == 0)
                {
                    if (HeaderRefresh != null)
                    {
                        this.Invoke(HeaderRefresh);
                    }
                    return;
                }
                //它的正值是应该在panel1的下面的,正值是指控件向下偏移位置
                //意思是控件所在的位置应该向上了才可以显示完整
                //不向上已经不可以向上走了
                else if (flowLayoutPanel1.Location.Y > 0)
                {
                    detla = -flowLayoutPanel1.Location.Y;
                    if (HeaderRefresh != null)
                    {
                        this.Invoke(HeaderRefresh);
                    }
                }
                //负值是界面的可滚动区域
                else if (Math.Abs(flowLayoutPanel1.Location.Y) < detla)
                {
                    detla = Math.Abs(flowLayoutPanel1.Location.Y);

                } 
            }
            else
            {
                // A list shorter than the control does not move. For example, Height 238, list
                // 600, Y = -350 and delta -30 give 238 - 600 + 30 = -332 > -350, so the step is
                // cut to -12 to land at -362 and FooterRefresh fires. Already at -362, the step
                // becomes 0 but FooterRefresh still fires.
                if (this.Height > GetListHeight())
                {
                    detla = 0;
                }
                else if (this.Height - GetListHeight() - detla > flowLayoutPanel1.Location.Y)
                {
                    int location = GetListHeight() - this.Height;
                    detla = Math.Abs(flowLayoutPanel1.Location.Y) - location;
                    if (FooterRefresh != null)
                    {
                        this.Invoke(FooterRefresh);
                    }
                }
            }
            if (detla == 0)
                return;
            MovePanelLocation(flowLayoutPanel1.Location.Y + detla);
            MoveScrollbar(flowLayoutPanel1.Location.Y);
            FillControlToPanel();

          
          
        }

        /// <summary>
        /// Maps the scrollbar value 0–100 to a negative offset over the list height minus this
        /// control's height. For example, 50 with a list of 600 and Height 238 gives -181. It then
        /// moves the panel and refills.
        /// </summary>
        private void vScrollBar_Scroll()
        {
            if (myVScrollBar1.Value == last_progress) return;
            if (mAdapter == null || mAdapter.GetItemCount() == 0) return;
            if (this.Height > GetListHeight()) return;
            last_progress = myVScrollBar1.Value;
            float height = (GetListHeight() - this.Height);
            int my_loc = Convert.ToInt32(last_progress / 100.0f * height * -1);
            MovePanelLocation(my_loc);
            FillControlToPanel();
        }

        /// <summary>
        /// Y at which item index starts: the sum of the measured heights of all items before it.
        /// </summary>
        private int GetIndexLocation(int index)
        {
            int temp_height = 0;
            for (int i = 0; i < index; i++)
            {
                temp_height += GetItemHeight(i);
            }
            return temp_height;
        }

        /// <summary>
        /// Changes only the Y of the control, keeping its X.
        /// </summary>
        private void ModifyLocation(Control control, int loc_y)
        {
            Point my_loc = control.Location;
            my_loc.Y = loc_y;
            control.Location = my_loc;
        }

        /// <summary>
        /// Call after the adapter has grown. index is the first new item, and the number of new
        /// items is the new adapter count minus the old cache length. Without a cache, the adapter
        /// is reloaded through SetAdapter.
        /// </summary>
        public void InsertRange(int index)
        {

            if (index >= mAdapter.GetItemCount() || index < 0) 
            {
                Console.WriteLine("xlistview 调用批量插入不正确  index " + index); return;
            }
            if (mCacheControl == null || mCacheControl.Length == 0)
            {
                SetAdapter(mAdapter, true);
                return;
            }

            this.SuspendLayout();
            try
            {
                int oldLength =  mCacheCreated.Length;
                int newLength = mAdapter.GetItemCount();
                int addItemCount = newLength - oldLength;
                if (addItemCount <= 0)
                {
                    LogUtils.Log("数据没有发送改变");
                    return;
                }
                // New caches: slots before index are copied, the new slots get freshly measured
                // heights but no controls, and later slots are shifted by addItemCount. For
                // example, old 10, new 13 and index 4 make slots 4–6 new and move old 4–9 to 7–12.
                int[] copyHeight = new int[newLength];
                int[] copyCreated = new int[newLength];
                Control[] copyControl = new Control[newLength];
                for (int i = 0; i < index; i++)
                {
                    copyHeight[i] = mCacheHeight[i];
                    copyCreated[i] = mCacheCreated[i];
                    copyControl[i] = mCacheControl[i];
                }


                int indexSumHeight = 0;
                for (int i = index; i < index + addItemCount; i++)
                {
                    int height = mAdapter.OnMeasureHeight(i) + mAdapter.interval;
                    //3.存储数据
                    copyHeight[i] = height;
                    indexSumHeight += height;
                }



                for (int i = index + addItemCount; i < newLength; i++)
                {
                    int copyIndex = i - addItemCount;
                    copyHeight[i] = mCacheHeight[copyIndex];
                    copyCreated[i] = mCacheCreated[copyIndex];
                    Control itemView = mCacheControl[copyIndex];
                    copyControl[i] = itemView;
                    if (itemView != null)
                    {
                        // Existing controls below the insertion point are pushed down by the total
                        // height of the inserted items.
                        ModifyLocation(itemView, itemView.Location.Y + indexSumHeight);
                    }
                }

                mCacheHeight = copyHeight;
                mCacheCreated = copyCreated;
                mCacheControl = copyControl;
                // -1 makes GetListHeight recompute instead of returning the old cached height.
                total_height = -1;
                flowLayoutPanel1.Height = GetListHeight();

                myVScrollBar1.Visible = flowLayoutPanel1.Height > ViewHeight;
                if (index == 1 || index == 2)
                {
                    ShowRangeStart(addItemCount, 0);
                }
                else
                {
                    MoveScrollbar(flowLayoutPanel1.Location.Y);
                }
                FillControlToPanel();
            }
            catch (Exception e)
            {
                // Errors are logged and rethrown to the caller.
                LogUtils.Error("============================XListView============================\r\n" + e.Message);
                throw;
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// Call after the adapter has grown by one; if it grew by more, the work goes to
        /// InsertRange. Slots from index onward shift up by one, leaving slot index empty. For
        /// example, length 6 and index 2 keep old 0–1 and move old 2–4 to 3–5.
        /// </summary>
        public void InsertItem(int index, bool isCreate = true)
        {
            if (mAdapter == null)
            {
                Console.WriteLine("没有绑定适配器");
                return;
            }
            if (index >= mAdapter.GetItemCount() || index < 0)
            {
                Console.WriteLine("xlistview 调用插入方法不正确  index " + index); return;
            }
            this.SuspendLayout();
            try
            {
                int length = mAdapter.GetItemCount();
                if (length - mCacheHeight.Length > 1)
                {
                    InsertRange(index);
                    return;
                }
                int[] copyHeight = new int[length];
                int[] copyCreated = new int[length];
                Control[] copyControl = new Control[length];
                int target_index = 0;//目的的项目索引
                for (int i = 0; i < length - 1; i++)
                {
                    target_index = i;
                    if (i >= index)
                    {
                        target_index = i + 1;
                    }
                    copyHeight[target_index] = mCacheHeight[i];
                    copyCreated[target_index] = mCacheCreated[i];
                    copyControl[target_index] = mCacheControl[i];
                }
                mCacheHeight = copyHeight;
                mCacheCreated = copyCreated;
                mCacheControl = copyControl;
                total_height = 0;
                flowLayoutPanel1.Height = GetListHeight();
                // With isCreate, the new control is placed at the Y of the items before it and
                // added to the panel. Its child index is set to the number of created items before
                // it, so the Controls order matches list order. Every later created control is
                // then re-placed at the cumulative height of the items before it.
                if (isCreate)
                {
                    int y_start_loc = GetIndexLocation(index);
                    Control itemView = GetControlNullCreate(index);
                    ModifyLocation(itemView, y_start_loc);
                    flowLayoutPanel1.Controls.Add(itemView);
                    int child_index = 0;
                    for (int i = 0; i < index; i++)
                    {
                        if (DataCreated(i)) child_index++;
                    }
                    flowLayoutPanel1.Controls.SetChildIndex(itemView, child_index);

                    y_start_loc += GetItemHeight(index);
                    for (int i = index + 1; i < mAdapter.GetItemCount(); i++)
                    {

                        if (DataCreated(i))
                        {
                            Control view = GetControlNullCreate(i);
                            ModifyLocation(view, y_start_loc);
                        }
                        y_start_loc += GetItemHeight(i);
                    }


                }

                myVScrollBar1.Visible = flowLayoutPanel1.Height > ViewHeight;

                MoveScrollbar(flowLayoutPanel1.Location.Y);
            }
            catch (Exception e)
            {
                // Errors here are logged and swallowed, unlike InsertRange and RemoveItem.
                LogHelper.log.Error("----列表容器插入子项出错，方法（InsertItem） : \n" + e.Message);
            }
           
            this.ResumeLayout();
        }

        /// <summary>
        /// Call after the adapter has already dropped the item; the caches are then one slot longer
        /// than the adapter until the trim at the end.
        /// </summary>
        public void RemoveItem(int index)
        {
            if (index > mAdapter.GetItemCount() || index < 0) 
            { 
                Console.WriteLine("xlistview 调用移除方法不正确  index " + index); return;
            }
            this.SuspendLayout();
            try
            {
                int sum_height = Getheighte(index , control);
                if (DataCreated(index))
                {
                    Control temp_control1 = mCacheControl[index];
                    flowLayoutPanel1.Controls.Remove(temp_control1);
                }
                int length = mAdapter.GetItemCount();//这个时候集合已经减掉了需要移除的item
                // Cache entries after index move down one slot, overwriting the removed item's
                // entry; the last slot is left duplicated until the trim below.
                for (var i = index + 1; i < mCacheHeight.Length; i++)
                {

                    if (DataCreated(i))
                    {
                        Control itemView = mCacheControl[i];
                        ModifyLocation(itemView, sum_height);
                    }
                    mCacheHeight[i - 1] = mCacheHeight[i];
                    mCacheCreated[i - 1] = mCacheCreated[i];
                    mCacheControl[i - 1] = mCacheControl[i];
                }
                // The new row-based height is stored in total_height, so GetListHeight returns it
                // until the next reset.
                sum_height = Getheighte(length, control);
                total_height = sum_height;
                flowLayoutPanel1.Height = sum_height;
                myVScrollBar1.Visible = flowLayoutPanel1.Height > ViewHeight;
                // Clamps the offset to the new range. For example, a list of 500, a view of 238
                // and Y = -300 give a bottom of -262, so the panel moves up to -262. A list that
                // fits the view returns to 0.
                if (flowLayoutPanel1.Height > ViewHeight)
                {
                    if (flowLayoutPanel1.Location.Y < 0)
                    {
                        int distance = ViewHeight - flowLayoutPanel1.Height;
                        if (distance > flowLayoutPanel1.Location.Y)
                        {
                            MovePanelLocation(distance);
                            MoveScrollbar(flowLayoutPanel1.Location.Y);
                        }
                    }
                }
                else if(flowLayoutPanel1.Height <= ViewHeight)
                {
                    if (flowLayoutPanel1.Location.Y < 0)
                    {
                        MovePanelLocation(0);
                        MoveScrollbar(flowLayoutPanel1.Location.Y);
                    }
                }
                // Mirrors FillControlToPanel: skips items above the offset, then creates any
                // missing controls down to the view's bottom at their row-based Y.
                sum_height = 0;
                int new_count = 0;
                int now = Math.Abs(flowLayoutPanel1.Location.Y);
                while (sum_height < now && new_count < mCacheHeight.Length)
                {
                    sum_height = Getheighte(new_count++ , control);
                }

               
                while (sum_height < now + ViewHeight && new_count < mCacheHeight.Length)
                {
                    if (!DataCreated(new_count))
                    {
                        int temp_index = new_count;
                        // While the caches are still one slot longer than the adapter, an index
                        // past the adapter's end falls back to its last item.
                        if (temp_index >= mAdapter.GetItemCount())
                        {
                            temp_index++;
                            if (temp_index >= mAdapter.GetItemCount()) temp_index = mAdapter.GetItemCount() - 1;
                        }
                        Control control = mAdapter.OnCreateControl(temp_index);
                        mCacheControl[new_count] = control;
                        mCacheCreated[new_count] = 1;
                        Point dataLoc = control.Location;
                        dataLoc.Y = sum_height;
                        control.Location = dataLoc;
                        flowLayoutPanel1.Controls.Add(control);
                    }
                    sum_height = Getheighte(new_count++ , control);
                }
                // Drops the now-duplicated last slot from each cache so their lengths match the
                // adapter again.
                mCacheHeight = Helpers.RemoveItem(mCacheHeight, mCacheHeight.Count() - 1);
                mCacheCreated = Helpers.RemoveItem(mCacheCreated, mCacheCreated.Count() - 1);
                mCacheControl = Helpers.RemoveItem(mCacheControl, mCacheControl.Count() - 1);
            }
            catch (Exception e)
            {
                LogUtils.Error("============================XListView============================\r\n" + e.Message);
                throw;
            }
            this.ResumeLayout();
        }

        //当数据集合为空时界面的显示
        public void SetEmptyListImage(Bitmap showEmpty)
        {
            emptyImg = showEmpty;
            RefreshListEmpty();
        }

        //当插入子项时
        void List_ItemAdded(object sender, ControlEventArgs e)
        {
            RefreshListEmpty();
        }

        //当移除子项时
        void List_ItemRemove(object sender, ControlEventArgs e)
        {
            RefreshListEmpty();
        }

        //刷新
        public void RefreshListEmpty()
        {
            if (flowLayoutPanel1.Controls.Count > 0)
            {
                panel1.BackgroundImage = null;
            }
            else
            {
                panel1.BackgroundImage = emptyImg;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// panel1 hosts and clips flowLayoutPanel1, and the scrollbar is a hidden sibling on the
        /// right. Scrollbar progress changes go to vScrollBar_Scroll and wheel events on this
        /// control go to View_MouseWheel.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Usepanel));
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.panel1 = new Panel();
            this.myVScrollBar1 = new XScrollBar();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.flowLayoutPanel1.BackColor = Color.Transparent;
            this.flowLayoutPanel1.Location = new Point(3, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(125, 223);
            this.flowLayoutPanel1.TabIndex = 0;
            this.flowLayoutPanel1.SizeChanged += new EventHandler(this.flowLayoutPanel1_SizeChanged);
            // 
            // panel1
            // 
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.BackColor = Color.Transparent;
            this.panel1.Controls.Add(this.flowLayoutPanel1);
            this.panel1.Location = new Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(128, 229);
            this.panel1.TabIndex = 2;
            // 
            // myVScrollBar1
            // 
            this.myVScrollBar1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.myVScrollBar1.BackColor = Color.Transparent;
            this.myVScrollBar1.BackgroundImage = (Image)resources.GetObject("myVScrollBar1.BackgroundImage");
            this.myVScrollBar1.Cursor = Cursors.Hand;
            this.myVScrollBar1.Location = new Point(135, 0);
            this.myVScrollBar1.Name = "myVScrollBar1";
            this.myVScrollBar1.Size = new Size(10, 232);
            this.myVScrollBar1.TabIndex = 1;
            this.myVScrollBar1.Visible = false;
            this.myVScrollBar1.ScrollChangeListener += new XScrollBar.EventProgressHandler(this.vScrollBar_Scroll);
            // 
            // Usepanel
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.WhiteSmoke;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.myVScrollBar1);
            this.Name = "Usepanel";
            this.Size = new Size(147, 238);
            this.Load += new EventHandler(this.Usepanel_Load);
            this.SizeChanged += new EventHandler(this.Usepanel_SizeChanged);
            this.MouseWheel += new MouseEventHandler(this.View_MouseWheel);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Signature for CurrentStart and CurrentEnd; the argument is the item index reached in
        /// FillControlToPanel.
        /// </summary>
        public delegate void DelegateInt(int index);
        /// <summary>
        /// Parameterless signature used by HeaderRefresh and FooterRefresh.
        /// </summary>
        public delegate void EventScrollHandler();

    }
}
