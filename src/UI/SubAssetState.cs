namespace GameFramework.UI
{
    /// <summary>
    /// 子资源状态。
    /// </summary>
    public enum SubAssetState
    {
        /// <summary>
        /// 初始态
        /// </summary>
        None,

        /// <summary>
        /// 等待加载
        /// </summary>
        WaitLoad,

        /// <summary>
        /// 加载完成
        /// </summary>
        Loaded
    }
}
