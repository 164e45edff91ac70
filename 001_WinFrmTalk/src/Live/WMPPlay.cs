using System;

namespace WinFrmTalk.Live
{
    /// <summary>
    /// Stream address, local source path, and the action to run afterwards.
    /// </summary>
    public class WMPPlay
    {
        /// <summary>
        /// m3u8地址
        /// </summary>
        public string rtmp_url { set; get; }

        /// <summary>
        /// 源视频本地地址
        /// </summary>
        public string outFile_url { set; get; }
        
        /// <summary>
        /// 解码m3u8后的方法
        /// </summary>
        public Action action { set; get; }
    }
}
