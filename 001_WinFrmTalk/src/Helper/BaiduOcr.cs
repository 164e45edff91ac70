// Stand-in for an online cloud service: Baidu's picture text recognition (OCR), which can't be had here.
using System.Collections.Generic;
using System.Drawing;

namespace WinFrmTalk.Helper
{
    /// <summary>
    /// Picture text recognition. The service is Baidu's cloud OCR, reached with the key set as
    /// baiduApiKey (Applicate.BAIDU_API_KEY; without it AppDataConst.EnabelBaiduImage is false and
    /// the menu item is hidden). The cloud can't be reached from here, so this stand-in answers as
    /// the failing service does: no words.
    /// </summary>
    public class BaiduOcr
    {
        /// <summary>The lines of text found in the picture (none when recognition fails).</summary>
        public List<string> ImageOcr(Image image)
        {
            LogUtils.Log(UIUtils.IsNull(Applicate.BAIDU_API_KEY)
                ? "ocr: no baiduApiKey configured"
                : "ocr: the cloud OCR service is not reachable");
            return new List<string>();
        }
    }
}
