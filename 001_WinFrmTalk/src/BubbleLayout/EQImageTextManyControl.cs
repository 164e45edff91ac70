/*
 * Renders a multi-article card from a JSON array of ImageTextData. The first entry becomes a 300
 * by 110 cover with its title overlaid in white. Each further entry is stacked below as a row,
 * with a title on the left and a 54-pixel thumbnail on the right. Clicking a cover or thumbnail
 * opens its picture in the image viewer or its video in the player. Clicking a row title opens
 * that row's url in the browser. The array needs at least one entry, since the cover reads index
 * 0.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Controls;
using WinFrmTalk.Model;
using WinFrmTalk.View;

namespace WinFrmTalk.BubbleLayout
{
  public class EQImageTextMany : EQBaseControl
  {
    internal const int MaxWidth = 300;
    internal const int item_height = 54;

    public EQImageTextMany(MessageObject messageObject)
      : base(messageObject)
    {
    }

    public override Control ContentControl()
    {
      List<ImageTextData> imageTextDataList = JsonConvert.DeserializeObject<List<ImageTextData>>(this.messageObject.content);
      int bubbleHeight = this.messageObject.BubbleHeight;
      int locateY = 110;
      Panel panel = new Panel();
      panel.SuspendLayout();
      ImageViewxVideo imageViewxVideo = new ImageViewxVideo();
            imageViewxVideo.Cursor = Cursors.Hand;
            imageViewxVideo.Location = new Point(0, 0);
            imageViewxVideo.Name = "picImg";
            imageViewxVideo.Size = new Size(MaxWidth, locateY);
            imageViewxVideo.TabStop = false;
            imageViewxVideo.MouseClick += new MouseEventHandler(this.Cover_MouseClick);
            // The media path travels in AccessibleName so Cover_MouseClick can read it from
            // whichever control was clicked, including the overlaid title label.
            imageViewxVideo.AccessibleName = imageTextDataList[0].img;
            this.LoadImage(imageViewxVideo, imageTextDataList[0].img);
            Label label = new Label();
            label.TextAlign = ContentAlignment.BottomLeft;
            label.Font = Applicate.myFont;
            label.ForeColor = Color.White;
            label.Text = imageTextDataList[0].title;
            label.Size = new Size(MaxWidth, locateY);
            label.MouseClick += new MouseEventHandler(this.Cover_MouseClick);
            label.AccessibleName = imageTextDataList[0].img;
            label.Padding = new Padding(10, 0, 10, 10);
            imageViewxVideo.Controls.Add(label);
            panel.Controls.Add(imageViewxVideo);
            // Each row returns the y where the next one starts; the panel ends 3 pixels below the
            // last row.
            for (int index = 1; index < imageTextDataList.Count; ++index)
                locateY = this.CreateImageTextItem(panel, imageTextDataList[index], locateY);
            panel.Size = new Size(MaxWidth, locateY + 3);
            panel.ResumeLayout(false);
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

    private void Parent_MouseClick(object sender, MouseEventArgs e)
    {
      if (e.Button != MouseButtons.Left)
        return;
      // Only row titles carry a url in Tag; a control without one is ignored.
      string str = Convert.ToString((sender as Control).Tag);
      if (string.IsNullOrEmpty(str))
        return;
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
      if (!string.Equals(window.Url, str))
        window.OpenUrl(str, false);
    }

    private int CreateImageTextItem(Panel panel, ImageTextData imageTextData, int locateY)
    {
      // A thin separator is drawn above every row except the first, since the first row starts at
      // 110 and later rows start above 120. With two extra entries, the first row spans 120 to 174
      // and returns 184. The second gets a separator at 184, spans 194 to 248 and returns 258, so
      // the panel is 261 high.
      if (locateY > 120)
      {
        Label label = new Label();
        label.Cursor = Cursors.Hand;
        label.Font = Applicate.myFont;
        label.Location = new Point(10, locateY);
        label.Size = new Size(216, 1);
        label.BackColor = Color.FromArgb(245, 245, 245);
        panel.Controls.Add(label);
      }
      int Y = locateY + 10;
      ImageViewxVideo imageViewxVideo = new ImageViewxVideo();
      imageViewxVideo.Cursor = Cursors.Hand;
      imageViewxVideo.BackgroundImageLayout = ImageLayout.Stretch;
      imageViewxVideo.Location = new Point(236, Y);
      imageViewxVideo.Size = new Size(54, 54);
      imageViewxVideo.TabStop = false;
      imageViewxVideo.MouseClick += new MouseEventHandler(this.Cover_MouseClick);
      imageViewxVideo.AccessibleName = imageTextData.img;
      this.LoadImage(imageViewxVideo, imageTextData.img);
      Label label1 = new Label();
      label1.Cursor = Cursors.Hand;
      label1.Font = Applicate.myFont;
      label1.Location = new Point(10, Y + 2);
      label1.AutoEllipsis = true;
      label1.Size = new Size(216, 50);
      label1.TabIndex = 0;
      label1.TextAlign = ContentAlignment.MiddleLeft;
      label1.Text = imageTextData.title;
      label1.MouseClick += new MouseEventHandler(this.Parent_MouseClick);
      label1.Tag = imageTextData.url;
      panel.Controls.Add(imageViewxVideo);
      panel.Controls.Add(label1);
      return Y + 54 + 10;
    }

    /// <summary>
    /// Video paths set drawIcon and get a thumbnail from ThubImageLoader; anything else is loaded
    /// directly by the control.
    /// </summary>
    public void LoadImage(ImageViewxVideo image, string mdata)
    {
      if (FileUtils.IsVideo(mdata))
      {
        image.drawIcon = true;
        ThubImageLoader.Instance.LoadImage(mdata, image, (Action<Size>) null);
      }
      else
      {
        image.drawIcon = false;
        image.LoadAsync(mdata);
      }
    }

    private void Cover_MouseClick(object sender, MouseEventArgs e)
    {
      // A temporary MessageObject carrying only the path as content is all the video player or
      // image viewer receives.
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
  }

  /// <summary>
  /// JSON shape of one article; the bubbles here read img, title, url and sub.
  /// </summary>
  public class ImageTextData
  {
    public string img;
    public string title;
    public string url;
    public string sub;
    public string contentId;
    public string subTitle;
  }
}
