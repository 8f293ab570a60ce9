namespace GameFramework.UI
{
    /// <summary>
    /// 读取状态
    /// </summary>
    public enum LoadInfoState
    {
        /// <summary>
        /// 初始态
        /// </summary>
        None,

        /// <summary>
        /// 加载状态
        /// </summary>
        Loading,

        /// <summary>
        /// 等待状态
        /// </summary>
        Wait,

        /// <summary>
        /// 加载完成
        /// </summary>
        Loaded
    }
}
