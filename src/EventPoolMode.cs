namespace GameFramework
{
    /// <summary>
    /// 事件池模式。
    /// </summary>
    internal enum EventPoolMode
    {
        /// <summary>
        /// 默认事件池模式。
        /// </summary>
        Default = 0
    }
}
