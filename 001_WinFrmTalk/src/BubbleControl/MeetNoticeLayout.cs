/*
 * Paints the notice card of a scheduled meeting. SetContent stores the info and sets top to
 * TipHeight for a reminder or 0 otherwise. It also decides MeetStatus and sets the height, then
 * repaints. OnPaint draws the type icon, title, three text rows, a divider and an action line,
 * each offset by top. MeetStatus is readable from outside and picks the action line's text and
 * colour.
 */
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Meeting;

namespace WinFrmTalk.BubbleControl
{
    /// <summary>
    /// The body of a scheduled meeting's notice: the meeting's kind and subject, its time, host
    /// and attendees, and below a line what a click does ("join", "details", or expired). All is
    /// painted, so a click anywhere reaches the bubble. In a reminder (tip) the top 32 px stay
    /// free for the reminder line the bubble puts there.
    /// </summary>
    public class MeetNoticeLayout : UserControl
    {
        /// <summary>
        /// Free space kept above the card in a reminder; top holds either this or 0.
        /// </summary>
        private const int TipHeight = 32;
        /// <summary>
        /// Height of the card itself, so a reminder is 32 + 178 = 210 px high.
        /// </summary>
        private const int CardHeight = 178;
        private static readonly Font TitleFont = new Font("微软雅黑", 15F, FontStyle.Bold, GraphicsUnit.Pixel);
        private static readonly Font RowFont = new Font("微软雅黑", 13F, FontStyle.Regular, GraphicsUnit.Pixel);

        /// <summary>
        /// Stays null until SetContent runs; OnPaint draws nothing while it is null.
        /// </summary>
        private MeetInfoAdvance info;
        private int top;

        /// <summary>1: joinable (started, or a reminder of a coming one); 0: not started yet; 2: expired or cancelled.</summary>
        public int MeetStatus { get; private set; }

        public MeetNoticeLayout()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            BackColor = Color.White;
            Cursor = Cursors.Hand;
            Size = new Size(260, CardHeight);
        }

        public void SetContent(MeetInfoAdvance info, bool expired, bool tip)
        {
            this.info = info;
            top = tip ? TipHeight : 0;
            if (expired)
            {
                MeetStatus = 2;
            }
            else
            {
                // A reminder counts as joinable whatever the time. Otherwise startTime, in
                // milliseconds like CurrentTimeMillis, must have passed. A meeting starting one
                // minute from now gets 0 and the "view details" line.
                MeetStatus = tip || info.startTime <= TimeUtils.CurrentTimeMillis() ? 1 : 0;
            }
            Height = top + CardHeight;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (info == null)
            {
                return;
            }
            var g = e.Graphics;
            // Types 2, 3 and 4 have their own icons; any other value gets the video icon.
            Image icon = TypeIcon(info.type);
            g.DrawImage(icon, new Rectangle(12, top + 14, 28, 28));
            var gray = Color.FromArgb(136, 136, 136);
            var flags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
            TextRenderer.DrawText(g, info.title, TitleFont, new Rectangle(48, top + 12, Width - 60, 32), Color.FromArgb(51, 51, 51), flags);

            // Times are kept in milliseconds and divided by 1000 for FromatTime. The end is
            // appended only when endTime2 is positive, and then only as HH:mm.
            string time = TimeUtils.FromatTime(info.startTime / 1000, "yyyy-MM-dd HH:mm");
            if (info.endTime2 > 0)
            {
                time += " - " + TimeUtils.FromatTime(info.endTime2 / 1000, "HH:mm");
            }
            // Names are joined with "、"; a null list leaves the attendees row with only its label.
            string names = info.userNameList == null ? "" : string.Join("、", info.userNameList);
            string[] rows =
            {
                LanguageXmlUtils.GetValue("meet_time", "时间：") + time,
                LanguageXmlUtils.GetValue("meet_host", "发起人：") + info.userName,
                LanguageXmlUtils.GetValue("meet_members", "参会人：") + names,
            };
            // The rows sit 24 px apart from top + 52 (52, 76 and 100, each 22 high), so the last
            // ends at 122, above the divider at 134.
            for (int i = 0; i < rows.Length; i++)
            {
                TextRenderer.DrawText(g, rows[i], RowFont, new Rectangle(12, top + 52 + i * 24, Width - 24, 22), gray, flags);
            }
            using (var line = new Pen(Color.FromArgb(230, 232, 238)))
            {
                g.DrawLine(line, 12, top + 134, Width - 12, top + 134);
            }
            string action;
            Color color;
            // Expired is checked first, so a cancelled reminder still shows as expired even though
            // reminders would otherwise be joinable.
            if (MeetStatus == 2)
            {
                action = LanguageXmlUtils.GetValue("meet_expired", "会议已失效");
                color = Color.FromArgb(168, 168, 168);
            }
            else if (MeetStatus == 1)
            {
                action = LanguageXmlUtils.GetValue("join_meeting", "进入会议");
                color = Color.FromArgb(26, 173, 25);
            }
            else
            {
                action = LanguageXmlUtils.GetValue("view_details", "查看详情");
                color = Color.FromArgb(51, 51, 51);
            }
            // The action line fills from 135 to the card's bottom, 178 - 135 = 43 px, vertically
            // centred.
            TextRenderer.DrawText(g, action, RowFont, new Rectangle(12, top + 135, Width - 24, CardHeight - 135), color, flags);
        }

        /// <summary>
        /// Type 1 and any unknown value both fall to the default video icon.
        /// </summary>
        private static Image TypeIcon(int type)
        {
            switch (type)
            {
                case 2:
                    return Properties.Resources.ic_meet_item_audio;
                case 3:
                    return Properties.Resources.ic_meet_item_talk;
                case 4:
                    return Properties.Resources.ic_meet_item_class;
                default:
                    return Properties.Resources.ic_meet_item_video;
            }
        }
    }
}
