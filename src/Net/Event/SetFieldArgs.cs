namespace GameFramework.Net.Event
{
    /// <summary>
    /// Http协议设置用户信息的事件参数
    /// </summary>
    public sealed class SetFieldArgs : GameFrameworkEventArgs
    {
        /// <summary>
        /// 获取事件编号
        /// </summary>
        private static readonly int EventId = typeof(SetFieldArgs).GetHashCode();

        /// <summary>
        /// 获取事件编号
        /// </summary>
        private int Id
        {
            get
            {
                // Both Id and EventId are private, so outside code cannot read this event's id
                // through them.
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
        /// 用户信息的键
        /// </summary>
        public string fieldName { get; set; }

        /// <summary>
        /// 用户信息的值
        /// </summary>
        public string fieldValue { get; set; }

        /// <summary>
        /// 清理事件参数。
        /// </summary>
        public void Clear()
        {
            // Resets every field so a pooled instance carries nothing over into its next use.
            errno = 0;
            errmsg = null;
            fieldName = null;
            fieldValue = null;
        }
    }
}
