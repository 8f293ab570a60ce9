/*
 * Keeps named HTTP channels, each sending its queued JSON requests one at a time and turning the
 * replies into events keyed by the request's URL. A channel never starts a web request on its own.
 * Its AddWebRequest call goes to this manager's AddWebRequest, which calls the subscribers of
 * AddWebRequestDelegate and returns their serial id. The web request layer reports start, success
 * and failure to the manager's OnWebRequest handlers, which pass each event to every channel. Only
 * a channel whose queue head carries that serial id reacts. On each Update a channel first runs
 * its event pool and then steps its state machine: Idle, Sending, Processing, ProcessDone, and
 * back to Idle.
 */
using System;
using System.Collections.Generic;
using GameFramework;
using GameFramework.WebRequest;
using GameFramework.Net;

namespace GameFramework.Net
{
    /// <summary>
    /// Http管理器
    /// </summary>
    internal sealed class HttpManager : GameFrameworkModule, IHttpManager
    {
        /// <summary>
        /// Channels by name. A null name is stored and looked up as the empty string, so null and
        /// the empty string refer to the same channel.
        /// </summary>
        private readonly Dictionary<string, HttpChannel> m_HttpChannels;
        /// <summary>
        /// Subscribers that actually start the web request and return its serial id. If several are
        /// added, the value returned is the last one called, as with any multicast delegate.
        /// </summary>
        private event GameFrameworkFunc<string, Dictionary<string, string>, byte[], int> m_AddWebRequestDelegate;

        /// <summary>
        /// 初始化Http管理器的新实例
        /// </summary>
        public HttpManager()
        {
            m_HttpChannels = new Dictionary<string, HttpChannel>();
        }

        /// <summary>
        /// 获取Http连接通道数量
        /// </summary>
        public int HttpChannelCount
        {
            get
            {
                return m_HttpChannels.Count;
            }
        }

        /// <summary>
        /// 游戏框架模块轮询
        /// </summary>
        /// <param name="elapseSeconds">逻辑流逝时间，以秒为单位</param>
        /// <param name="realElapseSeconds">真实流逝时间，以秒为单位</param>
        internal override void Update(float elapseSeconds, float realElapseSeconds)
        {
            // Changing m_HttpChannels while this loop runs, for example creating or destroying a
            // channel from code that a channel's Update reaches, throws InvalidOperationException,
            // because a Dictionary cannot be modified during enumeration.
            foreach (KeyValuePair<string, HttpChannel> httpChannel in m_HttpChannels)
            {
                httpChannel.Value.Update(elapseSeconds, realElapseSeconds);
            }
        }

        /// <summary>
        /// 关闭并清理Http管理器
        /// </summary>
        internal override void Shutdown()
        {
            // Every channel shuts down its event pool and its helper before the dictionary is
            // emptied.
            foreach (KeyValuePair<string, HttpChannel> httpChannel in m_HttpChannels)
            {
                httpChannel.Value.Shutdown();
            }

            m_HttpChannels.Clear();
        }

        /// <summary>
        /// 检查是否存在Http连接通道
        /// </summary>
        /// <param name="name">Http连接通道名称</param>
        /// <returns>是否存在Http连接通道</returns>
        public bool HasHttpChannel(string name)
        {
            return m_HttpChannels.ContainsKey(name ?? string.Empty);
        }

        /// <summary>
        /// 获取Http连接通道
        /// </summary>
        /// <param name="name">Http连接通道名称</param>
        /// <returns>要获取的Http连接通道</returns>
        public IHttpChannel GetHttpChannel(string name)
        {
            HttpChannel httpChannel = null;
            // Returns the channel through its interface, or null when no channel has that name.
            if (m_HttpChannels.TryGetValue(name ?? string.Empty, out httpChannel))
            {
                return httpChannel;
            }
            return null;
        }

        /// <summary>
        /// 获取所有Http连接通道
        /// </summary>
        /// <returns>所有Http连接通道</returns>
        public IHttpChannel[] GetAllHttpChannels()
        {
            int index = 0;
            // The array is sized to the current count and filled in dictionary enumeration order.
            // With no channels the result is an empty array, not null.
            IHttpChannel[] results = new IHttpChannel[m_HttpChannels.Count];
            foreach (KeyValuePair<string, HttpChannel> httpChannel in m_HttpChannels)
            {
                results[index++] = httpChannel.Value;
            }
            return results;
        }

