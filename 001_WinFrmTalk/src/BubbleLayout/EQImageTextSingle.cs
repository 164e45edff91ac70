/*
 * Renders a single-article card from one ImageTextData: a 300-pixel cover, a title and a grey
 * subtitle stacked in a panel. The cover opens its own media, either a picture in the image viewer
 * or a video in the player. Left clicks on the title or subtitle open the article url through
 * OnClickInterceptEvent.
 */
using Newtonsoft.Json;
using System;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Controls;
using WinFrmTalk.Model;
using WinFrmTalk.View;

namespace WinFrmTalk.BubbleLayout
{
  public class EQImageTextSingle : EQBaseControl
  {
    internal const int MaxWidth = 300;
    /// <summary>
    /// Holds the article url set by ContentControl; until it runs, clicks do nothing.
    /// </summary>
    private string url = "";

    public EQImageTextSingle(MessageObject messageObject)
      : base(messageObject)
    {
    }

    public override Control ContentControl()
    {
      ImageTextData imageTextData = JsonConvert.DeserializeObject<ImageTextData>(this.messageObject.content);
      this.url = imageTextData.url;
      // The title is as tall as BubbleHeight. With 20, the title starts at 118, the subtitle at
      // 144 and the panel is 170 high.
      int bubbleHeight = this.messageObject.BubbleHeight;
      int coverHeight = 110;
      ImageViewxVideo imageViewxVideo = new ImageViewxVideo();
      imageViewxVideo.Cursor = Cursors.Hand;
      imageViewxVideo.BackgroundImageLayout = ImageLayout.Stretch;
      imageViewxVideo.Location = new Point(0, 0);
      imageViewxVideo.Name = "picImg";
      imageViewxVideo.Size = new Size(MaxWidth, 110);
      imageViewxVideo.TabStop = false;
      imageViewxVideo.AccessibleName = imageTextData.img;
      imageViewxVideo.MouseClick += new MouseEventHandler(this.Cover_MouseClick);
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
      int y = titleTop + (bubbleHeight + 6);
      Label label2 = new Label();
      label2.Cursor = Cursors.Hand;
      label2.Font = new Font("微软雅黑", 11f, FontStyle.Regular, GraphicsUnit.Pixel);
      label2.ForeColor = Color.FromArgb(156, 156, 156);
      label2.Location = new Point(10, y);
      label2.Name = "lblTitle";
      label2.Size = new Size(280, 18);
      label2.TabIndex = 0;
      label2.Text = imageTextData.sub;
      label2.MouseClick += new MouseEventHandler(this.Parent_MouseClick);
      int height = y + 26;
      Panel panel = new Panel();
      panel.Size = new Size(MaxWidth, height);
      panel.Controls.Add(imageViewxVideo);
      panel.Controls.Add(label1);
      panel.Controls.Add(label2);
      this.LoadImage(imageViewxVideo, imageTextData.img);
      return panel;
    }

    public override Color GetBackColor(bool isLeft)
    {
      return Color.White;
    }

    internal override BubbleAlignment ContentAlign()
    {
      return BubbleAlignment.Center;
    }

    public void LoadImage(ImageViewxVideo image, string mdata)
    {
      // A video path sets drawIcon and gets a thumbnail from ThubImageLoader instead of being
      // loaded as a picture.
      if (FileUtils.IsVideo(mdata))
      {
        image.drawIcon = true;
        ThubImageLoader.Instance.LoadImage(mdata, image, (Action<Size>) null);
      }
      else
      {
        image.drawIcon = false;
        // an article without a cover keeps the empty picture
        if (!UIUtils.IsNull(mdata))
        {
          image.LoadAsync(mdata);
        }
      }
    }

    private void Cover_MouseClick(object sender, MouseEventArgs e)
    {
      // AccessibleName holds the cover's img value; a throwaway MessageObject carrying it as
      // content is all the player or viewer receives.
      Control control = sender as Control;
      if (FileUtils.IsVideo(control.AccessibleName))
      {
        Mediax.OpenVideoPlay(new MessageObject()
        {
          content = control.AccessibleName
        }, false);
      }
      else
      {
        FrmLookImage2 window = Applicate.GetWindow<FrmLookImage2>();
        if (window == null)
        {
          window = new FrmLookImage2();
        }
        else
        {
          Applicate.FormShow(window);
        }
        MessageObject msg = new MessageObject()
        {
          content = control.AccessibleName
        };
        window.ShowImage(msg, false);
      }
    }

    private void Parent_MouseClick(object sender, MouseEventArgs e)
    {
      // Only a left click reaches the link handling.
      if (e.Button != MouseButtons.Left)
        return;
      this.OnClickInterceptEvent();
    }

    internal override bool OnClickInterceptEvent()
    {
      // Without a url the click does nothing. An already open browser window is restored if
      // minimized and activated, and the url is reopened only when that window is not showing it
      // already. The method always returns true.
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
  }
}
