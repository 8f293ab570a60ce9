/*
 * Carries one HTTP reply's text and its relative request URL. Its Id, the hash of that URL, routes
 * it to handlers registered with the same hash.
 */
namespace GameFramework.Net
{
    /// <summary>
    /// GameFramework事件参数
    /// </summary>
    public class ResponseEventArgs: BaseEventArgs
    {
        public override int Id
        {
            get
            {
                // URL must be set before Id is read.
                return URL.GetHashCode();
            }
        }

        /// <summary>
        /// 请求的url
        /// </summary>
        public string URL { get; set; }

        /// <summary>
        /// 清理事件参数。
        /// </summary>
        public override void Clear()
        {
            URL = null;
            data = null;
        }

        public string data { get; set; }

        public T GetData<T>()
        {
            return Utility.Json.ToObject<T>(data);
        }
    }
}
