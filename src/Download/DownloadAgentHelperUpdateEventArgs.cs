/*
 * Carries one chunk of data from a download agent helper as an event argument: a length and a byte
 * array, both fixed when the object is built.
 */
namespace GameFramework.Download
{
    /// <summary>
    /// 下载代理辅助器更新下载数据流事件。
    /// </summary>
    public sealed class DownloadAgentHelperUpdateEventArgs : GameFrameworkEventArgs
    {
        private readonly byte[] m_Bytes;

        /// <summary>
        /// 初始化下载代理辅助器更新下载数据流事件。
        /// </summary>
        public DownloadAgentHelperUpdateEventArgs(int length, byte[] bytes)
        {
            Length = length;
            // The array reference is kept as passed, and GetBytes returns that same array; Length
            // is not checked against the array's size.
            m_Bytes = bytes;
        }

        /// <summary>
        /// 获取当前缓存大小。
        /// </summary>
        public int Length
        {
            get;
            private set;
        }

        /// <summary>
        /// 获取下载的数据。
        /// </summary>
        /// <returns>下载的数据。</returns>
        public byte[] GetBytes()
        {
            return m_Bytes;
        }
    }
}
