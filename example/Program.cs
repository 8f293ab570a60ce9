/*
 * Runs a complete save round trip against a local echo server. A GameServer is started, and the
 * framework's HTTP manager is wired to a Transport that queues requests and sends them with
 * HttpClient. Three response handlers are registered on a "game" channel, and the profile saver's
 * load and set-field requests are turned into channel sends. Main then sends a login and polls:
 * each tick runs GameFrameworkEntry.Update, then Transport.Post sends whatever was queued. The
 * handlers pass each answer to the saver manager, and the set-field handler sets Confirmed, which
 * stops the loop and decides the exit code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using GameFramework.GameSaver;
using GameFramework.Lua;
using GameFramework.Net;
using GameFramework.Net.Event;
using GameFramework.Resource;
using GameFramework.WebRequest;

namespace GameFramework.Example
{
    /// <summary>
    /// 玩家存档。
    /// </summary>
    [GameProfile(Name = "Player")]
    public class PlayerProfile : GameProfileBase
    {
        /// <summary>
        /// The load-end handler in Main raises Level by 1 and Gold by 100 on each run, then saves.
        /// </summary>
        public int Level;
        public int Gold;
    }

    /// <summary>
    /// 登录请求，服务器原样返回其数据。
    /// </summary>
    [RequestMsg("user/login")]
    public class LoginRequest
    {
        /// <summary>
        /// Because the server echoes the request's data, LoginHandler reads back the same id that
        /// Main sent, 1001.
        /// </summary>
        public long userId;
    }

    /// <summary>
    /// 加载游戏存档请求，空的 gameInfo 表示新玩家。
    /// </summary>
    [RequestMsg("game/load")]
    public class GameLoadRequest
    {
        /// <summary>
        /// Starts as an empty dictionary, so the GameLoadRequest that Main sends carries an empty
        /// gameInfo, and the echoed answer carries the same empty one.
        /// </summary>
        public Dictionary<string, string> gameInfo = new Dictionary<string, string>();
    }

    /// <summary>
    /// 上传游戏存档请求。
    /// </summary>
    [RequestMsg("game/setField")]
    public class SetFieldRequest
    {
        /// <summary>
        /// Filled from the saver's SendSetFieldRequest callback in Main, echoed by the server and
        /// handed to OnSetField by SetFieldHandler.
        /// </summary>
        public string fieldName;
        public string fieldValue;
    }

    /// <summary>
    /// 登录回答的处理函数，把回答交给存档管理器的 OnLogin。
    /// </summary>
    [MessageHandler("user/login")]
    public class LoginHandler : ResponsetHandlerBase
    {
        public override void Handle(object sender, ResponseEventArgs response)
        {
            // The answer is read as a ResponseMessage around the request type, because the server
            // puts the request's own data back under "data".
            ResponseMessage<LoginRequest> answer = response.GetData<ResponseMessage<LoginRequest>>();
            Console.WriteLine("login answer: errno {0}, userId {1}", answer.errno, answer.data.userId);
            // GetModule returns the cached instance, so this is the same saver manager that Main
            // subscribed to.
            GameFrameworkEntry.GetModule<IGameProfileSaverManager>().OnLogin(this, new LoginEventArgs { errno = answer.errno, errmsg = answer.errmsg, userId = answer.data.userId });
        }
    }

    /// <summary>
    /// 加载存档回答的处理函数，把回答交给存档管理器的 OnGameLoad。
    /// </summary>
    [MessageHandler("game/load")]
    public class GameLoadHandler : ResponsetHandlerBase
    {
        public override void Handle(object sender, ResponseEventArgs response)
        {
            ResponseMessage<GameLoadRequest> answer = response.GetData<ResponseMessage<GameLoadRequest>>();
            // The echoed gameInfo, empty here, is passed on as the server's copy of the profiles.
            GameFrameworkEntry.GetModule<IGameProfileSaverManager>().OnGameLoad(this, new GameLoadArgs { errno = answer.errno, errmsg = answer.errmsg, gameInfo = answer.data.gameInfo });
        }
    }

    /// <summary>
    /// 上传存档回答的处理函数，把回答交给存档管理器的 OnSetField。
    /// </summary>
    [MessageHandler("game/setField")]
    public class SetFieldHandler : ResponsetHandlerBase
    {
        public override void Handle(object sender, ResponseEventArgs response)
        {
            ResponseMessage<SetFieldRequest> answer = response.GetData<ResponseMessage<SetFieldRequest>>();
            Console.WriteLine("set field answer: errno {0}, {1} = {2}", answer.errno, answer.data.fieldName, answer.data.fieldValue);
            GameFrameworkEntry.GetModule<IGameProfileSaverManager>().OnSetField(this, new SetFieldArgs { errno = answer.errno, errmsg = answer.errmsg, fieldName = answer.data.fieldName, fieldValue = answer.data.fieldValue });
            // Only an answer with errno 0 counts. Main's loop checks this flag after each tick and
            // stops once it is true.
            Program.Confirmed = answer.errno == 0;
        }
    }

    /// <summary>
    /// Http连接通道辅助器，示例中无事可做。
    /// </summary>
    public class ChannelHelper : IHttpChannelHelper
    {
        /// <summary>
        /// Both methods are empty because this channel needs no setup or teardown.
        /// </summary>
        public void Initialize(IHttpChannel httpChannel)
        {
        }

        public void Shutdown()
        {
        }
    }

    /// <summary>
    /// 从输出目录的 Lua 文件夹读取脚本文本的资源管理器。
    /// </summary>
    public class FileResourceManager : IResourceManager
    {
        public object LoadLua(string luaAssetName)
        {
            // A name such as "hello.lua" resolves to the Lua folder under the output directory. A
            // missing file makes File.ReadAllText throw FileNotFoundException.
            return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Lua", luaAssetName));
        }
    }

    /// <summary>
    /// 传输层：排队通道交来的请求，每帧之后用 HttpClient 发出，并把结果作为 Web 请求事件交回。
    /// </summary>
    public class Transport
    {
        /// <summary>
        /// A single HttpClient is reused for every request this transport sends.
        /// </summary>
        private readonly HttpClient m_Client = new HttpClient();
        /// <summary>
        /// Pairs of serial id and request. AddWebRequest fills the queue and Post drains it in FIFO
        /// order.
        /// </summary>
        private readonly Queue<KeyValuePair<int, HttpRequestMessage>> m_Requests = new Queue<KeyValuePair<int, HttpRequestMessage>>();
        /// <summary>
        /// Holds the last id handed out. It is pre-incremented, so the first request gets 1.
        /// </summary>
        private int m_SerialId = 0;

        /// <summary>
        /// The signature matches AddWebRequestDelegate. The returned id comes back in the start,
        /// success and failure events that Post raises for this request.
        /// </summary>
        public int AddWebRequest(string webRequestUri, Dictionary<string, string> headers, byte[] postData)
        {
            // Every request is sent as a POST with postData as its body, whatever the headers say.
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, webRequestUri);
            request.Content = new ByteArrayContent(postData);
            foreach (KeyValuePair<string, string> header in headers)
            {
                // Request headers reject content headers such as Content-Type, so any header
                // refused here is tried on the content instead.
                if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value))
                {
                    request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }

            // The id is incremented before it is queued, giving 1, 2, 3 and so on; the same value
            // is returned below.
            m_Requests.Enqueue(new KeyValuePair<int, HttpRequestMessage>(++m_SerialId, request));
            return m_SerialId;
        }

        /// <summary>
        /// Runs synchronously on the caller's thread. For each queued request it raises a start
        /// event, then either a success or a failure event.
        /// </summary>
        public void Post(IHttpManager httpManager)
        {
            while (m_Requests.Count > 0)
            {
                KeyValuePair<int, HttpRequestMessage> request = m_Requests.Dequeue();
                httpManager.OnWebRequestStart(this, new WebRequestStartEventArgs(request.Key));
                try
                {
                    // HttpClient.Send blocks until the response arrives.
                    HttpResponseMessage response = m_Client.Send(request.Value);
                    // A non-2xx status throws HttpRequestException here, so it is reported as a
                    // failure just like a connection error.
                    response.EnsureSuccessStatusCode();
                    // Blocks on the body read; the bytes go to the manager unchanged.
                    byte[] bytes = response.Content.ReadAsByteArrayAsync().Result;
                    httpManager.OnWebRequestSuccess(this, new WebRequestSuccessEventArgs(request.Key, bytes));
                }
                catch (HttpRequestException e)
                {
                    Console.WriteLine("request {0} failed: {1}", request.Key, e.Message);
                    httpManager.OnWebRequestFailure(this, new WebRequestFailureEventArgs(request.Key));
                }
            }
        }
    }

    /// <summary>
    /// 示例程序：扮演引擎，每帧轮询框架并发出排队的请求。
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Set by SetFieldHandler; read by the polling loop and by the exit code.
        /// </summary>
        public static bool Confirmed = false;

        public static int Main()
        {
            // The server must be listening before the first request is posted.
            GameServer server = new GameServer("http://localhost:8360/");
            server.Start();

            // The first GetModule call for each interface creates the module and adds it to the
            // entry's list.
            IHttpManager httpManager = GameFrameworkEntry.GetModule<IHttpManager>();
            IGameProfileSaverManager saverManager = GameFrameworkEntry.GetModule<IGameProfileSaverManager>();
            ILuaManager luaManager = GameFrameworkEntry.GetModule<ILuaManager>();

            Transport transport = new Transport();
            // Hooked up before any Send, so the manager's web requests are queued in this
            // transport.
            httpManager.AddWebRequestDelegate += transport.AddWebRequest;
            IHttpChannel channel = httpManager.CreateHttpChannel("game", new ChannelHelper());
            channel.RegisterHandler(new LoginHandler());
            channel.RegisterHandler(new GameLoadHandler());
            channel.RegisterHandler(new SetFieldHandler());

            saverManager.Initialize();
            // Each load request from the saver becomes an empty GameLoadRequest on the channel.
            saverManager.SendLoadRequest += () => channel.Send(new GameLoadRequest());
            saverManager.SendSetFieldRequest += (name, value) => channel.Send(new SetFieldRequest { fieldName = name, fieldValue = value });
            saverManager.LoadEndEvent += () =>
            {
                Console.WriteLine("load end");
                // "Player" is the Name given in PlayerProfile's GameProfile attribute.
                PlayerProfile player = saverManager.GetGameProfile<PlayerProfile>("Player");
                player.Level++;
                player.Gold += 100;
                saverManager.Save();
                foreach (IGameProfileSaver saver in saverManager.GetAllGameProfileSavers())
                {
                    // Reads the stored string straight from PlayerPrefs under the saver's
                    // UniqueName. Only its length is printed, next to the profile's own text.
                    Console.WriteLine("local key {0} written ({1} base64 chars): {2}", saver.UniqueName, UnityEngine.PlayerPrefs.GetString(saver.UniqueName).Length, saver.ProfileString);
                }
            };

            // This login starts the whole chain; everything else happens inside the polling loop.
            channel.Send(new LoginRequest { userId = 1001 });
            // At most 300 ticks of 0.1 seconds, which is 30 simulated seconds. The loop ends early
            // once Confirmed is set.
            for (int tick = 0; tick < 300 && !Confirmed; tick++)
            {
                // Update runs first so that handlers dispatched in it can queue new sends. Post
                // then sends them, and their results are handled on the next tick.
                GameFrameworkEntry.Update(0.1f, 0.1f);
                transport.Post(httpManager);
            }

            // A resource manager must be set before LoadLua; the entry tests expect LoadLua
            // without one to throw GameFrameworkException.
            luaManager.SetResourceManager(new FileResourceManager());
            Console.WriteLine("lua hello.lua: {0}", luaManager.LoadLua("hello.lua"));

            // Shuts down every module and empties the entry's module list.
            GameFrameworkEntry.Shutdown();
            server.Stop();
            // Returns 0 only if a set-field answer with errno 0 arrived within the ticks.
            return Confirmed ? 0 : 1;
        }
    }
}
