using System;
using System.Drawing;
using System.Windows.Forms;
using BaseControls;

namespace WinFrmTalk.Meeting
{
    /// <summary>
    /// Date and time picker of a scheduled meeting: day, hour and minute, and OK. OK raises
    /// DateSelected with the picker's Name and the chosen time (Unix seconds) and closes; losing
    /// focus closes it too. SelectionTime (Unix seconds) is the time it starts on.
    /// </summary>
    public class FrmTimeSelect : FrmSuspension
    {
        private readonly DateTimePicker picker;

        public event Action<string, long> DateSelected;

        public long SelectionTime
        {
            get
            {
                DateTime value = picker.Value;
                DateTime local = new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, 0, DateTimeKind.Local);
                return new DateTimeOffset(local).ToUnixTimeSeconds();
            }
            set
            {
                picker.Value = DateTimeOffset.FromUnixTimeSeconds(value).LocalDateTime;
            }
        }

        public FrmTimeSelect()
        {
            BackColor = Color.White;
            IsClose = true;
            ClientSize = new Size(290, 52);
            picker = new DateTimePicker
            {
                Bounds = new Rectangle(10, 12, 180, 28),
                Format = DateTimePickerFormat.Custom,
                CustomFormat = "yyyy-MM-dd HH:mm",
                ShowUpDown = true,
                Font = Applicate.myFont
            };
            var btnOk = new ButtonEx
            {
                Text = LanguageXmlUtils.GetValue("btn_ok", "确定"),
                Bounds = new Rectangle(204, 12, 72, 28),
                FillColor = Color.FromArgb(49, 201, 49),
                FrameColor = Color.FromArgb(49, 201, 49),
                ForeColor = Color.White,
                Raduis = 3,
                Cursor = Cursors.Hand
            };
            btnOk.Click += BtnOk_Click;
            Controls.Add(picker);
            Controls.Add(btnOk);
            SelectionTime = TimeUtils.GetIntegerTime();
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            long time = SelectionTime;
            Closesing = true;
            Close();
            DateSelected?.Invoke(Name, time);
        }
    }
}
