/*
 * Marks a response handler class with the URL whose answers it handles. In the example, each
 * handler shares its URL with the RequestMsg on the matching request type.
 */
using System;

namespace GameFramework.Net
{
    /// <summary>
    /// 消息处理特性类，标明处理函数对应的网址。
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class MessageHandlerAttribute : Attribute
    {
        /// <summary>
        /// 初始化消息处理特性类的新实例。
        /// </summary>
        /// <param name="url">处理的网址。</param>
        public MessageHandlerAttribute(string url)
        {
            URL = url;
        }

        /// <summary>
        /// 获取处理的网址。
        /// </summary>
        public string URL
        {
            get;
            // Only the constructor sets the URL.
            private set;
        }
    }
}
