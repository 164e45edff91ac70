/*
 * Implements a virtualized vertical list: a UserControl hosts one tall panel whose height is the
 * sum of all item heights and whose negative Y offset is the scroll position, next to a custom
 * XScrollBar driven by a 0 to 100 progress value. An IBaseAdapter supplies the item count,
 * measured heights and item controls, and three parallel per-index caches record each item's
 * measured height, whether its control exists, and the control itself. Wheel and scroll-bar input
 * move the panel, then FillControlToPanel creates controls only for items that intersect the
 * visible band and places each one at its accumulated height. The insert, remove, move and refresh
 * methods keep the caches, the panel height and the positions of already created controls in step
 * with adapter changes. SetAdapter or ClearList must run before the index-based methods, because
 * those read the caches that ClearList allocates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using WinFrmTalk;

namespace TestListView
{
    public partial class XListView : UserControl
    {
        /// <summary>
        /// Signature of the CurrentStart and CurrentEnd events, which FillControlToPanel raises
        /// with the first and the one-past-last item index it has walked for the current view.
        /// </summary>
        public delegate void DelegateInt(Int32 index);

        /// <summary>
        /// Scrolling content surface: item controls are its children and sit at absolute Y
        /// positions inside it, and scrolling moves the whole panel to a negative Y.
        /// </summary>
        public Panel panel1;

        /// <summary>
        /// Bar whose Value is a percentage (0 to 100) of the scrollable distance; the designer
        /// wires its ScrollChangeListener to vScrollBar_Scroll.
        /// </summary>
        public XScrollBar vScrollBar;

        /// <summary>
        /// Last positive control height seen by ViewHeight, returned whenever the current height is
        /// zero.
        /// </summary>
        private int lastXListHeight;

        /// <summary>
        /// Cached sum of all item heights; any value of zero or less makes GetListHeight recompute
        /// it, which is why InsertRange sets it to -1.
        /// </summary>
        private int total_height;

        //最后进入左右加载进行判断的进度值
        private int last_progress;

        /// <summary>
        /// Measured height plus adapter interval for each item index; 0 means not yet measured, so
        /// GetItemHeight asks the adapter again.
        /// </summary>
        private int[] mCacheHeight;

        /// <summary>
        /// Per-index flag where 1 means a control has been created and cached for that item;
        /// DataCreated reads it.
        /// </summary>
        private int[] mCacheCreated;

        /// <summary>
        /// Created item controls by index; a slot stays null until GetControlNullCreate builds that
        /// item.
        /// </summary>
        private Control[] mCacheControl;

        /// <summary>
        /// Source of item count, heights and controls; null until SetAdapter, and most public
        /// methods dereference it without a null check.
        /// </summary>
        private IBaseAdapter mAdapter;


        /// <summary>
        /// 是否正在加载数据
        /// </summary>
        public bool mLoading = false;


        /// <summary>
        /// When true, Load leaves the panel width unchanged instead of narrowing it for the scroll
        /// bar; HideScrollMode sets it.
        /// </summary>
        public bool hideScroll = false;
        /// <summary>
        /// mark 宽
        /// </summary>
        private int mark_width;
        /// <summary>
        /// mark 高度
        /// </summary>
        private int mark_height;
        /// <summary>
        /// mark张力
        /// </summary>
        private Brush mark_brush;

        /// <summary>
        /// Centers each watermark string on its anchor point; created lazily by DrawMark together
        /// with the font and brush.
        /// </summary>
        private StringFormat mark_format;

        /// <summary>
        /// Null until DrawMark first receives non-empty text; XListView_Paint only draws when
        /// mark_text is non-empty, which guarantees this has been created.
        /// </summary>
        private Font mark_font;

        /// <summary>
        /// Text tiled across the background by XListView_Paint; an empty or null value turns the
        /// watermark off.
        /// </summary>
        private string mark_text;

        /// <summary>
        /// 滚动到顶部时触发的刷新事件
        /// </summary>
        public event EventScrollHandler HeaderRefresh;
        /// <summary>
        /// 滚动到底部时触发的刷新事件
        /// </summary>
        public event EventScrollHandler FooterRefresh;
        /// <summary>
        /// Adds one extended window style bit to the base creation parameters; it is combined with
        /// OR so the styles the base class sets are kept.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }

        /// <summary>
        /// 获取控件可用高度
        /// </summary>
        /// <returns></returns>
        public Int32 ViewHeight
        {
            // A zero height would make the scroll math and fill loops see no visible band, so the
            // last positive height is reused in that case.
            get
            {
                if (this.Height > 0 )
                {
                    lastXListHeight = this.Height;
                    return this.Height;
                }
                return lastXListHeight;
            }

        }

        /// <summary>
        /// 当前滚动条进度
        /// </summary>
        public Int32 Progress
        {
            // Reads the bar's 0 to 100 value directly, so it reflects both user drags and
            // MoveScrollbar's SetProgress calls.
            get { return this.vScrollBar.Value; }
        }

        /// <summary>
        /// 列表项分组可用宽度属性
        /// <remarks>去除滚动条可用宽度</remarks>
        /// </summary>
        public Int32 ItemGroupWidth
        {
            // Width left for items once the scroll bar is excluded, whether or not the bar is
            // currently visible.
            get
            {
                return this.Width - this.vScrollBar.Width;
            }
        }

        /// <summary>
        /// 滚动条宽度
        /// </summary>
        public Int32 ScrollBarWidth
        {
            get { return vScrollBar.Width; }
            // Setting the width also shrinks the panel so items never sit under the bar.
            set { vScrollBar.Width = value;
                this.panel1.Width = this.Width - value;
            }
        }

        #region 构造函数
        public XListView()
        {
            // InitializeComponent must run first because the style calls below act on the control
            // once its child panel and scroll bar exist.
            InitializeComponent();
            SetStyle(ControlStyles.UserPaint, true); //用户控建如按钮未处理鼠标按下右键单机会闪烁
            SetStyle(ControlStyles.ResizeRedraw, true); //调整大小重绘
            SetStyle(ControlStyles.AllPaintingInWmPaint, true); // 忽略消息 WM_ERASEBKGND
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);//  双缓冲
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
        #endregion

        #region 事件处理
        /// <summary>
        /// Runs once on Load: pins the bar 2 pixels in from the right edge at full view height, and
        /// narrows the panel to make room for it unless hideScroll is set.
        /// </summary>
        private void XListView_Load(object sender, EventArgs e)
        {
            Int32 loc_x = this.Width - this.vScrollBar.Width - 2;  //滚动条位置
            Point p = this.vScrollBar.Location;
            p.X = loc_x; this.vScrollBar.Location = p;
            this.vScrollBar.Height = ViewHeight; 

            if (!hideScroll)
            {
                panel1.Width = this.Width - this.vScrollBar.Width;
            }

        }

        /// <summary>
        /// On resize the bar is moved flush to the right edge and the panel is widened to the full
        /// control width, then newly exposed rows are filled when an adapter exists.
        /// </summary>
        private void XListView_SizeChanged(object sender, EventArgs e)
        {
            this.vScrollBar.Height = ViewHeight;
            this.vScrollBar.Location = new Point(this.Width - vScrollBar.Width, 0);
            this.panel1.Width = this.Width;
            
            if(this.mAdapter != null)
            {
                this.FillControlToPanel();
            }
        }

        /// <summary>
        /// 隐藏滚动条
        /// </summary>
        public void HideScrollMode()
        {
            hideScroll = true;
            panel1.Width = this.Width;
            panel1.BringToFront();
        }

        /// <summary>
        /// 当滚动条滚动时，刷新界面
        /// </summary>
        private void vScrollBar_Scroll()
        {
            // The bar can report the same value repeatedly; skipping unchanged values avoids
            // moving the panel and refilling for nothing.
            if(this.vScrollBar.Value == this.last_progress)
            {
                return;
            }
            if (this.mAdapter == null || this.mAdapter.GetItemCount() == 0)
            {
                return;
            }
            // When the whole list fits in the view there is nothing to scroll, and maxScore below
            // would be negative.
            if(this.Height > GetListHeight())
            {
                return;
            }
            this.last_progress = this.vScrollBar.Value;
            // Converts progress to a panel offset. Example: list height 1000, view 400 gives
            // maxScore 600; progress 25 gives loc_y = -(25 / 100 * 600) = -150.
            float maxScore = GetListHeight() - this.Height;
            //获取当前移动的y坐标
            Int32 loc_y = Convert.ToInt32(last_progress / 100f * maxScore * -1);
            this.MovePanelLocation(loc_y);
            this.FillControlToPanel();
        }

        /// <summary>
        /// 滚轮滚动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void View_MouseWheel(object sender, MouseEventArgs e)
        {
            if (this.mAdapter == null || this.mAdapter.GetItemCount() == 0)
            {
                return;
            }
            // Shifting right by 2 divides the wheel delta by 4 with arithmetic sign kept: a notch
            // of 120 gives 30 pixels up, and -120 gives -30 pixels down.
            int offset = e.Delta >> 2;
            if (offset >= 0)
            {
                // Already at the top: no movement is possible, so only HeaderRefresh is raised.
                if (panel1.Location.Y == 0)
                {
                    //显示头部
                    if (this.HeaderRefresh != null)
                        this.Invoke(this.HeaderRefresh);
                    return;
                }
                else if (panel1.Location.Y > 0)
                {
                    // A positive panel Y means it has been pushed below the top; the offset is
                    // chosen so the move lands exactly at 0.
                    offset = -panel1.Location.Y;
                    //显示头部
                    if (this.HeaderRefresh != null)
                        this.Invoke(this.HeaderRefresh);
                }
                else if (Math.Abs(panel1.Location.Y) < offset)
                {
                    // Clamps an upward step so it stops at Y = 0 instead of overshooting.
                    offset = Math.Abs(panel1.Location.Y);
                }
            }
            else
            {
                // Downward scrolling is disabled when the list is shorter than the view.
                if (this.Height > GetListHeight())
                {
                    offset = 0;
                }
                else if (this.Height - this.GetListHeight() - offset > panel1.Location.Y)
                {
                    // Clamps a downward step to the bottom. Example: view 400, list 1000, panel Y
                    // -580, offset -30: 400 - 1000 + 30 = -570 > -580, so diff = 600 and offset =
                    // 580 - 600 = -20, landing at -600 exactly.
                    var diff = GetListHeight() - this.Height;
                    offset = Math.Abs(panel1.Location.Y) - diff;

                    if (this.FooterRefresh != null)
                        this.Invoke(this.FooterRefresh);
                }
            }

            // A zero step (top or bottom already reached, or short list) leaves the panel, bar and
            // created controls untouched.
            if (offset == 0)
            {
                return;
            }
            // Panel moves first, then the bar is derived from the new Y, so the bar mirrors the
            // final, possibly reset, position.
            MovePanelLocation(panel1.Location.Y + offset);
            this.MoveScrollbar(panel1.Location.Y);

            //填充数据
            FillControlToPanel();
        }

        private void View_MouseEnter(object sender, EventArgs e)
        {
            // Gives focus to the item child under the mouse so later wheel messages reach it; any
            // exception while assigning ActiveControl is ignored.
            try
            {
                this.ActiveControl = (Control)sender;
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// 移动Panel的位置
        /// </summary>
        /// <param name="location_y"></param>
        private void MovePanelLocation(Int32 location_y)
        {
            // Only an overshoot past the bottom is checked: when the negative offset plus the view
            // height exceeds the panel height, the offset resets to 0 (top). Example: panel 1000,
            // view 400, target -700 gives 1100 > 1000, so Y becomes 0.
            if (location_y < 0 && (Math.Abs(location_y) + this.Height) > panel1.Height)
            {
                location_y = 0;
            }

            Point p = panel1.Location;
            p.Y = location_y;
            panel1.Location = p;
        }

        /// <summary>
        /// Panel当前高度位置
        /// </summary>
        /// <returns></returns>
        public int ListPanelLocationY()
        {
            // Negative or zero while scrolled within range; its absolute value is the scroll
            // offset in pixels.
            return panel1.Location.Y;
        }


        /// <summary>
        /// 移动滚动条
        /// </summary>
        /// <param name="location_y"></param>
        private void MoveScrollbar(Int32 location_y)
        {
            // Inverse of the mapping in vScrollBar_Scroll. Example: list 1000, view 400 gives
            // xbarmove 600; Y -150 gives 150 / 600 * 100 = 25. With nothing to scroll the bar is
            // forced to 0.
            int xbarmove = GetListHeight() - ViewHeight;
            if (xbarmove <= 0) { this.vScrollBar.SetProgress(0); return; }
            Int32 amount = Convert.ToInt32((float)(Math.Abs(location_y)) / (float)(xbarmove) * 100);
            // The result is capped at 100 so a panel pushed past the bottom never drives the bar
            // beyond its range.
            amount = Math.Min(amount, 100);
            this.vScrollBar.SetProgress(amount);
        }

        /// <summary>
        /// 填充控件至Panel
        /// </summary>
        private void FillControlToPanel()
        {
            // ph is the running pixel height from the top of the list and start_index the item it
            // has reached; both are reused by the phases below.
            int ph = 0; int start_index = 0; Int32 panel_location_min_y;
            panel_location_min_y = Math.Abs(this.panel1.Location.Y);
            int maxIndex = this.mAdapter.GetItemCount();

            // Walks items until their accumulated height reaches the scroll offset. Example: all
            // heights 50, offset 120: ph goes 50, 100, 150 and stops with start_index 3, so ph is
            // the top of item 3 and item 2 (100 to 150) is the partially visible top row.
            while (ph < panel_location_min_y && start_index < this.mAdapter.GetItemCount())
            {
                ph += GetItemHeight(start_index++);
            }
            //通知适配器 当前显示子项开始下标
            if (CurrentStart != null)
            {
                if (this.IsHandleCreated)
                {
                    // Invoke needs a window handle; before the handle exists the call is routed
                    // through HttpUtils.Instance.MainInvoke instead.
                    this.Invoke(CurrentStart, start_index);
                }
                else
                {
                    HttpUtils.Instance.MainInvoke(CurrentStart, start_index);
                }
            }
            //向上
            if (start_index >= 1)
            {
                // The item just above start_index straddles the top edge of the view and the walk
                // skipped it, so it is created here separately.
                Int32 up_miss_index = start_index - 1; 
                if (!this.DataCreated(up_miss_index))
                {
                    Control crl = GetControlNullCreate(up_miss_index);
                    var crl_loc = crl.Location;
                    //确保修正面板位置
                    if (panel_location_min_y != Math.Abs(this.panel1.Location.Y))
                    {
                        ph = 0;
                        panel_location_min_y = Math.Abs(this.panel1.Location.Y);
                        //上一项存在，且纵坐标不为0
                        if (this.DataCreated(up_miss_index - 1) && Math.Abs(this.mCacheControl[up_miss_index - 1].Location.Y) > 0)
                        {
                            ph = GetItemHeight(up_miss_index) + GetItemHeight(up_miss_index - 1);
                            //从上一项的纵坐标开始计算
                            ph += Math.Abs(this.mCacheControl[up_miss_index - 1].Location.Y);
                        }
                        else
                        {
                            //便利加整控件的高度
                            for (int i = up_miss_index; i > -1; i-- )
                            {
                                ph += GetItemHeight(i);
                            }
                        }
                    }
                    // When the offset is not exactly the bottom scroll position,
                    // panel_location_min_y is set to that bottom position and ph is rebuilt the
                    // same way; the next loop compares it with the real offset again and
                    // recomputes on its first pass whenever they differ.
                    if(this.panel1.Height - this.Height != panel_location_min_y)
                    {
                        panel_location_min_y = this.panel1.Height - this.Height;
                        ph = 0;
                        //上一项存在，且纵坐标不为0
                        if (this.DataCreated(up_miss_index - 1) && Math.Abs(this.mCacheControl[up_miss_index - 1].Location.Y) > 0)
                        {
                            ph = GetItemHeight(up_miss_index) + GetItemHeight(up_miss_index - 1);
                            //从上一项的纵坐标开始计算
                            ph += Math.Abs(this.mCacheControl[up_miss_index - 1].Location.Y);
                        }
                        else
                        {
                            //便利加整控件的高度
                            for (int i = up_miss_index; i > -1; i--)
                            {
                                ph += GetItemHeight(i);
                            }
                        }
                    }
                    // ph holds the bottom edge of up_miss_index here, so subtracting its height
                    // gives its top. With the 50-pixel example, ph 150 places item 2 at Y 100.
                    crl_loc.Y = ph - GetItemHeight(up_miss_index);
                    crl.Location = crl_loc;
                    this.panel1.Controls.Add(crl);
                }
            }

            // Creates every not-yet-created item whose top lies above the bottom edge of the view,
            // advancing ph by each height so the next item is placed directly below.
            while (ph < (panel_location_min_y + this.Height) && start_index < this.mAdapter.GetItemCount())
            {
                if(panel_location_min_y != Math.Abs(this.panel1.Location.Y))
                {
                    ph = 0;
                    panel_location_min_y = Math.Abs(this.panel1.Location.Y);
                    //之前开始项不为0 并且项存在，值为0 相对关系，实际上开始指针为 index - 1
                    if (start_index > 0 && this.DataCreated(start_index - 1) && Math.Abs(this.mCacheControl[start_index - 1].Location.Y) > 0)
                    {
                        ph = GetItemHeight(start_index - 1);
                        //之前开始项不为0 并且项存在，值存在，想对关系，实际上开始指针为 index - 1
                        ph += Math.Abs(this.mCacheControl[start_index - 1].Location.Y);
                    }
                    else
                    {
                        //连接从开始项至最顶端
                        for (int i = start_index - 1; i > -1; i--)
                        {
                            ph += GetItemHeight(i);
                        }
                    }
                }
                // Items already created keep their existing position; only missing ones are built
                // and added, so controls are never duplicated in the panel.
                if (!this.DataCreated(start_index))
                {
                    Control crl = GetControlNullCreate(start_index);
                    Point loc = crl.Location;
                    loc.Y = ph;
                    crl.Location = loc;
                    this.panel1.Controls.Add(crl);
                }
                ph += GetItemHeight(start_index++);
            }

            //通知适配器 当前显示子项结束下标
            if (CurrentEnd != null)
            {
                if (this.IsHandleCreated)
                {
                    this.Invoke(CurrentEnd, start_index);
                }
                else
                {
                    HttpUtils.Instance.MainInvoke(CurrentEnd, start_index);
                }
            }
        }
       
        /// <summary>
        /// 计算列表的总高度值
        /// </summary>
        /// <returns></returns>
        public Int32 GetListHeight()
        {
            // A positive cached total is reused; an empty list yields 0 and is therefore recounted
            // on every call.
            if (total_height > 0)
            {
                return total_height;
            }
            total_height = 0;
            int item_count = this.mAdapter.GetItemCount();
            for (int i = 0; i < this.mAdapter.GetItemCount(); i++)
            {
                total_height += this.GetItemHeight(i);
            }
            return total_height;
        }

        /// <summary>
        /// 修改控件在Panel中的位置
        /// </summary>
        /// <param name="control"></param>
        /// <param name="loc_y"></param>
        private void ModifyLocation(Control control, Int32 loc_y)
        {
            var loc = control.Location;
            loc.Y = loc_y;
            control.Location = loc;
        }

        /// <summary>
        /// 获取下标的纵坐标值
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private Int32 GetIndexLocation(Int32 index)
        {
            // Top Y of an item, found by summing all heights above it, so it costs one cached
            // lookup per preceding item.
            Int32 loc = 0;
            for (int i = 0; i < index; i++)
            {
                loc += this.GetItemHeight(i);
            }
            return loc;
        }

        /// <summary>
        /// Recursively subscribes every descendant of an item control to View_MouseWheel, so wheel
        /// input over nested child controls still scrolls the list; the control passed in is only
        /// walked, not subscribed.
        /// </summary>
        private void AddCrlMouseWheel(Control crl)
        {
            foreach (Control c in crl.Controls)
            {
                if (c.Controls.Count > 0)
                {
                    AddCrlMouseWheel(c);
                }
                c.MouseWheel += new MouseEventHandler((object sender, MouseEventArgs ev) =>
                {
                    View_MouseWheel(sender, ev);
                });
            }
        }

        /// <summary>
        /// Same recursive walk as AddCrlMouseWheel, routing MouseEnter of every descendant to
        /// View_MouseEnter.
        /// </summary>
        private void AddCrlMouseEnter(Control crl)
        {
            foreach (Control c in crl.Controls)
            {
                if (c.Controls.Count > 0)
                {
                    AddCrlMouseEnter(c);
                }
                c.MouseEnter += new EventHandler((object sender, EventArgs e) =>
                {
                    View_MouseEnter(sender, e);
                });
            }
        }

        #endregion

        #region 自定义Listview对外接口
        /// <summary>
        /// With isNeedLoad false the adapter is only stored: caches are not rebuilt and nothing is
        /// shown until a later load call.
        /// </summary>
        public void SetAdapter(IBaseAdapter adapter, bool isNeedLoad = true)
        {
            this.mAdapter = adapter;

            if(adapter == null)
            {
                return;
            }
            if (!isNeedLoad)
            {
                return;
            }
            SuspendLayout();
            try
            {
                // Caches are rebuilt before positioning, because ShowRangeStart and ShowRangeEndEx
                // measure heights through them.
                this.ClearList();
                // The adapter's direction chooses the start position: true opens at the top, false
                // scrolls to the bottom.
                if (mAdapter.direction)
                    ShowRangeStart(0, 0);
                else
                    ShowRangeEndEx();
                this.FillControlToPanel();
            }
            catch (Exception e)
            {
                // A failure while loading is logged but not rethrown, so the panel height and bar
                // visibility below are still applied.
                LogUtils.Error("============================SetAdapterXListView============================\r\n" + e.Message);
            }
            ResumeLayout();
            // Panel height and bar visibility are set after ResumeLayout from the full measured
            // list height.
            this.panel1.Height = GetListHeight();
            this.vScrollBar.Visible = panel1.Height > ViewHeight;
        }

        /// <summary>
        /// Sizes the panel to the whole list and scrolls it to the bottom. Example: total 1000,
        /// view 400 gives offset 600 and panel Y -600; a total below the view height gives offset
        /// 0.
        /// </summary>
        private void ShowRangeEndEx()
        {

            if (this.mAdapter == null || this.mAdapter.GetItemCount() == 0)
            {
                return;
            }

            int height = 0;
            for (int i = 0; i < mAdapter.GetItemCount(); i++)
            {
                height += GetItemHeight(i);
            }

            this.panel1.Size = new Size(this.Width, height);

            int offset = height - ViewHeight;

            if (offset < 0)
            {
                offset = 0;
            }

            MovePanelLocation(-offset);
            MoveScrollbar(this.panel1.Location.Y);

        }
        /// <summary>
        /// 清除列表所有内容
        /// </summary>
        public void ClearList()
        {
            // Allocates fresh caches sized to the adapter's current count, resets the panel to
            // height 0 at Y 0, hides the bar and disposes the panel's child controls.
            if (this.mAdapter == null) { return; }

            Int32 item_count = this.mAdapter.GetItemCount();
            bool flag = false;
            // Helpers.ClearMemory is called only when a previous, non-empty cache existed, not on
            // the first load.
            if (this.mCacheHeight != null && this.mCacheHeight.Length > 0)
            {
                flag = true;  
            }
            this.mCacheHeight = new Int32[item_count];
            this.mCacheCreated = new Int32[item_count];
            this.mCacheControl = new Control[item_count];
            this.total_height = 0;
            this.panel1.Height = 0;
            this.vScrollBar.Visible = false;
            Point p = this.panel1.Location;
            p.Y = 0;
            this.panel1.Location = p;
            Helpers.DisposeCrl(this.panel1);
            if (flag)
            {
                Helpers.ClearMemory();
            }
        }

        /// <summary>
        /// 加载指定索引的控件
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Control GetItemControl(Int32 index)
        {
            // Returns the cached control or null; unlike GetControlNullCreate it never asks the
            // adapter to build one.
            if (index >= this.mAdapter.GetItemCount() || index < 0)
            {
                Console.WriteLine("xlistview GetItemControl  index " + index);
                return null;
            }
            if (this.mCacheControl[index] != null)
            {
                return this.mCacheControl[index];
            }
            return null;
        }


        /// <summary>
        /// Looks a control up by its Name among the panel's current children, so only items that
        /// are created and added can be found.
        /// </summary>
        public Control GetItemControl(string name)
        {
            if(this.mAdapter  == null || this.mAdapter.GetItemCount() <= 0 || UIUtils.IsNull(name))
            {
                Console.WriteLine("xlistview GetItemControl  index ");
                return null;
            }
            if(this.panel1.Controls.ContainsKey(name))
            {
                return this.panel1.Controls[name];
            }
            return null;
        }

        /// <summary>
        /// 加载指定索引的控件
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private Control GetControlNullCreate(Int32 index)
        {
            // The single place where item controls are built: the adapter creates the control,
            // wheel (and on Windows 7 mouse-enter) handlers are hooked, and the control is stored
            // with its created flag set to 1. It does not add the control to the panel; callers do
            // that after positioning it.
            if (index >= this.mAdapter.GetItemCount() || index < 0)
            {
                Console.WriteLine("xlistview GetControlNullCreate  index " + index);
                return null;
            }
            if (this.mCacheControl[index] != null)
            {
                return this.mCacheControl[index];
            }
            Control crl = this.mAdapter.OnCreateControl(index);

            if (Applicate.IsWin7System)
            {
                this.AddCrlMouseEnter(crl);
            }
            this.AddCrlMouseWheel(crl);
            this.mCacheControl[index] = crl;
            this.mCacheCreated[index] = 1;
            return crl;
        }

        /// <summary>
        /// 获取指定索引子项的高度
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Int32 GetItemHeight(Int32 index)
        {
            // Heights are measured once per index and cached; a measurement of 0 is not cached and
            // is asked for again on the next call.
            if (this.mCacheHeight[index] > 0)
            {
                return this.mCacheHeight[index];
            }

            // The adapter's interval is added to every item, so it acts as the gap below each row
            // and is part of every position sum.
            int height = this.mAdapter.OnMeasureHeight(index) + this.mAdapter.interval;
            this.mCacheHeight[index] = height;
            return height;
        }


        /// <summary>
        /// 判断指定索引对象是否加载
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public bool DataCreated(Int32 index)
        {
            // Out-of-range indexes report false, so callers can probe index - 1 at index 0 without
            // their own bounds check.
            if(index < 0 || index >= this.mCacheCreated.Length)
            {
                return false;
            }
            return this.mCacheCreated[index] == 1;
        }
        /// <summary>
        /// 插入一项
        /// </summary>
        /// <param name="index">插入的位置</param>
        /// <param name="isCreate">是否立即刷新</param>
        public void InsertItem(Int32 index, Boolean isCreate = true)
        {
            // The adapter must already contain the new item: the cache is grown to the adapter's
            // count and the empty slot at index is measured through the adapter.
            if(this.mAdapter == null)
            {
                Console.WriteLine("没有绑定适配器");
                return;
            }
            if (index >= this.mAdapter.GetItemCount() || index < 0)
            {
                Console.WriteLine("xlistview 调用插入方法不正确  index " + index);
                return;
            }
            this.SuspendLayout();
            try
            {
                var item_count = this.mAdapter.GetItemCount();
                // When the adapter grew by more than one item since the cache was built, the whole
                // range is handled by InsertRange instead.
                if (item_count - this.mCacheHeight.Length > 1)//超过 Listview 
                {
                    //此方法被调用之前，数据已发生变化
                    InsertRange(index);
                    return;
                }
                Int32[] newHide = new Int32[item_count];
                Int32[] newCreated = new Int32[item_count];
                Control[] newControl = new Control[item_count];
                int idx = 0;
                // Copies old entries, shifting those at or after index up by one. Example: cache
                // length 3, adapter 4, index 1: old 0 to 0, old 1 to 2, old 2 to 3, and slot 1
                // stays zero so its height is measured fresh.
                for (int i = 0; i < item_count - 1; i++)
                {
                    idx = i;
                    if (i >= index)
                    {
                        idx = i + 1;
                    }
                    newHide[idx] = this.mCacheHeight[i];
                    newCreated[idx] = this.mCacheCreated[i];
                    newControl[idx] = this.mCacheControl[i];
                }
                this.mCacheHeight = newHide;
                this.mCacheCreated = newCreated;
                this.mCacheControl = newControl;
                // The panel and cached total grow by the new item's height; the same height is
                // reused for both from the cache.
                this.panel1.Height += this.GetItemHeight(index);
                this.total_height += this.GetItemHeight(index);
                if (isCreate)
                {
                    // The new control goes at the summed height above it, and every already
                    // created control below is pushed to its new running top.
                    Int32 insert_loc_y = GetIndexLocation(index);
                    Control crl = GetControlNullCreate(index);
                    ModifyLocation(crl, insert_loc_y);
                    this.panel1.Controls.Add(crl);
                    insert_loc_y += this.GetItemHeight(index);

                    for (int i = index + 1; i < this.mAdapter.GetItemCount(); i++)
                    {
                        if (this.DataCreated(i))
                        {
                            Control item_crl = GetControlNullCreate(i);
                            this.ModifyLocation(item_crl, insert_loc_y);
                        }
                        insert_loc_y += this.GetItemHeight(i);
                    }
                }
                // Visibility and bar position are recomputed because the panel grew while its Y
                // stayed the same.
                this.vScrollBar.Visible = this.panel1.Height > ViewHeight;
                this.MoveScrollbar(this.panel1.Location.Y);
            }
            catch (Exception e)
            {
                LogHelper.log.Error("----列表容器插入子项出错，方法（InsertItem） : \n"+e.Message);
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// 数据批量插入
        /// </summary>
        /// <param name="index"></param>
        public void InsertRange(Int32 index)
        {
            if (index >= this.mAdapter.GetItemCount() || index < 0)
            {
                Console.WriteLine("xlistview 调用批量插入不正确  index " + index);
                return;
            }

            // With no cache yet there is nothing to shift, so a full SetAdapter load is done
            // instead.
            if(this.mCacheControl == null || this.mCacheControl.Length == 0)
            {
                this.SetAdapter(mAdapter, true);
                return;
            }
            this.SuspendLayout();
            try
            {
                var oldCount = this.mCacheCreated.Length;
                var item_count = this.mAdapter.GetItemCount();
                // diffCount is how many items the adapter gained since the cache was sized; zero
                // or fewer means nothing to insert.
                var diffCount = item_count - oldCount;
                if(diffCount <= 0)
                {
                    LogUtils.Log("数据没有发送改变");
                    return;
                }
                Int32[] newHide = new Int32[item_count];
                Int32[] newCreated = new Int32[item_count];
                Control[] newControl = new Control[item_count];

                // Entries before index are kept at their slots.
                for (int i = 0; i < index; i++)
                {
                    newHide[i] = this.mCacheHeight[i];
                    newCreated[i] = this.mCacheCreated[i];
                    newControl[i] = this.mCacheControl[i];
                }
                int diff_height = 0;
                // The new slots are measured straight from the adapter, and their summed height is
                // the distance everything below must move.
                for (int i = index; i < index + diffCount; i++)
                {
                    int height = this.mAdapter.OnMeasureHeight(i) + this.mAdapter.interval;
                    newHide[i] = height;
                    diff_height += height;
                }
                // Old entries from index onward move up by diffCount slots, and each created
                // control is pushed down by diff_height. Example: two new items of 60 and 40 give
                // diff_height 100, so a control at Y 300 moves to 400.
                for (int i = index + diffCount; i < item_count; i++)
                {
                    int oldIndex = i - diffCount;
                    newHide[i] = this.mCacheHeight[oldIndex];
                    newCreated[i] = this.mCacheCreated[oldIndex];//设置新下标值
                    Control crl = this.mCacheControl[oldIndex];

                    newControl[i] = crl;
                    if (crl != null)
                    {
                        this.ModifyLocation(crl, crl.Location.Y + diff_height);
                    }
                }
                this.mCacheHeight = newHide;
                this.mCacheCreated = newCreated;
                this.mCacheControl = newControl;

                // -1 fails the positive check in GetListHeight, forcing a full recount with the
                // new heights.
                this.total_height = -1;
                this.panel1.Height = this.GetListHeight();
                this.vScrollBar.Visible = this.panel1.Height > ViewHeight;
                // For inserts at index 1 or 2 the view scrolls so item diffCount is at the top;
                // for other indexes only the bar is resynced to the unchanged panel Y.
                if(index == 1 || index == 2)
                    ShowRangeStart(diffCount, 0); 
                else
                    MoveScrollbar(this.panel1.Location.Y);
                FillControlToPanel();
            }
            catch (Exception e)
            {
                LogUtils.Error("============================XListView============================\r\n" + e.Message);
                throw;
            }
            this.ResumeLayout();
        }


        /// <summary>
        /// 移除一项
        /// </summary>
        /// <param name="index"></param>
        public void RemoveItem(Int32 index)
        {
            // The adapter count must still include the removed item: the shift loop runs up to
            // that count, and the caches are trimmed by one slot at the end.
            if (index >= this.mAdapter.GetItemCount() || index < 0)
            {
                Console.WriteLine("xlistview 调用移除方法不正确  index " + index);
                return;
            }
            this.SuspendLayout();
            try
            {
                // Y of the removed item's top becomes the running position for the items that
                // slide up into its place.
                Int32 insert_loc_y = GetIndexLocation(index);  //之前子项位置
                if (this.DataCreated(index))
                {
                    Control crl = GetControlNullCreate(index);
                    this.panel1.Controls.Remove(crl);
                }

                // Each later entry moves down one slot and its control, if created, moves up to
                // the running position, so the gap closes.
                for (int i = index + 1; i < this.mAdapter.GetItemCount(); i++)
                {
                    if (this.DataCreated(i))
                    {
                        Control item_crl = GetControlNullCreate(i);
                        this.ModifyLocation(item_crl, insert_loc_y);
                    }
                    insert_loc_y += this.GetItemHeight(i);
                    this.mCacheHeight[i - 1] = this.mCacheHeight[i];
                    this.mCacheCreated[i - 1] = this.mCacheCreated[i];
                    this.mCacheControl[i - 1] = this.mCacheControl[i];
                }

                // After the loop the running position equals the new total height, so it serves as
                // both cached total and panel height.
                this.total_height = insert_loc_y;
                this.panel1.Height = insert_loc_y;
                this.vScrollBar.Visible = this.panel1.Height > ViewHeight;
                //开始布局调整
                if(this.panel1.Height > ViewHeight)
                {
                    if(this.panel1.Location.Y < 0)
                    {
                        //在移除相应的高度时，保持底部的位置不变
                        //计算出其差值 ： 当前高度值 - 总高度值 = 一个负数值
                        int diff = this.ViewHeight - this.panel1.Height;
                        //判断当前是否溢出总高度,移除子项一定导致 面板高度变小，其高度和Y坐标值作差后所得偏移值也应变小
                        if(diff > this.panel1.Location.Y)
                        {
                            this.MovePanelLocation(diff);
                            this.MoveScrollbar(this.panel1.Location.Y);
                        }
                    }
                }
                else
                {
                    //当小于可用高度时直接设为 0
                    if (this.panel1.Location.Y < 0)
                    {
                        this.MovePanelLocation(0);
                        this.MoveScrollbar(this.panel1.Location.Y);
                    }
                }
               
                //处理溢出高度问题
                int start_y = 0;
                int fill_index = 0;
                int start_ph = Math.Abs(this.panel1.Location.Y);
                
                // Same visible-band walk as FillControlToPanel, now over the shifted cache: first
                // skip to the top of the view, then create any missing items through its bottom
                // edge.
                while (start_y < start_ph && fill_index < this.mCacheHeight.Length)
                {
                    start_y += GetItemHeight(fill_index++);
                }
                while (start_y < start_ph + this.ViewHeight && fill_index < this.mCacheHeight.Length)
                {
                    if (!this.DataCreated(fill_index))
                    {
                        // Cache slots at or after the removed index hold the next adapter item, so
                        // the adapter index is one higher, capped at the adapter's last index.
                        int data_index = fill_index;
                        if (data_index >= index)
                        {
                            data_index++;
                            if (data_index >= this.mAdapter.GetItemCount())
                            {
                                data_index = this.mAdapter.GetItemCount() - 1;
                            }
                        }
                        Control crl = this.mAdapter.OnCreateControl(data_index);
                        this.mCacheControl[fill_index] = crl;
                        this.mCacheCreated[fill_index] = 1;
                        var crl_loc = crl.Location;
                        crl_loc.Y = start_y;
                        crl.Location = crl_loc;
                        this.panel1.Controls.Add(crl);
                    }
                    start_y += GetItemHeight(fill_index++);
                }

                //List数组类型转换
                this.mCacheHeight = Helpers.RemoveItem(this.mCacheHeight, this.mCacheHeight.Count() - 1);
                this.mCacheCreated = Helpers.RemoveItem(this.mCacheCreated, this.mCacheCreated.Count() - 1);
                this.mCacheControl = Helpers.RemoveItem(this.mCacheControl, this.mCacheControl.Count() - 1);
            }
            catch (Exception e)
            {
                LogUtils.Error("============================XListView============================\r\n" + e.Message);
                throw;
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// 批量删除子项
        /// </summary>
        /// <param name="index"></param>
        /// <param name="count"></param>
        public void DeleteRange(Int32 index, Int32 count)
        {
            // Only ranges inside the cache pass: index + count must not exceed the cache length.
            if (index + count > this.mCacheCreated.Length || index < 0)
            {
                Console.WriteLine("xlistview 调用批量删除不正确  count:, index:  " + count, this.mCacheCreated.Length, index);
                return;
            }
            this.SuspendLayout();
            try
            {
                // Controls of the deleted range that exist are taken out of the panel before the
                // cache entries are overwritten.
                for (int i = index; i < count + index; i++)
                {
                    if (this.DataCreated(i))
                    {
                        Control crl = GetControlNullCreate(i);
                        this.panel1.Controls.Remove(crl);
                    }
                }

                Int32 loc_y = this.GetIndexLocation(index);
                // Entries after the range move down by count slots and their controls move up to
                // the running Y, which ends as the new total height.
                for (int i = index + count; i < this.mCacheCreated.Length; i++)
                {

                    if (this.DataCreated(i))
                    {
                        Control crl = GetControlNullCreate(i);
                        ModifyLocation(crl, loc_y);
                    }
                    loc_y += GetItemHeight(i);
                    this.mCacheHeight[i - count] = this.mCacheHeight[i];
                    this.mCacheCreated[i - count] = this.mCacheCreated[i];
                    this.mCacheControl[i - count] = this.mCacheControl[i];

                }

                // The shifted caches still have count stale tail slots; copying into arrays of the
                // new length drops them.
                var newCount = this.mCacheCreated.Length - count;
                Int32[] newHide = new Int32[newCount];
                Int32[] newCreated = new Int32[newCount];
                Control[] newControl = new Control[newCount];
                for (int i = 0; i < newCount; i++)
                {
                    newHide[i] = this.mCacheHeight[i];
                    newCreated[i] = this.mCacheCreated[i];
                    newControl[i] = this.mCacheControl[i];
                }
                this.mCacheHeight = newHide;
                this.mCacheCreated = newCreated;
                this.mCacheControl = newControl;

                this.total_height = loc_y;
                this.panel1.Height = loc_y;
                this.vScrollBar.Visible = this.panel1.Height > ViewHeight;

                //处理溢出高度问题
                loc_y = 0;
                // index is reused as the fill cursor; the two loops skip to the view's top and
                // then create missing controls through its bottom edge.
                index = 0;
                int start_ph = Math.Abs(this.panel1.Location.Y);
                while (loc_y < start_ph && index < this.mCacheHeight.Length)
                {
                    loc_y += GetItemHeight(index++);
                }
                while (loc_y < start_ph + this.ViewHeight && index < this.mCacheHeight.Length)
                {
                    if (!this.DataCreated(index))
                    {
                        Control crl = GetControlNullCreate(index);
                        var crl_loc = crl.Location;
                        crl_loc.Y = loc_y;
                        crl.Location = crl_loc;
                        this.panel1.Controls.Add(crl);
                    }
                    loc_y += GetItemHeight(index++);
                }
            }
            catch (Exception e)
            {
                LogUtils.Error("============================XListView============================\r\n"+e.Message);
                throw;
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// 刷新一项
        /// </summary>
        /// <param name="index"></param>
        public void RefreshItem(Int32 index)
        {
            if (index >= this.mAdapter.GetItemCount() || index < 0)
            {
                Console.WriteLine("xlistview 调用刷新方法不正确  index " + index);
                return;
            }

            // Zeroing the cached height forces a fresh measurement; the difference is how far
            // later items must move. Example: old 60, new 80 gives diff_height 20.
            int old_height = GetItemHeight(index);
            this.mCacheHeight[index] = 0;
            int diff_height = GetItemHeight(index) - old_height;
            if (this.DataCreated(index))
            {
              
                // The old control is removed and disposed and its slot cleared, so
                // GetControlNullCreate builds a replacement, which is placed at the same Y.
                Control crl = GetControlNullCreate(index);
                var location_y = crl.Location.Y;
                this.panel1.Controls.Remove(crl);
                crl.Dispose();
                crl = null;
                this.mCacheControl[index] = null;
                //最重要的一步
                crl = GetControlNullCreate(index);
                ModifyLocation(crl, location_y);
                this.panel1.Controls.Add(crl);
            }
            this.panel1.Height += diff_height;
            this.total_height += diff_height;
            // Every created control below the refreshed item shifts by the height difference;
            // items not yet created are placed correctly when filled later.
            for (int i = index + 1; i < this.mAdapter.GetItemCount(); i++)
            {
                if (this.DataCreated(i))
                {
                    Control crl = GetControlNullCreate(i);
                    ModifyLocation(crl, crl.Location.Y + diff_height);
                }
            }
        }
        /// <summary>
        /// （高度差问题）
        /// </summary>
        /// <param name="index"></param>
        /// <param name="diff"></param>
        public Control ModifyItem(Int32 index, Int32 diff)
        {
            if (index >= this.mAdapter.GetItemCount() || index < 0)
            {
                Console.WriteLine("xlistview 调用刷新方法不正确  index " + index);
                return null;
            }

            // Applies a caller-supplied height change without asking the adapter to measure again,
            // then shifts panel, total and created controls below by diff; returns the item's
            // cached control or null if none was created.
            var old_height = this.mCacheHeight[index];
            this.mCacheHeight[index] = old_height + diff;
            this.panel1.Height += diff;
            this.total_height += diff;
            for (int i = index + 1; i < this.mAdapter.GetItemCount(); i++)
            {
                if (this.DataCreated(i))
                {
                    Control crl = GetControlNullCreate(i);
                    ModifyLocation(crl, crl.Location.Y + diff);
                }
            }
            return this.mCacheControl[index];
        }

        /// <summary>
        /// 移动Item
        /// </summary>
        /// <param name="fromIndex"></param>
        /// <param name="toIndex"></param>
        public void MoveItem(Int32 fromIndex, Int32 toIndex)
        {
            if (fromIndex == toIndex)
            {
                return;
            }
            if (fromIndex >= this.mAdapter.GetItemCount() || fromIndex < 0)
            {
                Console.WriteLine("xlistview 调用移动方法不正确  fromIndex " + fromIndex);
                return;
            }
            if (toIndex >= this.mAdapter.GetItemCount() || toIndex < 0)
            {
                Console.WriteLine("xlistview 调用移动方法不正确  toIndex " + toIndex);
                return;
            }

            // Estimated first visible index minus one; if that item lacks a control it is created
            // at its computed Y before the move.
            int start_index = GetShowStartIndex() - 1;  //增加了容错;
            if (start_index >= 0 && !this.DataCreated(start_index))
            {
                Int32 loc_y = GetIndexLocation(start_index);
                Control crl = GetControlNullCreate(start_index);  //容错处理，确保空间可用性
                ModifyLocation(crl, loc_y);
                this.panel1.Controls.Add(crl);
            }

            // Pixel tops of the source and target slots are taken before any cache entry moves.
            Int32 fromHeight = GetIndexLocation(fromIndex);
            Int32 toHeight = GetIndexLocation(toIndex);
            Int32 iHide = GetItemHeight(fromIndex);

            if (!this.DataCreated(fromIndex))
            {
                Control crl = GetControlNullCreate(fromIndex);  //容错处理，确保空间可用性
                ModifyLocation(crl, toHeight);
                this.panel1.Controls.Add(crl);
            }

            Control item = GetControlNullCreate(fromIndex);
            ModifyLocation(item, toHeight);
            // Example, all heights 50, move 1 to 3: items 2 and 3 go to Y 50 and 100 and move up
            // one slot, and the moved item goes to Y 150 as slot 3.
            if (fromIndex < toIndex)
            {
                //向下
                int end_index = GetShowEndIndex();
                for (int i = fromIndex + 1; i <= toIndex; i++)
                {
                    if (this.DataCreated(i))
                    {
                        Control crl = GetControlNullCreate(i);
                        ModifyLocation(crl, fromHeight);
                    }
                    else if( i == end_index)
                    {
                        Control crl = GetControlNullCreate(i);  //容错处理，确保空间可用性
                        ModifyLocation(crl, fromHeight);
                        this.panel1.Controls.Add(crl);
                    }
                   
                    fromHeight += GetItemHeight(i);
                    this.mCacheHeight[i - 1] = this.mCacheHeight[i];
                    this.mCacheCreated[i - 1] = this.mCacheCreated[i];
                    this.mCacheControl[i - 1] = this.mCacheControl[i];
                }
            }
            else
            {
                //向上
                for (int i = fromIndex - 1; i >= toIndex; i--)
                {
                    if (this.DataCreated(i))
                    {
                        Control crl = GetControlNullCreate(i);
                        ModifyLocation(crl, fromHeight);
                    }
                    fromHeight -= GetItemHeight(i);
                    this.mCacheHeight[i + 1] = this.mCacheHeight[i];
                    this.mCacheCreated[i + 1] = this.mCacheCreated[i];
                    this.mCacheControl[i + 1] = this.mCacheControl[i];
                }
            }
            // The moved item's saved height and control fill the target slot, which is always
            // marked created.
            this.mCacheHeight[toIndex] = iHide;
            this.mCacheCreated[toIndex] = 1;
            this.mCacheControl[toIndex] = item;
        }

        /// <summary>
        /// 直接显示指定范围的数据
        /// </summary>
        /// <param name="start_index"></param>
        /// <param name="offset"></param>
        public void ShowRangeStart(Int32 start_index, Int32 offset, Boolean isFillCrl = false)
        {
            if (start_index >= this.mAdapter.GetItemCount() || start_index < 0)
            {
                Console.WriteLine("xlistview ShowRangeStart  index " + start_index);
                return;
            }

            // Target offset is the summed height above start_index plus the extra offset, capped
            // at the largest scroll so the last item stays in view. Example: heights 50, start 4,
            // offset 10 gives 210; with list 1000 and view 400 the cap is 600.
            Int32 to_height = offset;
            for (int i = 0; i < start_index; i++)
            {
                to_height += GetItemHeight(i);
            }
            //确保最后一项处于显示范围中
            int max_miss = GetListHeight() - ViewHeight;
            if (max_miss > 0 && to_height > max_miss)
            {
                to_height = max_miss;
            }

            MovePanelLocation(-to_height);
            MoveScrollbar(this.panel1.Location.Y);
            if (isFillCrl)
            {
                int c_height = 0;
                // Sums the heights of created controls from start_index on; FillControlToPanel
                // runs when these do not cover the view, when the start item has no control, or
                // when start_index is 0.
                for (int i = start_index; i < this.mCacheControl.Length; i++)
                {
                    if (this.mCacheCreated[i] == 1)
                    {
                        c_height += this.mCacheControl[i].Height;
                    }
                }
                if (this.ViewHeight > c_height || this.mCacheCreated[start_index] != 1 || start_index < 1)
                {
                    FillControlToPanel();
                }
            }
        }
        /// <summary>
        /// 直接显示指定范围的数据
        /// </summary>
        /// <param name="end_index"></param>
        /// <param name="offset"></param>
        public void ShowRangeEnd(Int32 end_index, Int32 offset, Boolean isFillCrl = false)
        {
            this.SuspendLayout();
            try
            {
                if (end_index >= this.mAdapter.GetItemCount() || end_index < 0)
                {
                    Console.WriteLine("xlistview ShowRangeEnd  index " + end_index);
                    return;
                }
                // Offset that puts the bottom of end_index at the bottom of the view. Example:
                // heights 50, end 9: 500 - 400 = 100, so the panel moves to -100; a result of 0 or
                // less keeps the panel at the top.
                Int32 to_height = offset - ViewHeight;
                for (int i = 0; i <= end_index; i++)
                {
                    to_height += GetItemHeight(i);
                }
                if (to_height <= 0)
                {
                    to_height = 0;
                }
                else
                {
                    to_height *= -1;
                }
                this.MovePanelLocation(to_height);
                MoveScrollbar(this.panel1.Location.Y);

                if (isFillCrl)
                {
                    int c_height = 0;
                    // Adds up heights of controls whose Y is at or below the distance between
                    // panel height and view height; the panel is refilled when they are shorter
                    // than the view or end_index has no control.
                    int can_invoke_height = Math.Abs(this.panel1.Height - this.ViewHeight);
                    foreach (Control crl in this.panel1.Controls)
                    {
                        if (crl.Location.Y >= can_invoke_height)
                        {
                            c_height += crl.Height;
                        }
                    }
                    if (this.ViewHeight > c_height || this.mCacheCreated[end_index] != 1)//做容错处理
                    {
                        //填充空控件
                        FillControlToPanel();
                    }
                }
            }
            catch (Exception e)
            {
                LogUtils.Error("============================XListView============================\r\n"+e.Message);
                throw;
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// 获取显示在最顶部的下标
        /// </summary>
        public Int32 GetShowStartIndex()
        {
            // Divides the scroll offset by item 0's height, so it is exact only when all items
            // share that height. Example: offset 230 with 50-pixel items gives 4.
            Int32 item_height = GetItemHeight(0);
            return Math.Abs(this.panel1.Location.Y) / item_height;
        }

        /// <summary>
        /// 获取显示在最底部的下标
        /// </summary>
        public Int32 GetShowEndIndex()
        {
            // Same estimate for the bottom edge. Example: offset 230, view 400, item height 50
            // gives 630 / 50 = 12.
            Int32 item_height = GetItemHeight(0);
            return (Math.Abs(this.panel1.Location.Y) + this.ViewHeight) / item_height;
        }

        /// <summary>
        /// 获取可显示的开始和结束下标
        /// </summary>
        /// <param name="startIndex"></param>
        /// <param name="endIndex"></param>
        /// <returns></returns>
        public bool GetShowRangeIndex(ref int startIndex, ref int endIndex)
        {
            // startIndex and endIndex are only written while they are negative, so callers must
            // pass negatives. startIndex becomes the first item whose bottom reaches the view's
            // top; endIndex the first item whose top reaches the view's bottom, or the last index
            // if none does.
            if (this.mCacheCreated.Length != 0)
            {
                int load_height = 0;
                //算出顶部有多少个子项不被显示
                load_height = 0;
                Int32 start_loc_y = Math.Abs(this.panel1.Location.Y);
                Int32 end_loc_y = start_loc_y + this.ViewHeight;
                //算出底部有多少个子项不被显示
                int count = this.mAdapter.GetItemCount();
                for (int i = 0; i < count; i++)
                {
                    Int32 item_height = this.GetItemHeight(i);
                    if (item_height + load_height >= start_loc_y && startIndex < 0)
                    {
                        startIndex = i;
                    }
                    if (load_height >= end_loc_y && endIndex < 0)
                    {
                        endIndex = i;
                        break;
                    }
                    load_height += item_height;
                }

                if (load_height == end_loc_y && endIndex < 0)
                {
                    endIndex = count - 1;
                }
                if(endIndex < 0)
                {
                    endIndex = count - 1;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 刷新当前界面可显示的空白控件
        /// </summary>
        public void RefreshFillControl()
        {
            this.FillControlToPanel();
        }

        /// <summary>
        /// 给指定控件添加滚轮滚动事件
        /// </summary>
        /// <param name="crl"></param>
        public void AddMouseWheelToCrl(Control crl)
        {
            // Lets an external control route its wheel input to this list's scrolling logic.
            crl.MouseWheel += new MouseEventHandler(View_MouseWheel);
        }
        #endregion

        /// <summary>
        /// 刷新事件委托
        /// </summary>
        public delegate void EventScrollHandler();
        #region 绘制背景水印
        /// <summary>
        /// 绘制水印
        /// </summary>
        /// <param name="text"></param>
        public void DrawMark(string text)
        {
            // Font, brush, format and tile size are created only on the first call with non-empty
            // text; later calls change only the text before repainting.
            if (!UIUtils.IsNull(text) && this.mark_font == null)
            {
                this.mark_font = new Font("微软雅黑", 15f);
                this.mark_brush = new SolidBrush(Color.FromArgb(217, 217, 217));
                this.mark_format = new StringFormat();
                this.mark_format.Alignment = StringAlignment.Center;
                this.mark_format.LineAlignment = StringAlignment.Center;
                this.mark_width = 300;
                this.mark_height = 100;
            }
            this.mark_text = text;
            this.Refresh();
        }

        private void DrawBackString(Graphics _graphics, string s, Font font, Brush brush, PointF point, StringFormat format, float angle)
        {
            // Saves the current transform, rotates around the draw point, draws, then restores the
            // saved transform so later drawing is not rotated.
            System.Drawing.Drawing2D.Matrix transform = _graphics.Transform;
            System.Drawing.Drawing2D.Matrix matrix = _graphics.Transform;
            matrix.RotateAt(angle, point);
            _graphics.Transform = matrix;
            _graphics.DrawString(s, font, brush, point, format);
            _graphics.Transform = transform;
        }

        /// <summary>
        /// 当前位于显示开始下标时，通知适配器，当前位于可显示开始下标，可在该方法中填充数据
        /// </summary>
        public event DelegateInt CurrentStart;

        /// <summary>
        /// 当前位于显示位置时，结束下标时，可在该方法中填充新数据
        /// </summary>
        public event DelegateInt CurrentEnd;

        #endregion

        #region 刷新控件方法
        /// <summary>
        /// Rebuilds all caches from the adapter while keeping the scroll position: ClearList resets
        /// the panel to Y 0, so the old Y is saved and put back before refilling.
        /// </summary>
        public void RefreshItemEnd()
        {
            this.SuspendLayout();
            try
            {
                if(this.mAdapter == null)
                {
                    return;
                }
                int old_loc = this.panel1.Location.Y;
                this.ClearList();
                int height = this.GetListHeight();
                this.panel1.Height = height;
                var pPoint = this.panel1.Location;
                pPoint.Y = old_loc;
                this.panel1.Location = pPoint;
                this.FillControlToPanel();
            }
            catch (Exception e)
            {
                LogUtils.Error("============================SetAdapterXListView============================\r\n" + e.Message);
                
            }
            ResumeLayout();
            // Set again after ResumeLayout, so panel height and bar visibility match the list even
            // if the rebuild above threw and was logged.
            this.panel1.Height = GetListHeight();
            this.vScrollBar.Visible = panel1.Height > ViewHeight;
        }

        #endregion

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }
        /// <summary>
        /// 是否已经赋予Adapter  false 未被赋予  true 已经获取得Adapter 实例
        /// </summary>
        /// <returns></returns>
        public bool isSetAdapter()
        {
            if(this.mAdapter == null)
            {
                return false;
            }
            return true;
        }

        private void XListView_Paint(object sender, PaintEventArgs e)
        {
            if(!UIUtils.IsNull(this.mark_text))
            {
                // Tiles the watermark in cells of mark_width by mark_height, one extra row and
                // column past the edges. Example: view 250 gives rows 0 to 2.
                for (int v = 0; v <= this.ViewHeight/this.mark_height; v++)
                {
                    for (int w = 0; w <= this.Width / this.mark_width; w++)
                    {
                        // Odd rows start half a cell to the right (150 pixels with the 300 width),
                        // giving a staggered pattern; every string is drawn rotated by -14
                        // degrees.
                        Int32 half_pos = Convert.ToInt32((v % 2) * 0.5f * this.mark_width);
                        DrawBackString(e.Graphics, this.mark_text, this.mark_font, this.mark_brush, new PointF(w * this.mark_width + half_pos, v * mark_height), this.mark_format, -14);
                    }
                }
            }
        }
    }
}
