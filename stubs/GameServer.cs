// 游戏服务器的替身，只编译进示例程序：在 http://localhost:8360/ 上监听，
// 对每个 POST 回答 {"errno":0,"errmsg":"","data":D}，D 是请求体 JSON 中的 "data"。
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameFramework.Example
{
    /// <summary>
    /// 游戏服务器替身。
    /// </summary>
    public sealed class GameServer
    {
        private readonly HttpListener m_Listener;

        /// <summary>
        /// 初始化游戏服务器替身的新实例。
        /// </summary>
        /// <param name="prefix">监听的网址前缀。</param>
        public GameServer(string prefix)
        {
            m_Listener = new HttpListener();
            m_Listener.Prefixes.Add(prefix);
        }

        /// <summary>
        /// 开始监听，在后台线程中回答请求。
        /// </summary>
        public void Start()
        {
            m_Listener.Start();
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// 停止监听。
        /// </summary>
        public void Stop()
        {
            m_Listener.Stop();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context = null;
                try
                {
                    context = m_Listener.GetContext();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }

                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                JObject answer = new JObject();
                answer["errno"] = 0;
                answer["errmsg"] = "";
                answer["data"] = JObject.Parse(body)["data"];
                byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }
    }
}
