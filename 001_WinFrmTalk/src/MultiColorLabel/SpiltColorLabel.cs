/*
 * Lets a label show chosen character ranges of its text in another style by placing a child
 * SubLabel over it and clipping that child's Region to where those ranges are drawn. The extension
 * hooks the parent's font, text, size and paint events. Add, Remove and Clear edit a range list
 * that the overlay shares. Regions are measured at once when the parent has a handle and is
 * visible, and otherwise on its next Paint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace MultiColorLabel
{
	/// <summary>
	/// 分色标签
	/// </summary>
	public class SpiltColorLabel : Label
	{
		/// <summary>
		/// 获取分色标签区段扩展
		/// </summary>
		[Browsable(false)]
		public ColorLabelExtension ColorEx
		{
			get
			{
				return m_colorEx;
			}
		}

		private ColorLabelExtension m_colorEx;

		/// <summary>
		/// 实例化
		/// </summary>
		public SpiltColorLabel()
		{
			m_colorEx = new ColorLabelExtension(this);
		}
	}

	/// <summary>
	/// 分色标签扩展
	/// </summary>
	public class ColorLabelExtension
	{
		/// <summary>
		/// 父组件
		/// </summary>
		private Label m_parent;

		/// <summary>
		/// 覆盖在父组件上的带有分色显示的代理组件
		/// </summary>
		private SubLabel m_subLabel;

		/// <summary>
		/// 分色区段事件处理
		/// </summary>
		private RangeEvents m_rangeEvents;

		/// <summary>
		/// 获取分色区段事件处理
		/// </summary>
		public RangeEvents Events
		{
			get
			{
				return m_rangeEvents;
			}
		}

		/// <summary>
		/// 存放分色区段信息
		/// </summary>
		private List<Range> m_ranges = new List<Range>();

		/// <summary>
		/// 获取分色区段列表
		/// </summary>
		public System.Collections.IEnumerable Ranges
		{
			get
			{
				return m_ranges;
			}
		}

		/// <summary>
		/// 获取或设置区段文本下划线
		/// </summary>
		public bool UnderLine
		{
			get
			{
				// Only Underline and Strikeout survive the FontStyle setter, so these bits hold
				// the whole state of the two flags.
				return (m_rangeStyle & FontStyle.Underline) != 0;
			}
			set
			{
				this.FontStyle = value ? (this.FontStyle | FontStyle.Underline) : (this.FontStyle & ~FontStyle.Underline);
			}
		}

		/// <summary>
		/// 获取或设置区段文本删除线样式
		/// </summary>
		public bool Strikeout
		{
			get
			{
				return (m_rangeStyle & FontStyle.Strikeout) != 0;
			}
			set
			{
				this.FontStyle = value ? (this.FontStyle | FontStyle.Strikeout) : (this.FontStyle & ~FontStyle.Strikeout);
			}
		}

		/// <summary>
		/// 区段文字样式
		/// </summary>
		private FontStyle m_rangeStyle;

		/// <summary>
		/// 获取或设置区段文字样式
		/// </summary>
		private FontStyle FontStyle
		{
			get
			{
				return m_rangeStyle;
			}
			set
			{
				// Italic and Bold are masked out, so only the decorations reach the overlay font,
				// which is updated at once.
				m_rangeStyle = value & (~FontStyle.Italic) & (~FontStyle.Bold) & (~FontStyle.Regular);
				OnRangeFontStyleChanged();
			}
		}

		/// <summary>
		/// 实例化标签字段分色扩展
		/// </summary>
		/// <param name="parent">分色标签</param>
		public ColorLabelExtension(Label parent)
		{
			this.m_parent = parent;

			this.m_parent.FontChanged += new EventHandler(this.OnFontChanged);
			this.m_parent.TextChanged += new EventHandler(this.OnTextChanged);
			this.m_parent.SizeChanged += new EventHandler(this.OnSizeChanged);

			this.m_parent.Paint += new PaintEventHandler(OnPaint);

			m_rangeEvents = new RangeEvents(m_parent);
			// The overlay gets the same list instance, so ranges added later reach it without
			// copying.
			m_subLabel = new SubLabel(m_ranges, m_rangeEvents);
			m_parent.Controls.Add(m_subLabel);

			m_subLabel.SuspendLayout();
			m_subLabel.Cursor = Cursors.Hand;
			m_subLabel.Size = m_parent.Size;
			// An empty region hides the overlay until some range has been measured.
			m_subLabel.Region = new Region(new Rectangle(new Point(0, 0), new Size(0, 0)));
			m_subLabel.ResumeLayout();
		}

		/// <summary>
		/// 添加分色区段
		/// </summary>
		/// <param name="index">分色区段下标</param>
		/// <param name="length">分色区段长度</param>
		public Range Add(int index, int length)
		{
			// Only negative values are rejected; a range past the end of the text is still
			// accepted here.
			if (index < 0 || length < 0)
			{
				throw new IndexOutOfRangeException("下标或长度不能为负！");
			}

			Range r = new Range(index, length, m_parent.Text);
			r.ForeColor = m_parent.ForeColor;
			r.PressedColor = Color.Red;
			m_ranges.Add(r);
			OnRangeCountChanged();
			return r;
		}

		/// <summary>
		/// 移除区段标签
		/// </summary>
		public void Remove(Range r)
		{
			// Remeasures only if the range was actually in the list.
			if (m_ranges.Remove(r))
			{
				OnRangeCountChanged();
			}
		}

		/// <summary>
		/// 清空区段标记
		/// </summary>
		public void Clear()
		{
			// The count is read before clearing so that clearing an empty list causes no refresh.
			int count = m_ranges.Count;
			m_ranges.Clear();

			if (count > 0)
			{
				OnRangeCountChanged();
			}
		}

		private void OnRangeFontStyleChanged()
		{
			// The overlay keeps the parent's font and style and adds the range decorations; for
			// example, a bold parent with Underline set gives a bold, underlined overlay.
			m_subLabel.Font = new Font(m_parent.Font, m_parent.Font.Style | m_rangeStyle);
		}

		private void OnFontChanged(object sender, EventArgs e)
		{
			OnRangeFontStyleChanged();
		}

		private void OnTextChanged(object sender, EventArgs e)
		{
			// Each range gets the new text; the regions are remeasured on the parent's next paint.
			for (int i = 0; i < m_ranges.Count; i++)
			{
				m_ranges[i].ParentText = m_parent.Text;
			}
			m_subLabel.Text = m_parent.Text;
		}

		private void OnSizeChanged(object sender, EventArgs e)
		{
			// Equal sizes keep the overlay's region, measured in the parent's client area, lined
			// up with the parent's text.
			m_subLabel.Size = m_parent.Size;
		}

		private void OnPaint(object sender, PaintEventArgs e)
		{
			updateRangeData(e.Graphics);
		}

		/// <summary>
		/// The range count at the last measurement, so the empty case resets the overlay region
		/// once instead of on every paint.
		/// </summary>
		private int m_lastUpdateRangeCount;

		private void OnRangeCountChanged()
		{
			// CreateGraphics needs a handle, and an invisible parent gets remeasured when it next
			// paints.
			if (isParentVisualable())
			{
				updateRangeData();
			}
		}

		private bool isParentVisualable()
		{
			return m_parent.IsHandleCreated && m_parent.Visible;
		}

		private void updateRangeData()
		{
			Graphics g = m_parent.CreateGraphics();
			updateRangeData(g);
			g.Dispose();
		}

		private void updateRangeData(Graphics g)
		{
			if (m_ranges.Count < 1)
			{
				if (m_lastUpdateRangeCount > 0)
				{
					m_subLabel.Region = new Region(new Rectangle(new Point(0, 0), new Size(0, 0)));
					m_lastUpdateRangeCount = 0;
				}
				return;
			}

			RectangleF layoutRect = m_parent.ClientRectangle;
			CharacterRange[] ranges;

			//设置格式控制类
			StringFormat stringformat = new StringFormat();
			//ranges可以理解为把文章根据相应的类型分门别类放好，注意：StringFormat的stringAlignment类型
			//必需为StringAlignment.Near
			int rangeCount = m_ranges.Count;
			// Regions come back in the order of this array, which follows m_ranges, so regions[i]
			// belongs to m_ranges[i].
			ranges = m_ranges.ConvertAll(delegate (Range o) { return o.CRange; }).ToArray();

			stringformat.SetMeasurableCharacterRanges(ranges);

			//region可以理解为按类型区分区域，每个Range都会对应一个区域,与ranges是一一对应的
			Region[] regions = g.MeasureCharacterRanges(m_parent.Text, m_parent.Font, layoutRect, stringformat);

			for (int i = 0; i < rangeCount; i++)
			{
				m_ranges[i].Region = regions[i];
			}

			// The union of every range's area, so the overlay shows only where range text is
			// drawn.
			Region region = new Region(new Rectangle(new Point(0, 0), new Size(0, 0)));
			for (int i = 0; i < rangeCount; i++)
			{
				region.Union(regions[i]);
			}
			m_subLabel.Region = region;
			m_lastUpdateRangeCount = m_ranges.Count;
		}
	}
}
