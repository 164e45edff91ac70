/*
 * Shows a video message as a thumbnail. Burn-after-reading messages get a fixed 148x120 stock
 * image; others start at the cached bubble size while the thumbnail loads asynchronously. A click
 * sends the read receipt and opens the player. For burn-after-reading videos from another user,
 * the click also notifies "update_delelee_message" listeners and passes the content to the
 * resource cleanup helper. Resending a message whose content holds no URL yet resumes or rebuilds
 * its upload, then sends the message once the URL arrives.
 */
using System.Drawing;
using System.Windows.Forms;
using WinFrmTalk.Model;

namespace WinFrmTalk.BubbleLayout
{
    public class EQVideoControl : EQBaseControl
    {
        public const int MinWidth = 60;
        public const int MinHeight = 60;
        public const int MaxWidth = 200;
        public const int MaxHeight = 200;
        public Controls.ImageViewxVideo pic_image;
        public EQVideoControl(MessageObject messageObject) : base(messageObject)
        {
        }

        public override Control ContentControl()
        {
            pic_image = new Controls.ImageViewxVideo();
            pic_image.BackgroundImageLayout = ImageLayout.Zoom;
            pic_image.Cursor = Cursors.Hand;
            if (messageObject.isReadDel == 1)
            {
                pic_image.Image = Properties.Resources.ReadDel;
                pic_image.Size = new Size(148, 120); ;
                pic_image.SizeMode = PictureBoxSizeMode.StretchImage;
                pic_image.Image = Properties.Resources.ReadDel;
            }
            else
            {
                //先计算宽高，使用缓存数据
                pic_image.Size = new Size(messageObject.BubbleWidth, messageObject.BubbleHeight);
                pic_image.SizeMode = PictureBoxSizeMode.Zoom;
                LoadImage();
            }
            return pic_image;
        }

        public void LoadImage()
        {
            // The loader reports the frame size, which is stored in location_x/location_y before
            // the size is recalculated. The content is resized only when the recalculated height
            // differs from the cached BubbleHeight.
            ThubImageLoader.Instance.LoadImage(messageObject, pic_image, (size) =>
            {
                messageObject.location_x = size.Width;
                messageObject.location_y = size.Height;
                if (BubbleUtils.CalculateWidthAndHeight_Video(messageObject) != messageObject.BubbleHeight)
                {
                    ChangeContentSize(messageObject.BubbleWidth, messageObject.BubbleHeight, pic_image);
                }
            });
        }
        internal override bool AvailableRedPoint()
        {
            // The unread red point shows only on left-side bubbles that are not burn-after-reading
            // and not yet read.
            return isLeftBubble && !AvailableReadDel() && messageObject.isRead == 0;
        }
        internal override bool AvailableBubbleFrame()
        {
            return false;
        }
        /// <summary>
        /// Content receives the URL only after a successful upload, so empty content means the file
        /// never arrived. The send state is reset, the loading icon shown and the upload restarted;
        /// any other message takes the base resend path.
        /// </summary>
        internal override void OnClickResendMessage()
        {
            if (UIUtils.IsNull(messageObject.content))
            {
                messageObject.isSend = 0;
                messageObject.reSendCount = 3;
                messageObject.timeSend = TimeUtils.CurrentTimeDouble();
                tv_read.Image = BubbleUtils.StateImage("msg_state_load", tv_read.Size);
                RestartUpLoad();
                return;
            }
            base.OnClickResendMessage();
        }
        private void RestartUpLoad()
        {
            // A pending upload with this message id is reused; otherwise a new one is built from
            // the local fileName.
            UploadFileBuild upload = UploadEngine.Instance.Get(messageObject.messageId);
            if (upload == null)
            {
                upload = UploadEngine.Instance.From(messageObject.fileName, messageObject.messageId);
            }
            RecoveryUpload(upload, messageObject);
        }
        /// <summary>
        /// Returns true when an upload was started. The callback ignores results once messageObject
        /// is cleared. On failure, isSend -1 is persisted and the status is redrawn only if the
        /// image still exists.
        /// </summary>
        private bool RecoveryUpload(UploadFileBuild upload, MessageObject msg)
        {
            bool result = false;
            if (upload != null)
            {//如果upload不存在，则为历史消息
                upload.UploadFile((success, url) =>
                {
                    if (this.messageObject == null)
                    {
                        return;
                    }
                    if (success && !string.IsNullOrEmpty(url))
                    {
                        msg.content = url;
                        msg.UpdateMessageContent();
                        ChatMessageManager.SendMessage(msg);
                    }
                    else
                    {
                        //取消或者失败
                        msg.isSend = -1;
                        msg.UpdateIsSend(msg.isSend);
                        if (this.messageObject != null && this.pic_image!=null)
                        {
                            SetDataReadSatate(msg.isSend, msg.isRead, msg.readPersons);
                        }
                    }
                }, msg.GetFriend(), true);
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Always returns true. The read receipt is sent before playback opens.
        /// </summary>
        internal override bool OnClickInterceptEvent()
        {
            SendReadMessage(true);
            Mediax.OpenVideoPlay(this.messageObject, true);
            //阅后即焚
            if (messageObject.isReadDel == 1 && messageObject.fromUserId != Applicate.MyAccount.userId)
            {
                Messenger.Default.Send<MessageObject>(messageObject, "update_delelee_message");
                Helper.CollectUtils.DestoryResourece(messageObject.content);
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
