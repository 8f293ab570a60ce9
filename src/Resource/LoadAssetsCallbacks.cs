namespace GameFramework.Resource
{
    /// <summary>
    /// 加载资源回调函数集。
    /// </summary>
    public sealed class LoadAssetsCallbacks
    {
        private readonly LoadAssetsFinishCallback m_LoadAssetSuccessCallback;
        private readonly LoadAssetsUpdateCallback m_LoadAssetsUpdateCallback;
        /// <summary>
        /// 初始化加载资源回调函数集的新实例。
        /// </summary>
        /// <param name="loadAssetsFinishCallback">加载资源成功回调函数。</param>
        public LoadAssetsCallbacks(LoadAssetsFinishCallback loadAssetsFinishCallback)
            : this(loadAssetsFinishCallback, null)
        {
        }
        /// <summary>
        /// 初始化加载资源回调函数集的新实例。
        /// </summary>
        /// <param name="LoadAssetsFinishCallback">加载资源成功回调函数。</param>
        /// <param name="LoadAssetsUpdateCallback">加载资源更新进度回调函数。</param>
        public LoadAssetsCallbacks(LoadAssetsFinishCallback LoadAssetsFinishCallback, LoadAssetsUpdateCallback LoadAssetsUpdateCallback)
        {
            // Either callback may be null. The single-argument constructor always passes null for
            // the update callback, so callers must check before invoking it.
            m_LoadAssetSuccessCallback = LoadAssetsFinishCallback;
            m_LoadAssetsUpdateCallback = LoadAssetsUpdateCallback;
        }

        /// <summary>
        /// 获取加载资源成功回调函数。
        /// </summary>
        public LoadAssetsFinishCallback LoadAssetsFinishCallback
        {
            get
            {
                return m_LoadAssetSuccessCallback;
            }
        }

        /// <summary>
        /// 获取加载资源更新进度回调函数。
        /// </summary>
        public LoadAssetsUpdateCallback LoadAssetsUpdateCallback
        {
            get
            {
                return m_LoadAssetsUpdateCallback;
            }
        }
    }
}
