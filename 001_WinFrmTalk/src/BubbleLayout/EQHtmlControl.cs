/*
 * Renders a link card from content that is JSON for one ImageTextData. It is shown as a
 * 300-pixel-wide panel with a 110-pixel cover picture, a title and a grey subtitle. Left clicks on
 * any of the three parts go through Parent_MouseClick to OnClickInterceptEvent, which opens the
 * card's url in the shared browser window.
 */
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WinFrmTalk.Model;
using WinFrmTalk.View;

namespace WinFrmTalk.BubbleLayout
{
  public class EQHtmlControl : EQBaseControl
  {
    internal const int MaxWidth = 300;
    private string url = "";

    public EQHtmlControl(MessageObject messageObject)
      : base(messageObject)
    {
    }

    public override Control ContentControl()
    {
      ImageTextData imageTextData = JsonConvert.DeserializeObject<ImageTextData>(this.messageObject.content);
      this.url = imageTextData.url;
      // The title height comes from the message's BubbleHeight and pushes the subtitle and panel
      // height down. With BubbleHeight 20 the title sits at 118, the subtitle at 144 and the panel
      // is 170 high.
      int bubbleHeight = this.messageObject.BubbleHeight;
      int coverHeight = 110;
      PictureBox picImg = new PictureBox();
      picImg.Cursor = Cursors.Hand;
      picImg.BackgroundImageLayout = ImageLayout.Stretch;
      picImg.Location = new Point(0, 0);
      picImg.Name = "picImg";
      picImg.Size = new Size(MaxWidth, 110);
      picImg.TabStop = false;
      picImg.BackColor = Color.FromArgb(245, 245, 245);
      picImg.MouseClick += new MouseEventHandler(this.Parent_MouseClick);
      this.SetHtmlImage(picImg, imageTextData.img);
      int titleTop = coverHeight + 8;
      Label label1 = new Label();
      label1.Cursor = Cursors.Hand;
      label1.Font = Applicate.myFont;
      label1.Location = new Point(10, titleTop);
      label1.Name = "lblTitle";
      label1.AutoEllipsis = true;
      label1.Size = new Size(280, bubbleHeight);
      label1.TabIndex = 0;
      label1.Text = imageTextData.title;
      label1.MouseClick += new MouseEventHandler(this.Parent_MouseClick);
      int subtitleTop = titleTop + (bubbleHeight + 6);
      Label label2 = new Label();
      label2.Cursor = Cursors.Hand;
      label2.Font = new Font("微软雅黑", 11f, FontStyle.Regular, GraphicsUnit.Pixel);
      label2.ForeColor = Color.FromArgb(156, 156, 156);
      label2.Location = new Point(10, subtitleTop);
      label2.Name = "lblTitle";
      label2.Size = new Size(280, 18);
      label2.TabIndex = 0;
      label2.Text = imageTextData.sub;
      label2.MouseClick += new MouseEventHandler(this.Parent_MouseClick);
      int height = subtitleTop + 26;
      return new Panel()
      {
        Size = new Size(MaxWidth, height),
        Controls = {
          picImg,
          label1,
          label2
        }
      };
    }

    public void SetHtmlImage(PictureBox picImg, string url)
    {
      // The cover is fetched without cache. The callback applies it only if a downloaded file
      // exists and the message is still set, and it clips the bitmap to the picture box size
      // before zoomed display.
      ImageLoader.Instance.Load(url).NoCache().Into((Action<Bitmap, string>) ((image, path) =>
      {
        if (string.IsNullOrEmpty(path) || !File.Exists(path) || this.messageObject == null)
          return;
        picImg.BackgroundImageLayout = ImageLayout.Zoom;
        picImg.BackgroundImage = EQControlManager.ClipImage(image, picImg.Width, picImg.Height, true);
      }));
    }

    public override Color GetBackColor(bool isLeft)
    {
      return Color.White;
    }

    internal override BubbleAlignment ContentAlign()
    {
      return BubbleAlignment.Center;
    }

    /// <summary>
    /// An empty url makes the click do nothing. An open browser window is restored from minimized
    /// and activated rather than duplicated, and the url is reopened only when that window is not
    /// already on it. Returns true in every case.
    /// </summary>
    internal override bool OnClickInterceptEvent()
    {
      if (!string.IsNullOrEmpty(this.url))
      {
        FrmBrowser window = Applicate.GetWindow<FrmBrowser>();
        if (window == null)
        {
          window = new FrmBrowser();
          window.Text = "浏览器";
        }
        else
        {
          if (window.WindowState == FormWindowState.Minimized)
            window.WindowState = FormWindowState.Normal;
          window.Activate();
        }
        if (!string.Equals(window.Url, this.url))
          window.OpenUrl(this.url, false);
      }
      return true;
    }

    /// <summary>
    /// Right and middle clicks are ignored, so only a left click opens the link.
    /// </summary>
    private void Parent_MouseClick(object sender, MouseEventArgs e)
    {
      if (e.Button != MouseButtons.Left)
        return;
      this.OnClickInterceptEvent();
    }
  }
}
