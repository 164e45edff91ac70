/*
 * Renders a picture message. Read-and-delete messages get a fixed placeholder; others get a box of
 * the message's bubble size. For those, LoadImage picks the source and HanderImage draws either
 * the gif as is or a center-cropped bitmap. Clicking opens the image viewer. Resending a picture
 * whose upload never finished restarts the upload rather than resending the message.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using WinFrmTalk.Controls;
using WinFrmTalk.Helper;
using WinFrmTalk.Model;
using WinFrmTalk.Properties;

namespace WinFrmTalk.BubbleLayout
{
  public class EQImageControl : EQBaseControl
  {
    public const int MinWidth = 36;
    public const int MinHeight = 36;
    public const int MaxWidth = 200;
    public const int MaxHeight = 200;
    public PictureBoxEx pic_image;

    public EQImageControl(MessageObject messageObject)
      : base(messageObject)
    {
    }

    public override Control ContentControl()
    {
      this.pic_image = new PictureBoxEx();
      this.pic_image.BackgroundImageLayout = ImageLayout.Zoom;
      this.pic_image.Cursor = Cursors.Hand;
      this.pic_image.ShowBorder = true;
      // Read-and-delete pictures are not loaded here; a 148 by 120 placeholder stands in until the
      // viewer opens them.
      if (this.messageObject.isReadDel == 1)
      {
        this.pic_image.Image = Resources.ReadDel;
        this.pic_image.Size = new Size(148, 120);
        this.pic_image.SizeMode = PictureBoxSizeMode.StretchImage;
        this.pic_image.Image = Resources.ReadDel;
      }
      else
      {
        this.pic_image.Size = new Size(this.messageObject.BubbleWidth, this.messageObject.BubbleHeight);
        this.pic_image.SizeMode = PictureBoxSizeMode.Zoom;
        this.LoadImage();
      }
      return this.pic_image;
    }

    public override Color GetBackColor(bool isLeft)
    {
      return Color.Empty;
    }

    public void LoadImage()
    {
      string url = string.Empty;
      string path = string.Empty;
      bool isGif = EQImageControl.GetImageUrl(this.messageObject, ref url, ref path);
      // Sources are tried in order. No url, or a download already marked failed (-1), gives the
      // failure picture at once. Next comes the message's own fileName, then the cached path, and
      // only then a download.
      if ("" == url || this.messageObject.isDownload == -1)
        this.HanderImage(false, "");
      else if (File.Exists(this.messageObject.fileName))
        this.HanderImage(isGif, this.messageObject.fileName);
      else if (File.Exists(path))
      {
        this.HanderImage(isGif, path);
      }
      else
      {
        ImageDownloader.Instance.DownloadImage(url, path, (Action<string>) (down =>
        {
          if (!string.IsNullOrEmpty(down) && File.Exists(down))
          {
            this.HanderImage(isGif, down);
          }
          else
          {
            // A failed download is saved as isDownload -1, so later loads of this message go
            // straight to the failure picture instead of retrying.
            this.messageObject.isDownload = -1;
            this.messageObject.UpdateDownloadState(messageObject.messageId,-1);
            this.HanderImage(isGif, "");
          }
        }), true);
      }
    }

    public static bool GetImageUrl(MessageObject msg, ref string url, ref string path)
    {
      if ((UIUtils.IsNull(msg.content) || "error" == msg.content) && !File.Exists(msg.fileName))
      {
        url = "";
        path = "";
        return false;
      }
      string extension = FileUtils.GetFileExtension(UIUtils.IsNull(msg.content) ? msg.fileName : msg.content);
      if (string.Equals(".gif", extension, StringComparison.OrdinalIgnoreCase))
      {
        url = UIUtils.IsNull(msg.content) ? msg.fileName : msg.content;
        path = AppDirectory.ImageFolderPath + FileUtils.GetFileName(url);
        return true;
      }
      url = UIUtils.IsNull(msg.content) ? msg.fileName : msg.content;
      if (url.StartsWith("http"))
      {
        url = url.Replace("/o/", "/t/");
        path = string.Format("{0}t_{1}{2}", AppDirectory.ImageFolderPath, msg.messageId, extension);

      }
      else
        path = AppDirectory.ImageFolderPath + FileUtils.GetFileName(url);
      return false;
    }

    private void HanderImage(bool isgif, string image_path)
    {
      // The download callback may run after the box is gone, so a missing or disposed box ends the
      // call.
      if (this.pic_image == null || this.pic_image.IsDisposed)
        return;
      if (image_path == "")
      {
        this.pic_image.Image = Resources.ic_image_fail;
        this.ChangeContentSize(120, 89, this.pic_image);
      }
      else
      {
        Image from;
        if (isgif)
        {

          // Gifs are shown straight from the file so the animation plays; other images are
          // center-cropped into a new bitmap of the box's size and the source is disposed.
          from = Image.FromStream((Stream)new FileStream(image_path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
          this.pic_image.Image = from;
        }
        else
        {
          Image image = FileUtils.FileToBitmap(image_path);

          Bitmap bitmap = new Bitmap(this.pic_image.Width, this.pic_image.Height);
          using (Graphics graphics = Graphics.FromImage(bitmap))
          {
            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.CompositingQuality = CompositingQuality.HighQuality;
            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            RectangleF sourceRect = this.CropCenterRect(image, this.pic_image.Width, this.pic_image.Height);
            graphics.DrawImage(image, new RectangleF(0.0f, 0.0f, (float) this.pic_image.Width, (float) this.pic_image.Height), sourceRect, GraphicsUnit.Pixel);
            graphics.Dispose();
          }
          image.Dispose();
          this.pic_image.Image = bitmap;
        }
      }
    }

    /// <summary>
    /// Returns the centered part of the image with the target's aspect ratio, trying full width
    /// first and else full height. For a 400 by 300 image and a 200 by 100 box the height is 200,
    /// giving (0, 50, 400, 200). For a 100 by 200 box the height would be 800, so the width shrinks
    /// to 150, giving (125, 0, 150, 300).
    /// </summary>
    private RectangleF CropCenterRect(Image image, int width, int height)
    {
      float imageWidth = image.Width;
      float imageHeight = image.Height;
      float cropWidth = imageWidth;
      float cropHeight = (float) ((double) imageWidth / (double) width * (double) height);
      if (cropHeight > imageHeight)
      {
        cropWidth = imageHeight / cropHeight * imageWidth;
        cropHeight = imageHeight;
      }
      return new RectangleF((imageWidth - cropWidth) / 2f, (imageHeight - cropHeight) / 2f, cropWidth, cropHeight);
    }

    /// <summary>
    /// Only valid after ContentControl has created the picture box.
    /// </summary>
    public Image GetDisplayImage()
    {
      return this.pic_image.Image;
    }

    internal override bool AvailableRedPoint()
    {
      return this.isLeftBubble && !this.AvailableReadDel() && this.messageObject.isRead == 0;
    }

    internal override bool AvailableBubbleFrame()
    {
      return false;
    }

    internal override bool OnClickInterceptEvent()
    {
      this.SendReadMessage(true);
      if (this.messageObject.isReadDel == 1 && this.messageObject.fromUserId != Applicate.MyAccount.userId)
      {
        Messenger.Default.Send<MessageObject>(this.messageObject, "update_delelee_message");
        // the server's copy goes once the picture is here (the viewer's download of the same
        // path waits for this one)
        string url = this.messageObject.content;
        ImageDownloader.Instance.DownloadImage(url, FrmLookImage2.LocalPath(this.messageObject), down => CollectUtils.DestoryResourece(url));
      }
      // An open viewer is brought forward and left alone if it already shows this message.
      // Otherwise it shows this image, passing true only for messages that are not
      // read-and-delete.
      FrmLookImage2 window = Applicate.GetWindow<FrmLookImage2>();
      if (window == null)
      {
        window = new FrmLookImage2();
      }
      else
      {
        Applicate.FormShow(window);
        if (window.MessageId == this.messageObject.messageId)
          return true;
      }
      window.ShowImage(this.messageObject, this.messageObject.isReadDel == 0);
      return true;
    }

    internal override void OnClickResendMessage()
    {
      // Empty content means the picture never got an uploaded url. In that case the send state is
      // reset, reSendCount is set to 3, the send time is renewed and the upload restarts;
      // otherwise the base resend applies.
      if (UIUtils.IsNull(this.messageObject.content))
      {
        this.messageObject.isSend = 0;
        this.messageObject.reSendCount = 3;
        this.messageObject.timeSend = TimeUtils.CurrentTimeDouble();
        this.tv_read.Image = BubbleUtils.StateImage("msg_state_load", tv_read.Size);
        this.RestartUpLoad();
      }
      else
        base.OnClickResendMessage();
    }

    private void RestartUpLoad()
    {
      // An upload already registered under this message id is reused; otherwise a new one is built
      // from the local file.
      UploadFileBuild uploadFileBuild = UploadEngine.Instance.Get(this.messageObject.messageId);
      if (uploadFileBuild == null)
        uploadFileBuild = UploadEngine.Instance.From(this.messageObject.fileName, this.messageObject.messageId);
      this.RecoveryUpload(uploadFileBuild, this.messageObject);
    }

    private bool RecoveryUpload(UploadFileBuild upload, MessageObject msg)
    {
      // On success the url becomes the message content, is stored, and the message is sent. On
      // failure the message is stored as failed (-1) and the state icons are refreshed if the
      // bubble still exists. Returns whether an upload was started.
      if (upload != null)
        upload.UploadFile((Action<bool, string>) ((success, url) =>
        {
          if (this.messageObject == null)
            return;
          if (success && !string.IsNullOrEmpty(url))
          {
            msg.content = url;
            msg.UpdateMessageContent();
            ChatMessageManager.SendMessage(msg);
          }
          else
          {
            msg.isSend = -1;
            msg.UpdateIsSend(msg.isSend, null);
            if (this.messageObject != null && this.pic_image != null)
              this.SetDataReadSatate(msg.isSend, msg.isRead, msg.readPersons);
          }
        }), null, true);
      return upload != null;
    }

    protected override void Dispose(bool disposing)
    {
      if (this.pic_image != null)
      {
        this.pic_image.Dispose();
        this.pic_image = (PictureBoxEx) null;
      }
      base.Dispose(disposing);
    }
  }
}
