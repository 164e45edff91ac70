/*
 * Wraps one libVLC instance and one media player, both created in the constructor, and drives that
 * player through P/Invoke calls on LibVlcAPI. Callers attach the player to a window with
 * SetRenderWindow, start a file with LoadFile or LoadFileNotNew, and then control and query it.
 * Times cross the native boundary in milliseconds and are given back in seconds where the return
 * type is double. Duration is cached at load time, while the other queries ask the native player
 * on each call.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Windows.Forms.Design;

namespace WinFrmTalk
{
    /*--------------类说明:Vlc播控类，用于进行video的播放操作---------------------------------------
     * -------------------------基本功能-----------------------------------
     * 1:播放功能;2:暂停功能;3:停止功能;
     * 4:快进快退功能;5:获取当前播放时间;
     * 6:获取文件总时长功能;7:调整音量功能;
    ----------------------------------------------------------------------*/

  
    public class VlcPlayer
    {
        #region 私有变量
        /// <summary>
        /// Handle from libvlc_new; both load methods create their media objects from it.
        /// </summary>
        private IntPtr libvlc_instance_;            //vlc实例
        private IntPtr libvlc_media_player_;        //播放器实例
        /// <summary>
        /// Length in seconds of the last media loaded; it stays 0 until a load gets a media handle.
        /// </summary>
        private double duration_;                   //影片的长度
        
        #endregion

        #region 公共功能成员

        /// <summary>
        /// 播放器
        /// </summary>
        public VlcPlayer(string pluginPath) 
        {
            //创建实例
            string pluginPathCmd = "--plugin-path=" + pluginPath;
            // "-I dummy" starts libVLC with no interface of its own, "--ignore-config" skips any
            // user VLC settings, "--no-video-title" keeps the file title off the picture, and the
            // plugin path points libVLC at its modules.
            string[] param = new string[] {  "-I", "dummy", "--ignore-config", "--no-video-title" ,pluginPathCmd };
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                // on X11 libVLC must not use Xlib in a process whose windows already use it
                Array.Resize(ref param, param.Length + 1);
                // With the five base options the array grows to six, and the new last slot (index
                // 5) takes the extra flag.
                param[param.Length - 1] = "--no-xlib";
            }
            // The player created next depends on this instance; if libvlc_new fails, both handles
            // stay zero and the zero checks in Play, Pause, Stop and Release turn those calls into
            // no-ops.
            libvlc_instance_ = LibVlcAPI.libvlc_new(param);
            //取得播放实例
            libvlc_media_player_ = LibVlcAPI.libvlc_media_player_new(libvlc_instance_);
        }
         
        /// <summary>
        /// 设置句柄到指定窗体
        /// </summary>
        /// <param name="wndHandle"></param>
        public void SetRenderWindow(int wndHandle)
        {
            // A window handle of 0 leaves the player's output target unchanged.
            if (libvlc_instance_ != IntPtr.Zero && wndHandle != 0)
            {
                // On Windows the handle is passed as an HWND; elsewhere the same int is
                // reinterpreted as an unsigned X11 window id.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    LibVlcAPI.libvlc_media_player_set_hwnd(libvlc_media_player_, wndHandle);
                else
                    LibVlcAPI.libvlc_media_player_set_xwindow(libvlc_media_player_, (uint)wndHandle); // an X11 window id
            }
        }
         
        /// <summary>
        /// 加载播放文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public bool LoadFile(string filePath)
        {
            // A missing file returns false before any native call, so the current media and
            // Duration are left as they were.
            if (!File.Exists(filePath))
                return false;
            IntPtr pMedia = LibVlcAPI.libvlc_media_new_path(libvlc_instance_, filePath);
            if (pMedia != IntPtr.Zero)
            {
                // Parsing runs before the length is read so that the duration is known on the next
                // line.
                LibVlcAPI.libvlc_media_parse(pMedia);
                // libVLC gives milliseconds; dividing by 1000 gives seconds, e.g. 90500 becomes
                // 90.5.
                duration_ = LibVlcAPI.libvlc_media_get_duration(pMedia) / 1000d;//获取影片持续的时间
                //挂载IntPtr到播放节点上
                LibVlcAPI.libvlc_media_player_set_media(libvlc_media_player_, pMedia);
                //释放（因为已经将IntPtr挂载到播放节点上了，所以此处可以直接释放IntPtr）
                LibVlcAPI.libvlc_media_release(pMedia); 
                //开始播放 
                LibVlcAPI.libvlc_media_player_play(libvlc_media_player_);
                return true;
            }
            // Reached when libVLC returns no media handle for the path; the player state is
            // untouched.
            return false;
        }

        /// <summary>
        /// 播放非创建状态的媒体,如点了暂停又要播放
        /// </summary>
        /// <param name="filePath"></param>
        public void LoadFileNotNew(string filePath)
        {
            // Same sequence as LoadFile but without the file-existence check and without reporting
            // success, so a failed load is silent.
            IntPtr pMedia = LibVlcAPI.libvlc_media_new_path(libvlc_instance_, filePath);

            if (pMedia != IntPtr.Zero)
            {
                LibVlcAPI.libvlc_media_parse(pMedia);
                duration_ = LibVlcAPI.libvlc_media_get_duration(pMedia) / 1000d;//获取影片持续的时间
                LibVlcAPI.libvlc_media_player_set_media(libvlc_media_player_, pMedia);
                LibVlcAPI.libvlc_media_release(pMedia);
                LibVlcAPI.libvlc_media_player_play(libvlc_media_player_);
            }
        }
        
        /// <summary>
        /// 播放
        /// </summary>
        public void Play()
        {
            if (libvlc_media_player_ != IntPtr.Zero)
                LibVlcAPI.libvlc_media_player_play(libvlc_media_player_);
        }

        /// <summary>
        /// 暂停操作
        /// </summary>
        public void Pause()
        {
            if (libvlc_media_player_ != IntPtr.Zero)
                LibVlcAPI.libvlc_media_player_pause(libvlc_media_player_);
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void Stop()
        {
            if (libvlc_media_player_ != IntPtr.Zero)
            {
                LibVlcAPI.libvlc_media_player_stop(libvlc_media_player_);
            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public void Release()
        {
            if (libvlc_media_player_ != IntPtr.Zero) 
                LibVlcAPI.libvlc_media_player_release(libvlc_media_player_);
        }

        /// <summary>
        /// 取得播放时间
        /// </summary>
        /// <returns></returns>
        public double GetPlayTime()
        {
            // Milliseconds from libVLC divided into seconds, e.g. 2500 becomes 2.5.
            return LibVlcAPI.libvlc_media_player_get_time(libvlc_media_player_) / 1000.0f;
        }
         
        /// <summary>
        /// 获取毫秒级播放时间
        /// </summary>
        /// <returns></returns>
        public long GetPlayTimeMillis()
        {
            return LibVlcAPI.libvlc_media_player_get_time(libvlc_media_player_);
        }

        /// <summary>
        /// 获取毫秒级的播放时间
        /// </summary>
        /// <returns></returns>
        public long GetPlayTotalTimeMillis()
        {
            // Asks the player for the current media length in milliseconds, unlike Duration, which
            // is the value cached in seconds at load time.
            return LibVlcAPI.libvlc_media_player_get_length(libvlc_media_player_);
        }

        
        /// <summary>
        /// 用于seek操作
        /// </summary>
        /// <param name="seekTime"></param>
        public void SetPlayTime(double seekTime)
        {
            // Seconds are turned into whole milliseconds, e.g. 12.3456 becomes 12345; the cast
            // drops the fraction.
            LibVlcAPI.libvlc_media_player_set_time(libvlc_media_player_, (long)(seekTime * 1000));
        }
         
        /// <summary>
        /// 取得当前播放音量
        /// </summary>
        /// <returns></returns>
        public int GetVolume()
        {
            // Returns the player's volume as libVLC reports it, read fresh on each call.
            return LibVlcAPI.libvlc_audio_get_volume(libvlc_media_player_);
        }

        /// <summary>
        /// 设置当前音量
        /// </summary>
        /// <param name="volume"></param>
        public void SetVolume(int volume)
        {
            LibVlcAPI.libvlc_audio_set_volume(libvlc_media_player_, volume);
        }

        /// <summary>
        /// 设置全屏
        /// </summary>
        /// <param name="istrue"></param>
        public void SetFullScreen(bool istrue)
        {
            // libVLC takes the fullscreen flag as an int, so true maps to 1 and false to 0.
            LibVlcAPI.libvlc_set_fullscreen(libvlc_media_player_, istrue ? 1 : 0);
        }

        /// <summary>
        /// 影片的总长度(在调用load加载文件后，会初始化该值)
        /// </summary>
        public double Duration
        {
            // Holds the value cached by the last load in seconds, not a live query.
            get { return duration_; }
        }
        #endregion

        /// <summary>
        /// libVLC returns an int flag, and only the value 1 counts as playing.
        /// </summary>
        public bool IsPlaying
        {
            // False while paused, stopped or at the end.
            get { return LibVlcAPI.libvlc_media_player_is_playing(libvlc_media_player_) == 1; } 
        }
    }

}
