/*
 * Fills a fixed-size details window for one drive entry. The constructor lays out the header, a
 * single-column row list and a hidden restore button once, and SetContentData refills the rows and
 * the restore button's visibility on each call. AddRow stacks a grey caption label over a darker
 * value label, and Time turns second timestamps into text. The restore click raises RestoreClick
 * before closing, so a handler can still read the entry id from the sender's AccessibleName.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using BaseControls;
using WinFrmTalk.Deskpan.Domain;
using WinFrmTalk.Deskpan.Items;

namespace WinFrmTalk.Deskpan.Pages
{
    /// <summary>
    /// The side panel with a drive entry's details: icon and name, then type, size, creator and
    /// upload time; for an entry of the recycle bin also who deleted it and when, and a "还原"
    /// (restore) button that raises RestoreClick with the panel as sender (its AccessibleName is
    /// the entry's id). The caller places and sizes it; it closes when it loses the focus.
    /// </summary>
    public class PanLayoutDetails : FrmSuspension
    {
        private readonly PictureBox ivIcon = new PictureBox();
        private readonly Label tvName = new Label();
        private readonly FlowLayoutPanel rows = new FlowLayoutPanel();
        private readonly ButtonEx btnRestore = new ButtonEx();

        public PanLayoutDetails()
        {
            IsClose = true;
            ControlBox = false;
            BackColor = Color.White;
            Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            ClientSize = new Size(260, 620);
            var title = new Label
            {
                Text = LanguageXmlUtils.GetValue("view_details", "详细信息", false),
                Font = new Font("微软雅黑", 14F, FontStyle.Bold, GraphicsUnit.Pixel),
                Bounds = new Rectangle(20, 14, 180, 26)
            };
            var close = new Label { Text = "×", Bounds = new Rectangle(222, 12, 24, 26), Cursor = Cursors.Hand, TextAlign = ContentAlignment.MiddleCenter };
            close.Click += (s, e) => Close();
            ivIcon.SetBounds(20, 58, 40, 40);
            ivIcon.SizeMode = PictureBoxSizeMode.Zoom;
            tvName.SetBounds(68, 58, 176, 40);
            tvName.Font = new Font("微软雅黑", 14F, FontStyle.Bold, GraphicsUnit.Pixel);
            tvName.AutoEllipsis = true;
            var line = new Label { BackColor = Color.FromArgb(235, 235, 235), Bounds = new Rectangle(20, 110, 220, 1) };
            rows.SetBounds(20, 122, 224, 400);
            rows.FlowDirection = FlowDirection.TopDown;
            // With wrapping off, the top-down flow keeps every label in one column inside the
            // 224-pixel-wide area instead of starting a second column.
            rows.WrapContents = false;
            btnRestore.Text = LanguageXmlUtils.GetValue("restore", "还原", false);
            // The y position comes from ClientSize set above (620 - 50 = 570), so this line must
            // stay after that assignment; the bottom anchor keeps the button near the bottom edge
            // if the window is resized.
            btnRestore.SetBounds(20, ClientSize.Height - 50, 220, 30);
            btnRestore.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
            btnRestore.Raduis = 4;
            btnRestore.FillColor = btnRestore.FrameColor = Color.FromArgb(49, 201, 49);
            btnRestore.EnterColor = Color.FromArgb(26, 173, 25);
            btnRestore.ForeColor = Color.White;
            btnRestore.Cursor = Cursors.Hand;
            btnRestore.Visible = false;
            btnRestore.Click += (s, e) =>
            {
                // Raised before Close so handlers get the panel with its AccessibleName still set
                // to the entry id.
                RestoreClick?.Invoke(this, EventArgs.Empty);
                Close();
            };
            Controls.AddRange(new Control[] { title, close, ivIcon, tvName, line, rows, btnRestore });
        }

        public event EventHandler RestoreClick;

        public void SetContentData(PanDataInfo data, bool fromRecycle)
        {
            AccessibleName = data.id;
            ivIcon.Image = PanItemFile.IconOf(data);
            tvName.Text = data.name;
            // Clearing first keeps a reused panel from appending the new entry's rows under the
            // previous entry's rows.
            rows.Controls.Clear();
            // Categories 1 and 3 count as folders, which get the folder type label and no size
            // row.
            bool folder = data.category == 1 || data.category == 3;
            // The ?? guards a null name. "report.pdf" gives ".pdf", which is shown as "PDF"; a
            // name without an extension falls back to the localized "file" label.
            string ext = Path.GetExtension(data.name ?? "");
            AddRow(LanguageXmlUtils.GetValue("type", "类型", false), folder ? LanguageXmlUtils.GetValue("folder", "文件夹", false)
                : UIUtils.IsNull(ext) ? LanguageXmlUtils.GetValue("file", "文件", false) : ext.TrimStart('.').ToUpperInvariant());
            if (!folder)
            {
                AddRow(LanguageXmlUtils.GetValue("file_size", "大小", false), PanUtils.Fromat(data.size));
            }
            AddRow(LanguageXmlUtils.GetValue("creator", "创建者", false), data.creatorName);
            AddRow(LanguageXmlUtils.GetValue("upload_time", "上传时间", false), Time(data.uploadTime));
            if (fromRecycle)
            {
                AddRow(LanguageXmlUtils.GetValue("deleted_by", "删除者", false), data.operateUserName);
                AddRow(LanguageXmlUtils.GetValue("delete_time", "删除时间", false), Time(data.operateTime));
            }
            // Set on every call, so a panel reused for a non-recycle entry hides the button again.
            btnRestore.Visible = fromRecycle;
        }

        private static string Time(long seconds)
        {
            // Zero or negative values mean no time, and the row's value is left empty.
            return seconds > 0 ? TimeUtils.FromatTime(seconds, "yyyy-MM-dd HH:mm") : "";
        }

        private void AddRow(string name, string value)
        {
            // Each field takes 20 + 6 + 20 = 46 pixels. The most rows this file adds is six
            // fields, a recycle-bin file, which is 276 pixels and fits the 400-pixel row area.
            rows.Controls.Add(new Label { Text = name, AutoSize = false, Size = new Size(220, 20), ForeColor = Color.FromArgb(150, 151, 153), Margin = new Padding(0, 6, 0, 0) });
            rows.Controls.Add(new Label { Text = value ?? "", AutoSize = false, Size = new Size(220, 20), ForeColor = Color.FromArgb(50, 50, 51), AutoEllipsis = true, Margin = Padding.Empty });
        }
    }
}
