using System.Collections.Generic;

namespace GameFramework.Net
{
    /// <summary>
    /// http信道接口。
    /// </summary>
    public interface IHttpChannel
    {
        /// <summary>
        /// 获取Http网络频道名称。
        /// </summary>
        string Name
        {
            get;
        }

        /// <summary>
        /// 获取或设置http网址。
        /// </summary>
        string BaseUrl
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置语言标识。
        /// </summary>
        string AcceptLanguage
        {
            get;
            set;
        }

        string jwt { get; set; }

        /// <summary>
        /// 获取消息缓冲区长度。
        /// </summary>
        int PendingRequestCount
        {
            // A count of requests held by the channel, not a byte length.
            get;
        }

        /// <summary>
        /// 注册所有消息处理函数。
        /// </summary>
        /// <param name="handler">http消息处理函数。</param>
        void RegisterHandler(IResponseHandler handler);

        /// <summary>
        /// 添加web信道请求事件处理函数。
        /// </summary>
        event GameFrameworkFunc<string, Dictionary<string, string>, byte[], int> AddWebRequestDelegate;

        /// <summary>
        /// 发送请求。
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="msg"></param>
        /// <returns></returns>
        bool Send<T>(T msg) where T : new();

        /// <summary>
        /// Web请求开始事件。
        /// </summary>
        /// <param name="sender">事件来源。</param>
        /// <param name="e">事件参数。</param>
        void OnWebRequestStart(object sender, GameFrameworkEventArgs e);

        /// <summary>
        /// Web请求成功事件。
        /// </summary>
        /// <param name="sender">事件来源。</param>
        /// <param name="e">事件参数。</param>
        void OnWebRequestSuccess(object sender, GameFrameworkEventArgs e);

        /// <summary>
        /// Web请求失败事件。
        /// </summary>
        /// <param name="sender">事件来源。</param>
        /// <param name="e">事件参数。</param>
        void OnWebRequestFailure(object sender, GameFrameworkEventArgs e);
    }
}
