// Stand-in for the map of the online map service (which can't be had here): the position to send is
// typed or confirmed in plain fields (latitude, longitude, address), filled with the position the
// program last located (LocationHelper); no map tiles.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using WinFrmTalk.Helper;

namespace WinFrmTalk.View
{
    /// <summary>
    /// Send a position: one window at a time (CreateInstrance); "发送" hands (latitude, longitude,
    /// address) to the callback of InitMapData and closes.
    /// </summary>
    public class FrmSedLocation : FrmBase
    {
        private readonly TextBox txtLat = new TextBox(), txtLng = new TextBox(), txtAddress = new TextBox();
        private Action<double, double, string> onSend;

        public static FrmSedLocation CreateInstrance()
        {
            FrmSedLocation window = Applicate.GetWindow<FrmSedLocation>() ?? new FrmSedLocation();
            Applicate.FormShow(window);
            return window;
        }

        private FrmSedLocation()
        {
            Text = LanguageXmlUtils.GetValue("btn_send_position", "发送位置");
            AddPositionFields(this, txtLat, txtLng, txtAddress);
            var send = new Button { Text = LanguageXmlUtils.GetValue("btn_send", "发送"), Bounds = new Rectangle(236, 128, 90, 30) };
            send.Click += (s, e) =>
            {
                if (ReadPosition(this, txtLat, txtLng, out double lat, out double lng))
                {
                    Close();
                    onSend?.Invoke(lat, lng, txtAddress.Text.Trim());
                }
            };
            Controls.Add(send);
            AcceptButton = send;
        }

        /// <summary>callback(latitude, longitude, address) runs when the user sends.</summary>
        public void InitMapData(Action<double, double, string> callback)
        {
            onSend = callback;
        }

        /// <summary>The three fields of a position, filled with the last located one; the window is sized for them.</summary>
        internal static void AddPositionFields(Form form, TextBox lat, TextBox lng, TextBox address)
        {
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.BackColor = Color.White;
            form.ClientSize = new Size(340, 170);
            LocationHelper here = LocationHelper.Instance;
            lat.Text = here.Latitude.ToString("0.######", CultureInfo.InvariantCulture);
            lng.Text = here.Longitude.ToString("0.######", CultureInfo.InvariantCulture);
            address.Text = (here.Province ?? "") + (here.City ?? "");
            string[] titles = { LanguageXmlUtils.GetValue("latitude", "纬度"), LanguageXmlUtils.GetValue("longitude", "经度"), LanguageXmlUtils.GetValue("address", "地址") };
            TextBox[] boxes = { lat, lng, address };
            for (int i = 0; i < 3; i++)
            {
                form.Controls.Add(new Label { Text = titles[i], Bounds = new Rectangle(14, 18 + i * 36, 60, 24), TextAlign = ContentAlignment.MiddleLeft });
                boxes[i].Bounds = new Rectangle(80, 18 + i * 36, 246, 24);
                form.Controls.Add(boxes[i]);
            }
        }

        /// <summary>Reads latitude and longitude; a bad number is told on the window and gives false.</summary>
        internal static bool ReadPosition(FrmBase form, TextBox txtLat, TextBox txtLng, out double lat, out double lng)
        {
            lng = 0;
            bool ok = double.TryParse(txtLat.Text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out lat) && Math.Abs(lat) <= 90
                && double.TryParse(txtLng.Text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out lng) && Math.Abs(lng) <= 180;
            if (!ok)
            {
                form.ShowTip(LanguageXmlUtils.GetValue("invalid_position", "请输入正确的经纬度"), true);
            }
            return ok;
        }
    }
}
