namespace WinFrmTalk.socket
{
    // 连接状态机定义
    public enum SocketConnectionState
    {
        /// <summary>
        /// 状态按连接流程排序：断开、连接、认证、已认证
        /// </summary>
        Disconnected,    // 已断开
        Connecting,      // 正在建立TCP连接
        Connected,       // TCP已连接
        Authenticating,  // 正在认证
        Authenticated,   // 已认证（登录成功）
        /// <summary>
        /// 与正常流程分开的终止状态
        /// </summary>
        LoginConflict    // 登录冲突
    }
}