        /// <summary>
        /// 创建Http连接通道
        /// </summary>
        /// <param name="name">Http连接通道名称</param>
        /// <param name="httpChannelHelper">Http连接通道辅助器</param>
        /// <returns>要创建的Http连接通道</returns>
        public IHttpChannel CreateHttpChannel(string name, IHttpChannelHelper httpChannelHelper)
        {
            if (httpChannelHelper == null)
            {
                throw new GameFrameworkException("Http channel helper is invalid.");
            }

            // Duplicate names are rejected. This includes a second null or empty name, since both
            // map to the empty key.
            if (HasHttpChannel(name))
            {
                throw new GameFrameworkException(string.Format("Already exist http channel '{0}'.", name ?? string.Empty));
            }

            HttpChannel httpChannel = new HttpChannel(name, httpChannelHelper);
            // Hooks the channel to this manager's AddWebRequest, which reads
            // m_AddWebRequestDelegate at call time. A channel created before any subscriber exists
            // still reaches subscribers added later.
            httpChannel.AddWebRequestDelegate += AddWebRequest;
            m_HttpChannels.Add(name ?? string.Empty, httpChannel);
            return httpChannel;
        }

        /// <summary>
        /// 销毁Http连接通道
        /// </summary>
        /// <param name="name">Http连接通道名称</param>
        /// <returns>是否销毁Http连接通道成功</returns>
        public bool DestroyHttpChannel(string name)
        {
            HttpChannel httpChannel = null;
            if (m_HttpChannels.TryGetValue(name ?? string.Empty, out httpChannel))
            {
                // Returns false for an unknown name. Otherwise the channel is shut down first and
                // then removed.
                httpChannel.Shutdown();
                return m_HttpChannels.Remove(name ?? string.Empty);
            }
            return false;
        }

        /// <summary>
        /// Web请求开始时的事件处理函数
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件内容</param>
        public void OnWebRequestStart(object sender, GameFrameworkEventArgs e)
        {
            // Broadcast to every channel. Each channel ignores the event unless its serial id
            // matches the head of that channel's queue. The same holds for the success and failure
            // handlers below.
            foreach (KeyValuePair<string, HttpChannel> httpChannel in m_HttpChannels)
            {
                httpChannel.Value.OnWebRequestStart(sender, e);
            }
        }

        /// <summary>
        /// Web请求成功时的事件处理函数
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件内容</param>
        public void OnWebRequestSuccess(object sender, GameFrameworkEventArgs e)
        {
            foreach (KeyValuePair<string, HttpChannel> httpChannel in m_HttpChannels)
            {
                httpChannel.Value.OnWebRequestSuccess(sender, e);
            }
        }

        /// <summary>
        /// Web请求失败时的事件处理函数
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件内容</param>
        public void OnWebRequestFailure(object sender, GameFrameworkEventArgs e)
        {
            foreach (KeyValuePair<string, HttpChannel> httpChannel in m_HttpChannels)
            {
                httpChannel.Value.OnWebRequestFailure(sender, e);
            }
        }


        /// <summary>
        /// Public add and remove onto m_AddWebRequestDelegate. Whoever starts web requests
        /// subscribes here.
        /// </summary>
        public event GameFrameworkFunc<string, Dictionary<string, string>, byte[], int> AddWebRequestDelegate
        {
            add { m_AddWebRequestDelegate += value; }
            remove { m_AddWebRequestDelegate -= value; }
        }

        /// <summary>
        /// Called by channels through their own AddWebRequestDelegate. It passes the full URL, the
        /// channel's shared headers and the UTF-8 JSON body.
        /// </summary>
        public int AddWebRequest(string webRequestUri, Dictionary<string,string> headers, byte[] postData)
        {
            if (m_AddWebRequestDelegate != null)
            {
                return m_AddWebRequestDelegate(webRequestUri, headers, postData);
            }
            // With no subscriber, -1 becomes the head message's serial id. No start event can
            // match it, so the channel stays in Sending until the sending timeout and then sends
            // again from Idle.
            return -1;
        }

