using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk.Controls.CustomControls
{
    /// <summary>A row of the country picker, 35 high: the name and "+prefix"; a click on it is the row's Click.</summary>
    public class UserCountry : UserControl
    {
        private readonly Label lblName = new Label { Bounds = new Rectangle(16, 0, 180, 35), TextAlign = ContentAlignment.MiddleLeft };
        private readonly Label lblPrefix = new Label { Bounds = new Rectangle(200, 0, 70, 35), TextAlign = ContentAlignment.MiddleRight, ForeColor = Color.Gray };
        private Country country;

        public UserCountry()
        {
            Size = new Size(290, 35);
            BackColor = Color.White;
            Cursor = Cursors.Hand;
            Controls.Add(lblName);
            Controls.Add(lblPrefix);
            foreach (Control crl in Controls)
            {
                crl.Click += (s, e) => OnClick(e);
            }
        }

        public Country CountryData
        {
            get { return country; }
            set
            {
                country = value;
                lblName.Text = value.name;
                lblPrefix.Text = "+" + value.prefix;
            }
        }
    }
}
