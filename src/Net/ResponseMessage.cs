/*
 * Shape of a JSON reply: errno, errmsg and a payload of type T, converted to and from JSON through
 * Utility.Json. The channel builds a ResponseMessage<object> for the error body it fires on
 * failure or timeout.
 */
using System.Text;

namespace GameFramework.Net
{
    /// <summary>
    /// 响应消息
    /// </summary>
    /// <typeparam name="T">消息类型</typeparam>
    public class ResponseMessage<T>:IResponseMessage where T:new()
    {
        /// <summary>
        /// 初始化响应消息的新实例
        /// </summary>
        public ResponseMessage()
        {
            errno = 0;
            errmsg = "";
            // A new T is created here, which is why T requires a parameterless constructor.
            data = new T();
        }

        /// <summary>
        /// 初始化响应消息的新实例
        /// </summary>
        /// <param name="t">响应的数据</param>
        public ResponseMessage(T t)
        {
            errno = 0;
            errmsg = "";
            data = t;
        }
  
        //错误标示符
        public int errno { get; set; }
        
        //错误消息
        public string errmsg { get; set; }

        //业务数据
        public T data { get; set; }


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
            string str = SerializeToString();
            return System.Text.Encoding.UTF8.GetBytes(str);
        }


        /// <summary>
        /// 字符串JSON数组的数据设置
        /// </summary>
        /// <param name="value">JSON字符串</param>
        public void ParseFromString(string value)
        {
            // Fills this instance in place from the JSON rather than returning a new object.
            Utility.Json.ToObject(value, this);     
        }

        /// <summary>
        /// 字符串数组的数据设置
        /// </summary>
        /// <param name="value">JSON字符串</param>
        public void ParseFromArray(byte[] value)
        {
             // The bytes are decoded as UTF-8 before parsing.
             string str = System.Text.Encoding.UTF8.GetString(value);
             ParseFromString(str);
        }

        public string DebugString()
        {
            return Utility.Json.ToJson(this);
        }



    }
}
