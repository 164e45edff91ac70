/*
 * Opens the media windows of the chat client (short video recording, photo taking and video
 * playback) and sizes the bubble of a video message. Each opener reuses a window returned by
 * Applicate.GetWindow, handing it the new callback or message before showing and activating it, or
 * else creates and shows a new one. Recording first settles which camera and microphone
 * MediaHelper should use. The bubble size comes from the video's frame size, scaled to fit 200 by
 * 200 pixels with its aspect ratio kept and each side at least 36.
 */
using MediaLibrary;
using MediaLibrary.Kernel;
using System;
using System.Drawing;
using System.IO;
using WinFrmTalk.Media;
using WinFrmTalk.Model;

namespace WinFrmTalk
{
    public class Mediax
    {
        /// <summary>
        /// libVLC's plugin folder of a Windows install, beside the program (libVLC 3 finds its
        /// plugins itself).
        /// </summary>
        internal static readonly string VlcPluginPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "plugins");

        public static bool NoCameraFound()
        {
            return !MediaHelper.ExistCameraDevice();
        }

        /// <summary>
        /// 录制短视频
        /// </summary>
        public static void OpenRecordVideo(Action<string> recordAction)
        {

            var videos = MediaHelper.GetInputCamera();
            var audios = MediaHelper.GetInputAudio();
            // With more than one camera or microphone, the user chooses in a dialog. The choice is
            // stored even if the dialog is cancelled, and a cancel stops here. Otherwise the first
            // device of each list is used.
            if (videos.Count > 1 || audios.Count > 1)
            {
                var frm = new WinFrmTalk.View.FrmDevicesChoose();
                frm.ShowDialog();

                MediaHelper.audio_name = frm.audio_name;
                MediaHelper.video_name = frm.video_name;

                if (frm.DialogResult != global::System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
            }
            else
            {
                MediaHelper.audio_name = audios[0].Name;
                MediaHelper.video_name = videos[0].Name;
            }

            // The callback is set on every call, so a reused window reports to the newest caller.
            var win = WinFrmTalk.Applicate.GetWindow<FrmRecordVideo>();
            if (win == null)
            {
                win = new FrmRecordVideo();
                win.videoInfo = recordAction;
                win.Show();
            }
            else
            {
                win.videoInfo = recordAction;
                win.Show();
                win.Activate();
            }
        }
         
        /// <summary>
        /// 打开拍照窗口
        /// </summary>
        public static void OpenTakePhoto(Action<string> cameraAction)
        {
            var win = Applicate.GetWindow<FrmCameraPhoto>();
            if(win == null)
            {
                win = new FrmCameraPhoto();
                win.CameraTake = cameraAction;
                win.Show();
            }
            else
            {
                win.CameraTake = cameraAction;
                win.Show();
                win.Activate();
            }
        }
        /// <summary>
        /// 打开视频播放器
        /// </summary>
        public static void OpenVideoPlay(MessageObject msg, bool collect = false)
        {
            // PlayVideo runs before Show, and a minimized player is restored so the new video is
            // visible.
            var win = Applicate.GetWindow<FrmVideoPlayer>();
            if (win == null)
            {
                win = new FrmVideoPlayer();
                win.PlayVideo(msg, collect);
                win.Show();
                win.Activate();
            }
            else
            {
                win.PlayVideo(msg, collect);
                if (win.WindowState == global::System.Windows.Forms.FormWindowState.Minimized)
                {
                    win.WindowState = System.Windows.Forms.FormWindowState.Normal;
                }
                win.Show();
                win.Activate();
            }
        }

        #region 视频

        internal static void HanlderVideoMessage(MessageObject data)
        {
            try
            {
                // A local file is preferred; otherwise content is used as the video source.
                var path = File.Exists(data.fileName) ? data.fileName : data.content;

                var size = Size.Empty;
                if (!UIUtils.IsNull(path))
                {
                    // The frame is written as a .jpg in the image folder, named after the video
                    // with its suffix replaced; for example, a.mp4 gives a.jpg.
                    var outpath = AppDirectory.ImageFolderPath + FileUtils.ReplaceSuffix(FileUtils.GetFileName(path), ".jpg");

                    // Sizing goes on if frame extraction succeeds or at least a width was read.
                    // location_x and location_y keep the unscaled size.
                    if (FrameKernel.GetVideoFrames(path, outpath, ref size) || size.Width > 0)
                    {
                        data.location_x = size.Width;
                        data.location_y = size.Height;

                        var w = size.Width;
                        var h = size.Height;

                        var maxWidth = 200;
                        var max = 200;

                        // Videos that already fit are shown at their own size, without the
                        // 36-pixel minimum.
                        if (w <= maxWidth && h <= max)
                        {
                            data.BubbleWidth = w;
                            data.BubbleHeight = h;
                            return;
                        }

                        if (w > maxWidth && h <= max)
                        {
                            h = Convert.ToInt32((decimal)maxWidth / (decimal)w * (decimal)h);
                            w = maxWidth;
                        }

                        if (w <= maxWidth && h > max)
                        {
                            w = Convert.ToInt32((decimal)max / (decimal)h * (decimal)w);
                            h = max;
                        }


                        // When both sides are too big, the longer side is scaled to 200 first and
                        // the other side is checked again. For example, 400x300 becomes 200x150,
                        // and 300x900 becomes 67x200.
                        if (w > maxWidth && h > max)
                        {
                            if (w >= h)
                            {
                                h = Convert.ToInt32((decimal)maxWidth / (decimal)w * (decimal)h);
                                w = maxWidth;

                                if (h > max)
                                {
                                    w = Convert.ToInt32((decimal)max / (decimal)h * (decimal)w);
                                    h = max;
                                }
                            }
                            else
                            {
                                w = Convert.ToInt32((decimal)max / (decimal)h * (decimal)w);
                                h = max;

                                if (w > maxWidth)
                                {
                                    h = Convert.ToInt32((decimal)maxWidth / (decimal)w * (decimal)h);
                                    w = maxWidth;
                                }
                            }
                        }

                        // Very thin videos are widened to the 36-pixel minimum; for example,
                        // 100x800 scales to 25x200 and then shows as 36x200.
                        if (w < 36)
                        {
                            w = 36;
                        }

                        if (h < 36)
                        {
                            h = 36;
                        }

                        data.BubbleWidth = w;
                        data.BubbleHeight = h;
                    }
                }
            }
            catch (Exception)
            {

                throw;
            }
        }
        #endregion
    }
}
