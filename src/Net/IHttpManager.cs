using GameFramework.Network;
using System.Collections.Generic;

namespace GameFramework.Net
{
    /// <summary>
    /// HTTP请求管理器接口。
    /// </summary>
    public interface IHttpManager
    {
        /// <summary>
        /// 获取HTTP请求数量。
        /// </summary>
        int HttpChannelCount
        {
            // Counts channels, not individual requests.
            get;
        }

        /// <summary>
        /// 检查是否存在Http网络频道。
        /// </summary>
        /// <param name="name">Http网络频道名称。</param>
        /// <returns>是否存在Http网络频道。</returns>
        bool HasHttpChannel(string name);

        /// <summary>
        /// 获取Http网络频道。
        /// </summary>
        /// <param name="name">Http网络频道名称。</param>
        /// <returns>要获取的Http网络频道。</returns>
        IHttpChannel GetHttpChannel(string name);

        /// <summary>
        /// 获取所有Http网络频道。
        /// </summary>
        /// <returns>所有Http网络频道。</returns>
        IHttpChannel[] GetAllHttpChannels();

        /// <summary>
        /// 创建Http网络频道。
        /// </summary>
        /// <param name="name">Http网络频道名称。</param>
        /// <param name="httpChannelHelper">Http网络频道辅助器。</param>
        /// <returns>要创建的Http网络频道。</returns>
        IHttpChannel CreateHttpChannel(string name, IHttpChannelHelper httpChannelHelper);

        /// <summary>
        /// 销毁Http网络频道。
        /// </summary>
        /// <param name="name">Http网络频道名称。</param>
        /// <returns>是否销毁Http网络频道成功。</returns>
        bool DestroyHttpChannel(string name);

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

        /// <summary>
        /// 添加web信道请求事件处理函数。
        /// </summary>
        event GameFrameworkFunc<string, Dictionary<string, string>, byte[], int> AddWebRequestDelegate;

        /// <summary>
        /// 添加web信道请求。
        /// </summary>
        /// <param name="webRequestUri">网络请求的远程地址。</param>
        /// <param name="headers">添加头。</param>
        /// <param name="postData">附加推送数据流。</param>
        /// <returns >新增web请求的序列编号。</returns >
        int AddWebRequest(string webRequestUri, Dictionary<string, string> headers, byte[] postData);
    }
}