        /// <summary>
        /// Http连接通道
        /// </summary>
        private sealed class HttpChannel : IHttpChannel, IDisposable
        {
            /// <summary>
            /// Limit in seconds for both the Sending and the Processing state. It is compared with
            /// real elapsed time summed over Updates, and because it is static one value serves
            /// every channel.
            /// </summary>
            private static float DefaultWebRequestTimeout = 99f;

            /// <summary>
            /// Http连接通道状态
            /// </summary>
            public enum StateType
            {
                /// <summary>
                /// Idle sends the queue head. Sending waits for the start event. Processing waits
                /// for success or failure. ProcessDone and SendingTimeout return to Idle on the
                /// next Update. ProcessingTimeout drops the head and fires an error response.
                /// </summary>
                Idle,
                Sending,
                Processing,
                ProcessDone,
                SendingTimeout,
                ProcessingTimeout,
            }

            private readonly string m_Name;                                  //Http连接名字
            private readonly EventPool<ResponseEventArgs> m_EventPool;       //事件组
            private readonly IHttpChannelHelper m_HttpChannelHelper;         //http连接辅助器
            /// <summary>
            /// Update returns at once while this is false. The constructor sets it to true.
            /// </summary>
            private bool m_Active;
            private bool m_Disposed;
            /// <summary>
            /// Changed only through EnterState and read by DriveState and the guard checks.
            /// </summary>
            private StateType m_State;
            /// <summary>
            /// The channel's own outlet for starting web requests. CreateHttpChannel subscribes the
            /// manager's AddWebRequest to it.
            /// </summary>
            private event GameFrameworkFunc<string,Dictionary<string,string>, byte[], int> m_AddWebRequestDelegate;

            // http服务器的ip或者域名
            private string m_BaseUrl = "http://localhost:8360/";

            //服务器返回的文本的语言
            private string m_AcceptLanguage = "zh";

            //http协议的值为“application/json”
            private string m_ContentType = "application/json";
            /// <summary>
            /// One dictionary holding Content-Type and accept-language. The same instance is passed
            /// with every request this channel makes, and the AcceptLanguage setter rewrites its
            /// accept-language entry.
            /// </summary>
            private Dictionary<string,string> m_Headers = null;
            //请求消息队列
            private Queue<IRequestMessage> m_MessageQueue = null;

            //请求经历的时间
            private float m_SendRequestElapseSeconds = 0f;
            //服务器处理过的时间
            private float m_ProcessingElapseSeconds = 0f;


            /// <summary>
            /// 初始化Http连接的新实例
            /// </summary>
            /// <param name="name">Http连接名字</param>
            /// <param name="httpChannelHelper">Http连接辅助器</param>
            public HttpChannel(string name, IHttpChannelHelper httpChannelHelper)
            {
                // A null name is kept as the empty string, matching the key the manager uses.
                m_Name = name ?? string.Empty;
                m_EventPool = new EventPool<ResponseEventArgs>(EventPoolMode.Default);
                m_HttpChannelHelper = httpChannelHelper;
                m_Active = true;
                m_Disposed = false;
                m_MessageQueue = new Queue<IRequestMessage>();
                // The headers are filled from the default field values, so they exist before the
                // first request.
                m_Headers = new Dictionary<string, string>();
                // These headers are shared by every request.
                m_Headers["Content-Type"] = m_ContentType;
                m_Headers["accept-language"] = m_AcceptLanguage;
                // Empty until set. Send copies the current value into each message when it is
                // queued, so a later change affects only messages queued afterwards.
                jwt = "";
                // Called once the fields are set and before the first state is entered.
                // CreateHttpChannel has already rejected a null helper.
                httpChannelHelper.Initialize(this);
                // Starting in Idle means the first Update sends the queue head, if there is one.
                EnterState(StateType.Idle);
            }

            /// <summary>
            /// 获取Http连接名字
            /// </summary>
            public string Name
            {
                get
                {
                    return m_Name;
                }
            }

            //凭证
            public string jwt { get; set; }

            /// <summary>
            /// Http服务器ip或者域名
            /// </summary>
            public string BaseUrl
            {
                get
                {
                    return m_BaseUrl;
                }
                set
                {
                    // A missing trailing slash is added. For example, "a" becomes "a/", and a
                    // request whose URL is "b" is then sent to "a/b". The value must not be null,
                    // because EndsWith is called on it.
                    m_BaseUrl = value;
                    if (!m_BaseUrl.EndsWith("/"))
                    {
                        m_BaseUrl += "/";
                    }

                }
            }

