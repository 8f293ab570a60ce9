/*
 * Base for HTTP response handlers. A subclass marked with MessageHandlerAttribute takes that
 * attribute's URL, and its hash as Id, which RegisterHandler uses to subscribe Handle to responses
 * for that URL.
 */
using System;
using System.Reflection;

namespace GameFramework.Net
{
    /// <summary>
    /// Http服务器返回消息的处理基类
    /// </summary>
    public abstract class ResponsetHandlerBase: IResponseHandler
    {
        private string m_URL;

        /// <summary>
        /// 处理服务器返回消息的回调函数
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="response">事件内容。</param>
        public abstract void Handle(object sender, ResponseEventArgs response);

        /// <summary>
        /// 获取对应的网址
        /// </summary>
        /// <returns>网址</returns>
        private string GetURL()
        {
            string url = "";
            // Reads attributes from the runtime subclass type, not this base class. The first
            // MessageHandlerAttribute found supplies the URL, and none gives the empty string.
            Attribute[] attributes = Attribute.GetCustomAttributes(this.GetType());
            foreach (Attribute attr in attributes)
            {
                if (attr is MessageHandlerAttribute)
                {
                    url = ((MessageHandlerAttribute)attr).URL;
                    break;
                }
            }
            return url;
        }

        /// <summary>
        /// 获取Hash值
        /// </summary>
        public int Id
        {
            get
            {
                return URL.GetHashCode();
            }
        }

        /// <summary>
        /// 获取URL 
        /// </summary>
        public string URL
        {
            get
            {
                // An empty URL is not cached, so it is looked up again on every read.
                if (string.IsNullOrEmpty(m_URL))
                {
                    m_URL = GetURL();
                }

                return m_URL;
            }
        }

    }
}
