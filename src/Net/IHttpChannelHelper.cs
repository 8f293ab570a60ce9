namespace GameFramework.Net
{
    /// <summary>
    /// http请求辅助器接口。
    /// </summary>
    public interface IHttpChannelHelper
    {
        /// <summary>
        /// 初始化网络频道辅助器。
        /// </summary>
        /// <param name="httpChannel">关联Http网络频道。</param>
        void Initialize(IHttpChannel httpChannel);

        /// <summary>
        /// 关闭网络频道辅助器。
        /// </summary>
        void Shutdown();
    }
}
