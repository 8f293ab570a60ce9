using GameFramework.Lua;

namespace GameFramework.Net
{
    /// <summary>
    /// Http返回响应接口。
    /// </summary>
    public interface IResponseHandler
    {
        /// <summary>
        /// 获取消息ID。
        /// </summary>
        int Id
        {
            // The handler is registered on a channel and receives responses through Handle.
            get;
        }

        /// <summary>
        /// 注册回调并处理消息。
        /// </summary>
        /// <param name="sender">事件来源。</param>
        /// <param name="response">网络返回数据事件。</param>
        void Handle(object sender, ResponseEventArgs response);
    }
}
