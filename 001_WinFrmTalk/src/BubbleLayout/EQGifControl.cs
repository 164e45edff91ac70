/*
 * Renders a gif sticker message. The message content names a file in the application's Gif
 * resource folder. That file is loaded into a fixed 120 by 120 zoomed picture box, shown on a
 * transparent background without a bubble frame or red dot.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk.BubbleLayout
{
  public class EQGifControl : EQBaseControl
  {
    public const int MaxWidth = 120;
    public PictureBox pic_image;

    public EQGifControl(MessageObject messageObject)
      : base(messageObject)
    {
    }

    public override Control ContentControl()
    {
      string imagePath = this.GetImagePath();
      this.pic_image = new PictureBox();
      this.pic_image.Size = new Size(120, 120);
      this.pic_image.SizeMode = PictureBoxSizeMode.Zoom;
      this.pic_image.Image = ResArt.Load(imagePath, this.pic_image.Size);
      return this.pic_image;
    }

    /// <summary>
    /// Resolves the content as a path relative to the Gif folder and throws ArgumentException
    /// unless the full result lies inside that folder. For example "a.gif" passes, while "..\a.gif"
    /// resolves to the parent folder and is rejected. Null content is treated as empty.
    /// </summary>
    private string GetImagePath()
    {
      string baseDir = Path.GetFullPath(ResArt.Path("Gif", ""));
      string path = Path.GetFullPath(Path.Combine(baseDir, this.messageObject.content ?? string.Empty));
      if (!path.StartsWith(baseDir + Path.DirectorySeparatorChar.ToString(), StringComparison.OrdinalIgnoreCase))
        throw new ArgumentException("Invalid gif name.");
      return path;
    }

    internal override bool AvailableRedPoint()
    {
      return false;
    }

    internal override bool AvailableBubbleFrame()
    {
      return false;
    }

    public override Color GetBackColor(bool isLeft)
    {
      return Color.Transparent;
    }

    internal override bool IsCreatedSendRead()
    {
      return true;
    }

    internal override bool OnClickInterceptEvent()
    {
      return true;
    }

    protected override void Dispose(bool disposing)
    {
      if (this.pic_image != null)
      {
        this.pic_image.Dispose();
        this.pic_image = (PictureBox) null;
      }
      base.Dispose(disposing);
    }
  }
}