            /// <summary>
            /// http服务器返回数据的语言
            /// </summary>
            public string AcceptLanguage
            {
                get
                {
                    return m_AcceptLanguage;
                }
                set
                {
                    m_AcceptLanguage = value;
                    // Rewriting the shared header makes every request sent after this carry the
                    // new language.
                    m_Headers["accept-language"] = value;
                }
            }

            /// <summary>
            /// 获取等待发送的请求数
            /// </summary>
            public int PendingRequestCount
            {
                get
                {
                    // This also counts the request currently being sent or processed. The head
                    // stays queued until success, failure or a processing timeout removes it.
                    return m_MessageQueue.Count;
                }
            }

            /// <summary>
            /// Http连接通道轮询
            /// </summary>
            /// <param name="elapseSeconds">逻辑流逝时间，以秒为单位</param>
            /// <param name="realElapseSeconds">真实流逝时间，以秒为单位</param>
            public void Update(float elapseSeconds, float realElapseSeconds)
            {
                if (!m_Active)
                {
                    return;
                }

                // 事件组轮询
                m_EventPool.Update(elapseSeconds, realElapseSeconds);

                // 状态机驱动
                DriveState(elapseSeconds, realElapseSeconds);
            }

            /// <summary>
            /// 关闭网络通道
            /// </summary>
            public void Shutdown()
            {
                // Shuts down the event pool and the helper. The message queue is left as it is.
                m_EventPool.Shutdown();
                m_HttpChannelHelper.Shutdown();
            }

            /// <summary>
            /// 注册事件处理器
            /// </summary>
            /// <param name="handler">事件处理器</param>
            public void RegisterHandler(IResponseHandler handler)
            {
                if (handler == null)
                {
                    throw new GameFrameworkException("Http response handler is invalid.");
                }

                // Handlers are keyed by the hash of their URL. That is the same value
                // ResponseEventArgs.Id gives for a response to a request with that URL, so a
                // handler receives responses to requests whose URL hashes the same.
                m_EventPool.Subscribe(handler.Id, handler.Handle);
            }

            /// <summary>
            /// 发送消息
            /// </summary>
            /// <typeparam name="T">消息类型</typeparam>
            /// <param name="msg">消息</param>
            /// <returns>是否发送成功</returns>
            public bool Send<T>(T msg) where T:new()
            {
                // Only queues the message. A later Update sends it once the channel is Idle and
                // the message has reached the head. The method always returns true.
                RequestMessage<T> requestMsg = new RequestMessage<T>(msg);
                requestMsg.jwt = jwt;
                //放入消息队列
                lock (this)
                {
                    // Enqueue and Dequeue in this class run under lock(this). Peek and Count do
                    // not.
                    m_MessageQueue.Enqueue(requestMsg);
                }
                return true;    
            }

            /// <summary> 
            /// 销毁
            /// </summary>
            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            private void Dispose(bool disposing)
            {
                // Only sets m_Disposed. Repeated calls return here without doing anything.
                if (m_Disposed)
                {
                    return;
                }

                if (disposing)
                {
                }

                m_Disposed = true;
            }

            public void OnWebRequestStart(object sender, GameFrameworkEventArgs e)
            {
                // The cast throws InvalidCastException unless e really is a
                // WebRequestStartEventArgs.
                WebRequestStartEventArgs ne = (WebRequestStartEventArgs)e;
                // An empty queue means nothing is in flight, so the event cannot belong to this
                // channel.
                if (!(m_MessageQueue.Count > 0))
                {
                    return;
                }
                IRequestMessage requestMessage = m_MessageQueue.Peek();
                // Only the head has been sent, so only its serial id can match. The same check
                // guards the success and failure handlers.
                if (requestMessage.GetSerialId() != ne.SerialId)
                {
                    return;
                }
                // Processing starts its own timer from zero. The Sending timer is no longer
                // advanced.
                EnterState(StateType.Processing);
                m_ProcessingElapseSeconds = 0f;
            }

