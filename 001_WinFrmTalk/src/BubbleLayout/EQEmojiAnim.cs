/*
 * Shows dice, Type_Rps and poke messages as a fixed 60-pixel picture that is transparent and drawn
 * without a frame. messageObject.isDownload acts as a played flag. At 0 the picture starts from an
 * animated or initial image, and LoadImage runs once; it sets the flag to 1 and persists it before
 * showing the result image or the poke shake. GetImagePath picks the file from the message type
 * and that flag, and the poke shake moves the picture through Invoke.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using WinFrmTalk.Model;
using System.Drawing;

namespace WinFrmTalk.BubbleLayout
{
    public class EQEmojiAnim : EQBaseControl
    {
        public PictureBox pic_image;
        public const int MaxWidth = 60;
        public EQEmojiAnim(MessageObject messageObject)
            : base(messageObject)
        {
            
        }
        public override Control ContentControl()
        {
            var path = GetImagePath();
            pic_image = new System.Windows.Forms.PictureBox();
            pic_image.Size = new Size(MaxWidth, MaxWidth);
            pic_image.SizeMode = PictureBoxSizeMode.Zoom;
            pic_image.Image = ResArt.Load(path, pic_image.Size);
            if (messageObject.isDownload == 0)
            {
                LoadImage();
            }
            return pic_image;
        }
        private string GetImagePath()
        {
            // Once played, dice and Type_Rps pick a result image named from content, checked by
            // ResourcePath; for example, dice content "3" gives dice_3.png. Poke uses the same
            // image in both states, with suffix r or l chosen by isMySend2. Unknown types give an
            // empty path.
            if (messageObject.isDownload == 1)
            {
                if (messageObject.type == kWCMessageType.Type_Dice)
                    return ResourcePath(ResArt.Path("Dice", ""), ResArt.Path("Dice", string.Format("dice_{0}.png", messageObject.content)));
                else if (messageObject.type == kWCMessageType.Type_Rps)
                    return ResourcePath(ResArt.Path("Jsb", ""), ResArt.Path("Jsb", string.Format("jsb_{0}.png", messageObject.content)));
                else if (messageObject.type == kWCMessageType.PokeMessage)
                    return ResArt.Path("CYC", string.Format("cyc_{0}.png", messageObject.isMySend2 ? "r" : "l"));
            }
            else
            {
                if (messageObject.type == kWCMessageType.Type_Dice)
                    return ResArt.Path("Dice", "dice.gif");
                else if (messageObject.type == kWCMessageType.Type_Rps)
                    return ResArt.Path("Jsb", "jsb.gif");
                else if (messageObject.type == kWCMessageType.PokeMessage)
                    return ResArt.Path("CYC", string.Format("cyc_{0}.png", messageObject.isMySend2 ? "r" : "l"));
            }
            return "";
        }

        private static string ResourcePath(string folder, string path)
        {
            // Both paths are resolved to full paths, and the requested path is returned only when
            // it lies under the folder, so content such as "../x" that resolves outside gives an
            // empty string. The comparison ignores case, and the trailing separator stops a
            // sibling folder that shares the prefix from matching.
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase) ? path : "";
        }

        //开始播放骰子
        public void LoadImage()
        {
            if (messageObject.type == kWCMessageType.PokeMessage)
            {
                Task.Factory.StartNew(() =>
                {
                    if (messageObject == null)
                    {
                        return;
                    }
                    // Setting the flag before the animation means a rebuilt bubble starts from the
                    // result image instead of replaying.
                    messageObject.isDownload = 1;
                    messageObject.UpdateDownloadState(messageObject.messageId, 1);
                    // The picture shakes three times, 50 pixels to a side chosen by isMySend2: it
                    // waits 300 ms, shifts, waits 150 ms, then returns to its starting Left.
                    int movex = (messageObject.isMySend2 ? -50 : 50);
                    int moveL = pic_image.Left;
                    for (int i = 0; i < 3; i++)
                    {
                        System.Threading.Thread.Sleep(300);
                        this.Invoke(new Action(() =>
                        {
                            pic_image.Left = moveL + movex;
                        }));
                        System.Threading.Thread.Sleep(150);
                        this.Invoke(new Action(() =>
                        {
                            pic_image.Left = moveL;
                        }));
                    }
                });
            }
            else
            {
                Task.Factory.StartNew(() =>
                {
                    if (messageObject == null)
                    {
                        return;
                    }
                    // Dice waits 1300 ms and other types wait 2235 ms before switching to the
                    // result image, which GetImagePath now picks because the flag is already 1.
                    int time = messageObject.type == kWCMessageType.Type_Dice ? 1300 : 2235;
                    messageObject.isDownload = 1;
                    messageObject.UpdateDownloadState(messageObject.messageId, 1);
                    System.Threading.Thread.Sleep(time);
                    if (messageObject != null)
                    {
                        pic_image.Image = ResArt.Load(GetImagePath(), pic_image.Size);
                    }
                });
            }
        }

        internal override bool AvailableRedPoint()
        {
            // The dot ignores isRead and depends only on the bubble side and read-delete.
            return isLeftBubble && !AvailableReadDel();
        }
        internal override bool AvailableBubbleFrame()
        {
            return false;
        }
        public override System.Drawing.Color GetBackColor(bool isLeft)
        {
            return System.Drawing.Color.Transparent;
        }

        internal override bool IsCreatedSendRead()
        {
            return true;
        }

        internal override bool OnClickInterceptEvent()
        {
            if (this.iv_point != null)
            {
                this.iv_point.Visible = false;
            }
            return true;
        }
        protected override void Dispose(bool disposing)
        {
            if (pic_image != null)
            {
                pic_image.Dispose();
                pic_image = null;
            }
            base.Dispose(disposing);
        }
    }
}
