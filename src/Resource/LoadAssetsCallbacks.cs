/*
 * Holds the finish callback and an optional progress callback for one multi-asset load. Both are
 * fixed at construction and can only be read afterwards.
 */
namespace GameFramework.Resource
{
    /// <summary>
    /// 加载资源回调函数集。
    /// </summary>
    public sealed class LoadAssetsCallbacks
    {
        private readonly LoadAssetsFinishCallback m_LoadAssetsFinishCallback;
        /// <summary>
        /// Null when built with the one-argument constructor. Read it through
        /// LoadAssetsUpdateCallback and test it for null before calling it.
        /// </summary>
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
        /// <param name="loadAssetsFinishCallback">加载资源成功回调函数。</param>
        /// <param name="loadAssetsUpdateCallback">加载资源更新进度回调函数。</param>
        public LoadAssetsCallbacks(LoadAssetsFinishCallback loadAssetsFinishCallback, LoadAssetsUpdateCallback loadAssetsUpdateCallback)
        {
            // The finish callback is stored exactly as given, with no null check.
            m_LoadAssetsFinishCallback = loadAssetsFinishCallback;
            m_LoadAssetsUpdateCallback = loadAssetsUpdateCallback;
        }

        /// <summary>
        /// 获取加载资源成功回调函数。
        /// </summary>
        public LoadAssetsFinishCallback LoadAssetsFinishCallback
        {
            get
            {
                return m_LoadAssetsFinishCallback;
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