            /// <summary>
            /// 收到服务器回应
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            public void OnWebRequestSuccess(object sender, GameFrameworkEventArgs e)
            {
                WebRequestSuccessEventArgs ne = (WebRequestSuccessEventArgs)e;
                if (!(m_MessageQueue.Count > 0))
                {
                    return;
                }
                IRequestMessage requestMessage = m_MessageQueue.Peek();
                if (requestMessage.GetSerialId() != ne.SerialId)
                {
                    return;
                }
                //从请求队列移除消息
                lock (this)
                {
                    // The head is removed before its response is fired.
                    m_MessageQueue.Dequeue();
                }

                //从事件组添加事件
                string json = System.Text.Encoding.UTF8.GetString(ne.GetWebResponseBytes());

                // The UTF-8 body is fired under the request's relative URL, without BaseUrl, so it
                // matches handler ids built from the same URL.
                FireResponse(requestMessage, json);
                // ProcessDone becomes Idle on the next Update, and the next head is sent on the
                // Update after that.
                EnterState(StateType.ProcessDone);
            }


            /// <summary>
            /// 处理连接失败事件
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            public void OnWebRequestFailure(object sender, GameFrameworkEventArgs e)
            {
                
                // The cast throws InvalidCastException unless e really is a
                // WebRequestFailureEventArgs.
                WebRequestFailureEventArgs ne = (WebRequestFailureEventArgs)e;
                if (!(m_MessageQueue.Count > 0))
                {
                    return;
                }
                IRequestMessage requestMessage = m_MessageQueue.Peek();
                if (requestMessage.GetSerialId() != ne.SerialId)
                {
                    return;
                }
                lock (this)
                {
                    requestMessage = m_MessageQueue.Dequeue();
                }
                // Builds the same error body as ProcessTimeout: errno ERROR_REQUEST_TIMEOUT and
                // errmsg "Request Timeout", whatever caused the failure. Handlers therefore
                // receive failures under the request's usual URL and tell them apart by errno.
                ResponseMessage<object> responseMsg = new ResponseMessage<object>(new object());
                responseMsg.errno = (int)HttpErrorCode.ERROR_REQUEST_TIMEOUT;
                responseMsg.errmsg = "Request Timeout";
                FireResponse(requestMessage, responseMsg.SerializeToString());
                Log.Debug("OnWebRequestFailure Timeout");
                EnterState(StateType.ProcessDone);
            }
            
            /// <summary>
            /// 激发事件
            /// </summary>
            /// <param name="request">请求消息</param>
            /// <param name="responseBody">反馈消息体</param>
            public void FireResponse(IRequestMessage request, string responseBody)
            {
                // Wraps a response body with the request's relative URL. Its Id is that URL's
                // hash, which selects the subscribed handlers.
                ResponseEventArgs e = new ResponseEventArgs();
                e.URL = request.GetURL();
                e.data = responseBody;
                // The channel itself is passed as the sender.
                m_EventPool.Fire(this, e);
            }

            /// <summary>
            ///  切换状态
            /// </summary>
            /// <param name="state">状态类型</param>
            private void EnterState(StateType state)
            {
                m_State = state;
            }

            /// <summary>
            /// 状态机驱动
            /// </summary>
            /// <param name="elapseSeconds">逻辑流逝时间，以秒为单位</param>
            /// <param name="realElapseSeconds">真实流逝时间，以秒为单位</param>
            private void DriveState(float elapseSeconds, float realElapseSeconds)
            {
                // Runs once per Update after the event pool. Every state except Idle moves at most
                // one step per call.
                switch (m_State)
                {
                    case StateType.Idle:
                        ProcessIdle();
                        break;
                    case StateType.Sending:
                        // The timers add real elapsed seconds, not logical ones.
                        m_SendRequestElapseSeconds += realElapseSeconds;
                        if (CheckSendingTimeout())
                        {
                            EnterState(StateType.SendingTimeout);
                        }
                        break;
                    case StateType.Processing:
                        m_ProcessingElapseSeconds += realElapseSeconds;
                        if (CheckProcessingTimeout())
                        {
                            EnterState(StateType.ProcessingTimeout);
                        }
                        break;
                    // Returning to Idle here, not sending directly, puts one Update between a
                    // finished request and the next send.
                    case StateType.ProcessDone:
                        EnterState(StateType.Idle);
                        break;
                    // The head is still queued, so Idle sends it again on the next Update, and
                    // SetSerialId replaces its old serial id.
                    case StateType.SendingTimeout:
                        EnterState(StateType.Idle);
   
                        break;
                    case StateType.ProcessingTimeout:
                        ProcessTimeout();
                        break;
                    default:
                        break;
                }
            }

