using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Model;
using WinFrmTalk.View.list;

namespace WinFrmTalk.View
{
    /// <summary>
    /// The country picker: the countries and regions (CountryAdapter rows); a click chooses one,
    /// tells CountrySelected and closes.
    /// </summary>
    public class FrmSelectCountry : FrmBase
    {
        private readonly SuperListView listView = new SuperListView { Dock = DockStyle.Fill };

        public event Action<Country> CountrySelected;

        public Country SelectedCountry { get; private set; }

        public FrmSelectCountry()
        {
            Text = LanguageXmlUtils.GetValue("select_country", "选择国家或地区");
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 420);
            Controls.Add(listView);
            var adapter = new CountryAdapter { frmCountry = this };
            adapter.BindDatas(Country.GetAll());
            listView.SetAdapter(adapter);
        }

        public void OnClickCountry(object sender, EventArgs e)
        {
            SelectedCountry = (sender as UserCountry)?.CountryData;
            if (SelectedCountry != null)
            {
                CountrySelected?.Invoke(SelectedCountry);
                Close();
            }
        }
    }
}
