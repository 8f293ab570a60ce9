namespace GameFramework.Net.Event
{
    /// <summary>
    /// Http协议登录的事件参数
    /// </summary>
    public sealed class LoginEventArgs : GameFrameworkEventArgs
    {
        /// <summary>
        /// 事件值
        /// </summary>
        public static readonly int EventId = typeof(LoginEventArgs).GetHashCode();


        /// <summary>
        /// 获取事件编号。
        /// </summary>
        public int Id
        {
            get
            {
                // EventId is the hash of the Type object. It is fixed for one process run but is
                // not a constant to persist or compare across runs.
                return EventId;
            }
        }

        /// <summary>
        /// 获取或设置错误码
        /// </summary>
        public int errno { get; set; }

        /// <summary>
        /// 获取或设置错误信息
        /// </summary>
        public string errmsg { get; set; }

        /// <summary>
        /// 获取或设置玩家ID
        /// </summary>
        public long userId { get; set; }


        /// <summary>
        /// 清理事件参数。
        /// </summary>
        public void Clear()
        {
            // Resets every field so a pooled instance carries nothing over. userId 0 stands for no
            // user.
            errno = 0;
            errmsg = null;
            userId = 0;
        }
    }
}
