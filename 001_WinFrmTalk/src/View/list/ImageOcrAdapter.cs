/*
 * Shows OCR text strings as OcrItem rows whose height follows the text. OnMeasureHeight measures
 * each string in Applicate.myFont wrapped to 230 pixels of width and adds 12 pixels of padding, so
 * text measuring 40 pixels tall gets a 52-pixel row.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using WinFrmTalk.Helper;

namespace WinFrmTalk.View.list
{
    public class ImageOcrAdapter : IBaseAdapter
    {
        private List<string> datas;

        public override int GetItemCount()
        {
            if (UIUtils.IsNull(datas))
            {
                return 0;
            }
            return datas.Count;
        }

        public override Control OnCreateControl(int index)
        {
            var content = datas[index];
            var item = new WinFrmTalk.Controls.CustomControls.OcrItem();
            item.OcrContent = content;
            return item;
        }

        public override int OnMeasureHeight(int index)
        {
            var content = datas[index];
            var size = MeasureUtils.MeasureString(content, Applicate.myFont, 230);
            return size.Height + 12;
        }

        public override void RemoveData(int index)
        {
        }

        public void BindData(List<string> data)
        {
            datas = data;
        }

    }
}
