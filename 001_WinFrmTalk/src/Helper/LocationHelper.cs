/*
 * Keeps one shared instance holding a position looked up from an IP address through the configured
 * map API. Init sends the request, and its callback sets Success, coordinates, province and city.
 * If the call or the returned status fails, the callback falls back to fixed values.
 * GetLocateImageUrl builds a static map image URL for any coordinates it is given and does not
 * read the stored position.
 */
using WinFrmTalk.BaiduJsonModel;

namespace WinFrmTalk.Helper
{
    public class LocationHelper
    {
        private static readonly LocationHelper instance;
        static LocationHelper()
        {
            instance = new LocationHelper();
        }

        private LocationHelper()
        {

        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public string City { get; set; }

        public string Province { get; set; }

        public bool Success { get; set; }

        public static LocationHelper Instance
        {
            get { return instance; }
        }

        internal void Init(string ip)
        {
            HttpUtils.Instance.Get().Url(Applicate.URLDATA.data.mapApiUrl + "location/ip").AddParams("ip", ip).AddParams("ak", "YOUR_BAIDU_MAP_AK").AddParams("coor", "gcj02").NoErrorTip().IsNoEncrypt().Build(false).ExecuteModel<LocationModel>((state, data) =>
            {
                // Any failed request or non-zero Status sets fixed coordinates and a placeholder
                // city with Success false, so callers can tell the values were not looked up.
                if (state && data.Status == 0)
                {
                    Success = true;
                    Longitude = System.Convert.ToDouble(data.Content.Point.X);
                    Latitude = System.Convert.ToDouble(data.Content.Point.Y);
                    Province = data.Content.Address_Detail.Province;
                    City = data.Content.Address_Detail.City;
                }
                else
                {
                    Success = false;
                    Latitude = 39.91400146484375;
                    Longitude = 116.40299987792969;
                    Province = "";
                    City = "北京天安门";
                }
             });
        }


        internal string GetLocateImageUrl(double latitude, double longitude)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(Applicate.URLDATA.data.mapApiUrl).Append("staticimage?");
            sb.Append("width").Append("=").Append("400").Append("&");
            sb.Append("height").Append("=").Append("200").Append("&");
            // Values are appended as given, latitude first: latitude 39.9 and longitude 116.4 give
            // markers=39.9,116.4. The image is 400 by 200 at zoom 14.
            sb.Append("markers").Append("=").Append(latitude).Append(",").Append(longitude).Append("&");
            sb.Append("zoom").Append("=").Append("14").Append("&");
            sb.Append("copyright").Append("=").Append("1");
            return sb.ToString();
        }
    }
}
