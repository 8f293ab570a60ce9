/*
 * Wraps one request payload of type T with the jwt in force when it was queued, the serial id the
 * web request layer assigned, and the relative URL taken from T's RequestMsgAttribute. The channel
 * reads GetURL to build the full address and to key the response. It uses SerializeToArray for the
 * body and the serial id to match web request events.
 */
using System;
using System.Reflection;
using System.Text;

namespace GameFramework.Net
{
    /// <summary>
    /// 请求消息
    /// </summary>
    /// <typeparam name="T">消息类型</typeparam>
    public class RequestMessage<T> : IRequestMessage where T : new()
    {
        /// <summary>
        /// Cached relative URL. An empty result from the attribute lookup is not kept, so a T
        /// without RequestMsgAttribute repeats the reflection on every call.
        /// </summary>
        private string m_URL;
        /// <summary>
        /// Stays at zero until the channel calls SetSerialId as it sends the message.
        /// </summary>
        private int m_SerialId;

        /// <summary>
        /// 初始化请求消息的新实例
        /// </summary>
        public RequestMessage()
        {
            jwt = "";
            data = default(T);
        }


        /// <summary>
        ///初始化请求消息的新实例
        /// </summary>
        /// <param name="t">请求的数据</param>
        public RequestMessage(T t)
        {
            jwt = "";
            data = t;
        }

        // 网站颁发的证明
        public string jwt { get; set; }

        //业务数据
        public T data { get; set; }

        public void SetSerialId(int id)
        {
            m_SerialId = id;
        }

        public int GetSerialId()
        {
            return m_SerialId;
        }

        /// <summary>
        /// 获取消息编号。
        /// </summary>
        public int GetId()
        {
            // Gives the same hash as the Id of a response handler whose attribute names this URL.
            return GetURL().GetHashCode();
        }

        /// <summary>
        /// 获取URL
        /// </summary>
        /// <returns>URL</returns>
        public string GetURL()
        {

            if (string.IsNullOrEmpty(m_URL))
            {
                m_URL = GetURLFromAttribute();
            }

            return m_URL;
        }

        /// <summary>
        /// 通过属性进行URL获取
        /// </summary>
        /// <returns>URL</returns>
        private string GetURLFromAttribute()
        {
            string url = "";
            // The first RequestMsgAttribute found supplies the URL. If none is found the result is
            // the empty string.
            Attribute[] attributes = Attribute.GetCustomAttributes(typeof(T));
            foreach (Attribute attr in attributes)
            {
                if (attr is RequestMsgAttribute)
                {
                    url = ((RequestMsgAttribute)attr).URL;
                    break;
                }
            }
            return url;
        }

        /// <summary>
        /// 序列化为字符串JSON
        /// </summary>
        /// <returns></returns>
        public string SerializeToString()
        {
            return Utility.Json.ToJson(this);
        }

        /// <summary>
        /// 序列化为字符串数组
        /// </summary>
        /// <returns></returns>
        public byte[] SerializeToArray()
        {
            // Returns the UTF-8 bytes of the JSON text, which is the exact body the channel posts.
            string str = SerializeToString();
            return System.Text.Encoding.UTF8.GetBytes(str);
        }


        /// <summary>
        /// 字符串JSON数组的数据设置
        /// </summary>
        /// <param name="value">JSON字符串</param>
        public void ParseFromString(string value)
        {
            // Fills this instance in place rather than returning a new one.
            Utility.Json.ToObject(value, this); 
        }

        /// <summary>
        /// 字符串数组的数据设置
        /// </summary>
        /// <param name="value">JSON字符串</param>
        public void ParseFromArray(byte[] value)
        {
            string str = System.Text.Encoding.UTF8.GetString(value);
            ParseFromString(str);
        }

        public string DebugString()
        {
            return Utility.Json.ToJson(this);
        }



    }
}
