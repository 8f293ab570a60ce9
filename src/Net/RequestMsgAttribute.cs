/*
 * Marks a request class with the URL it is sent to. In the example, each request's URL matches the
 * MessageHandler of the class that handles its answer.
 */
using System;

namespace GameFramework.Net
{
    /// <summary>
    /// 请求消息特性类，标明请求类型的网址。
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class RequestMsgAttribute : Attribute
    {
        /// <summary>
        /// 初始化请求消息特性类的新实例。
        /// </summary>
        /// <param name="url">请求的网址。</param>
        public RequestMsgAttribute(string url)
        {
            URL = url;
        }

        /// <summary>
        /// 获取请求的网址。
        /// </summary>
        public string URL
        {
            get;
            // Only the constructor sets the URL.
            private set;
        }
    }
}