            /// <summary>
            /// 处理闲置状态（隐藏方法）
            /// </summary>
            private void ProcessIdle()
            {
                if (m_State != StateType.Idle)
                {
                    return;
                }
                SendRequest();
            }


            /// <summary>
            ///  处理请求超时
            /// </summary>

            private void ProcessTimeout()
            {
                // Guard against being called outside ProcessingTimeout. DriveState only calls it
                // from that state.
                if (m_State != StateType.ProcessingTimeout)
                {
                    return;
                }
                // With an empty queue only the state changes.
                if (m_MessageQueue.Count > 0)
                {
                    IRequestMessage requestMessage = null;
                    lock (this)
                    {
                        requestMessage = m_MessageQueue.Dequeue();
                    }
                    ResponseMessage<object> responseMsg = new ResponseMessage<object>(new object());

                    responseMsg.errno = (int)HttpErrorCode.ERROR_REQUEST_TIMEOUT;
                    responseMsg.errmsg = "Request Timeout";
                    FireResponse(requestMessage, responseMsg.SerializeToString());
                    Log.Debug("ProcessTimeout");
                }
                // Whether or not a message was dropped, the channel goes through ProcessDone back
                // to Idle.
                EnterState(StateType.ProcessDone);
            }

            /// <summary>
            /// 发送请求（隐藏方法）
            /// </summary>
            private void SendRequest()
            {
                // An empty queue leaves the channel in Idle, so it checks again on each Update.
                if (!(m_MessageQueue.Count > 0))
                {
                    return;
                }
                // The head is only peeked. It stays queued until success, failure or a processing
                // timeout removes it.
                IRequestMessage msg = m_MessageQueue.Peek();

                // Full address is BaseUrl, which always ends in a slash, followed by the URL from
                // the message type's attribute.
                string url = string.Format("{0}{1}", BaseUrl, msg.GetURL());
                // The body is the message serialized to JSON and encoded as UTF-8.
                int serialID = AddWebRequest(url, m_Headers, msg.SerializeToArray());
                // The returned serial id is what the start, success and failure events are matched
                // against.
                msg.SetSerialId(serialID);
                // Entering Sending restarts the sending timer from zero for this attempt.
                EnterState(StateType.Sending);
                m_SendRequestElapseSeconds = 0f;
            }

            /// <summary>
            /// 判断服务逻辑是否超时
            /// </summary>
            /// <returns>是否超时</returns>
            private bool CheckProcessingTimeout()
            {
                if (m_State != StateType.Processing)
                {
                    return false;
                }
                // Uses >=, so reaching the limit exactly counts as a timeout.
                return (m_ProcessingElapseSeconds >= DefaultWebRequestTimeout);
            }

            /// <summary>
            /// 判断消息发送是否超时
            /// </summary>
            /// <returns>是否超时</returns>
            private bool CheckSendingTimeout()
            {
                if (m_State != StateType.Sending)
                {
                    return false;
                }
                // Uses >=, so reaching the limit exactly counts as a timeout.
                return (m_SendRequestElapseSeconds >= DefaultWebRequestTimeout);
            }

            /// <summary>
            /// Public add and remove onto m_AddWebRequestDelegate. CreateHttpChannel subscribes the
            /// manager here.
            /// </summary>
            public event GameFrameworkFunc<string,Dictionary<string,string>, byte[], int> AddWebRequestDelegate
            {
                add { m_AddWebRequestDelegate += value; }
                remove { m_AddWebRequestDelegate -= value; }
            }

            /// <summary>
            /// Returns the subscriber's serial id, or -1 when nothing is subscribed.
            /// </summary>
            private int AddWebRequest(string webRequestUri, Dictionary<string,string> headers, byte[] postData)
            {
                if (m_AddWebRequestDelegate != null)
                {
                    return m_AddWebRequestDelegate(webRequestUri, headers, postData);
                }
                return -1;
            }
        }
    }
}
