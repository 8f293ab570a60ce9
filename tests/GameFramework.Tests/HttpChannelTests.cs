/*
 * Tests for the HTTP channel layer. Each test resets the framework entry, gets the HTTP manager,
 * and hooks its web-request delegate to a recorder that captures every outgoing request and hands
 * back serial ids. It then creates the "game" channel and registers a handler that logs answers.
 * Tests move time forward through GameFrameworkEntry.Update and feed start, success and failure
 * events by serial id. They check queuing, timeouts, resends, the channel registry and message
 * serialization.
 */
using System.Collections.Generic;
using System.Text;
using GameFramework.Net;
using GameFramework.WebRequest;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GameFramework.Tests
{
    /// <summary>
    /// The attribute's route is what the channel appends to its base URL and what
    /// RequestMessage.GetURL is expected to return.
    /// </summary>
    [RequestMsg("user/login")]
    public class TestLoginRequest
    {
        /// <summary>
        /// Expected to appear in the posted JSON under "data".
        /// </summary>
        public long userId;
    }

    public class TestLoginData
    {
        public long userId;
        public string name;
    }

    /// <summary>
    /// Has no RequestMsg attribute, so GetURL is expected to return an empty string for it.
    /// </summary>
    public class TestUnroutedRequest
    {
        public int value;
    }

    /// <summary>
    /// Registered for the same route as TestLoginRequest, so answers to login requests, including
    /// timeout answers, are expected to arrive here.
    /// </summary>
    [MessageHandler("user/login")]
    public class TestLoginHandler : ResponsetHandlerBase
    {
        /// <summary>
        /// Public so the tests can check how many answers arrived and read the latest one.
        /// </summary>
        public readonly List<ResponseEventArgs> Responses = new List<ResponseEventArgs>();

        public override void Handle(object sender, ResponseEventArgs response)
        {
            Responses.Add(response);
        }
    }

    public class HttpChannelTests
    {
        /// <summary>
        /// Its methods do nothing, but a helper must still be passed, because CreateHttpChannel is
        /// expected to throw on null.
        /// </summary>
        private sealed class TestChannelHelper : IHttpChannelHelper
        {
            public void Initialize(IHttpChannel httpChannel)
            {
            }

            public void Shutdown()
            {
            }
        }

        private sealed class SentRequest
        {
            /// <summary>
            /// The 1-based position in m_Sent, so the tests can index m_Sent by id minus one.
            /// </summary>
            public int SerialId;
            public string Uri;
            public Dictionary<string, string> Headers;
            public JObject Body;
        }

        private readonly List<SentRequest> m_Sent = new List<SentRequest>();
        private readonly IHttpManager m_HttpManager;
        private readonly IHttpChannel m_Channel;
        private readonly TestLoginHandler m_Handler = new TestLoginHandler();

        /// <summary>
        /// Shutdown runs before GetModule, so each test instance starts from a reset entry and not
        /// from channels left by an earlier test.
        /// </summary>
        public HttpChannelTests()
        {
            GameFrameworkEntry.Shutdown();
            m_HttpManager = GameFrameworkEntry.GetModule<IHttpManager>();
            // Subscribed before the channel exists, so the first transport call is already
            // recorded.
            m_HttpManager.AddWebRequestDelegate += AddWebRequest;
            m_Channel = m_HttpManager.CreateHttpChannel("game", new TestChannelHelper());
            m_Channel.RegisterHandler(m_Handler);
        }

        /// <summary>
        /// Ids follow the call order, so the third call returns 3. Headers are copied into a new
        /// dictionary, and postData is decoded as UTF-8 JSON, so a body that is not JSON throws
        /// here.
        /// </summary>
        private int AddWebRequest(string uri, Dictionary<string, string> headers, byte[] postData)
        {
            SentRequest request = new SentRequest
            {
                SerialId = m_Sent.Count + 1,
                Uri = uri,
                Headers = new Dictionary<string, string>(headers),
                Body = JObject.Parse(Encoding.UTF8.GetString(postData))
            };
            m_Sent.Add(request);
            return request.SerialId;
        }

        /// <summary>
        /// Passes the same value as both elapse arguments, count times: Tick(3, 1f) advances 3 s.
        /// </summary>
        private static void Tick(int count, float realElapseSeconds)
        {
            for (int i = 0; i < count; i++)
            {
                GameFrameworkEntry.Update(realElapseSeconds, realElapseSeconds);
            }
        }

        /// <summary>
        /// count is the expected total number of answers; only the last one is checked for the
        /// timeout code and text.
        /// </summary>
        private void AssertTimeoutAnswer(int count)
        {
            Assert.Equal(count, m_Handler.Responses.Count);
            ResponseMessage<object> answer = m_Handler.Responses[count - 1].GetData<ResponseMessage<object>>();
            Assert.Equal((int)HttpErrorCode.ERROR_REQUEST_TIMEOUT, answer.errno);
            Assert.Equal("Request Timeout", answer.errmsg);
        }

        [Fact]
        public void SentRequestReachesTheTransportAndItsAnswerReachesTheHandler()
        {
            m_Channel.jwt = "token-1";
            m_Channel.AcceptLanguage = "en";
            // Asserted below: the jwt travels inside the body, while the language travels as a
            // header.
            m_Channel.Send(new TestLoginRequest { userId = 7 });
            Tick(1, 0.1f);

            SentRequest first = Assert.Single(m_Sent);
            Assert.Equal("http://localhost:8360/user/login", first.Uri);
            Assert.Equal("application/json", first.Headers["Content-Type"]);
            Assert.Equal("en", first.Headers["accept-language"]);
            Assert.Equal("token-1", (string)first.Body["jwt"]);
            Assert.Equal(7, (long)first.Body["data"]["userId"]);

            // A second send while the first is unanswered is held back: the transport still sees
            // one request.
            m_Channel.Send(new TestLoginRequest { userId = 8 });
            Tick(1, 0.1f);
            Assert.Single(m_Sent);

            // The start event is raised before the success event for the same serial id.
            m_HttpManager.OnWebRequestStart(this, new WebRequestStartEventArgs(first.SerialId));
            byte[] answer = Encoding.UTF8.GetBytes("{\"errno\":0,\"errmsg\":\"\",\"data\":{\"userId\":7,\"name\":\"ann\"}}");
            m_HttpManager.OnWebRequestSuccess(this, new WebRequestSuccessEventArgs(first.SerialId, answer));
            Tick(1, 0.1f);

            ResponseEventArgs response = Assert.Single(m_Handler.Responses);
            Assert.Equal("user/login", response.URL);
            ResponseMessage<TestLoginData> message = response.GetData<ResponseMessage<TestLoginData>>();
            Assert.Equal(0, message.errno);
            Assert.Equal(7, message.data.userId);
            Assert.Equal("ann", message.data.name);

            // The queued request is only handed to the transport on the tick after the first
            // answer.
            Tick(1, 0.1f);
            Assert.Equal(2, m_Sent.Count);
            Assert.Equal(8, (long)m_Sent[1].Body["data"]["userId"]);
        }

        [Fact]
        public void FailuresAndTimeoutsAnswerTheHandlerAndSendingTimeoutsResend()
        {
            m_Channel.Send(new TestLoginRequest { userId = 1 });
            Tick(1, 0.1f);
            int serialId = Assert.Single(m_Sent).SerialId;

            // serialId + 100 was never issued, so these start, success and failure events must
            // leave the handler and the pending count unchanged.
            m_HttpManager.OnWebRequestStart(this, new WebRequestStartEventArgs(serialId + 100));
            m_HttpManager.OnWebRequestSuccess(this, new WebRequestSuccessEventArgs(serialId + 100, Encoding.UTF8.GetBytes("{}")));
            m_HttpManager.OnWebRequestFailure(this, new WebRequestFailureEventArgs(serialId + 100));
            Tick(1, 0.1f);
            Assert.Empty(m_Handler.Responses);
            Assert.Equal(1, m_Channel.PendingRequestCount);

            // A failure on the real id is expected to reach the handler as a timeout answer after
            // two ticks.
            m_HttpManager.OnWebRequestFailure(this, new WebRequestFailureEventArgs(serialId));
            Tick(2, 0.1f);
            AssertTimeoutAnswer(1);

            // Started but never answered: 99 s of processing answer the handler.
            m_Channel.Send(new TestLoginRequest { userId = 2 });
            Tick(1, 0.1f);
            m_HttpManager.OnWebRequestStart(this, new WebRequestStartEventArgs(m_Sent[1].SerialId));
            // Together with the earlier 0.1 s, this is 98.1 s: still one answer.
            Tick(1, 98f);
            Assert.Single(m_Handler.Responses);
            // Three more seconds bring the total to 101.1 s, so the request is answered as timed
            // out and nothing stays pending.
            Tick(3, 1f);
            AssertTimeoutAnswer(2);
            Assert.Equal(0, m_Channel.PendingRequestCount);

            // Never started: 99 s of sending send the same request again.
            m_Channel.Send(new TestLoginRequest { userId = 3 });
            Tick(1, 0.1f);
            Assert.Equal(3, m_Sent.Count);
            // 99 s without a start event: the request is sent again with the same URI and body,
            // and the handler gets no new answer.
            Tick(1, 99f);
            Tick(2, 0.1f);
            Assert.Equal(4, m_Sent.Count);
            Assert.Equal(m_Sent[2].Uri, m_Sent[3].Uri);
            Assert.Equal(m_Sent[2].Body.ToString(), m_Sent[3].Body.ToString());
            Assert.Equal(2, m_Handler.Responses.Count);
        }

        [Fact]
        public void ChannelsAreCreatedFoundAndDestroyedByName()
        {
            // A null helper and a reused name are both expected to throw GameFrameworkException.
            Assert.Throws<GameFrameworkException>(() => m_HttpManager.CreateHttpChannel("other", null));
            Assert.Throws<GameFrameworkException>(() => m_HttpManager.CreateHttpChannel("game", new TestChannelHelper()));

            IHttpChannel other = m_HttpManager.CreateHttpChannel("other", new TestChannelHelper());
            Assert.True(m_HttpManager.HasHttpChannel("other"));
            Assert.Same(other, m_HttpManager.GetHttpChannel("other"));
            Assert.Equal(2, m_HttpManager.HttpChannelCount);
            Assert.Contains(other, m_HttpManager.GetAllHttpChannels());

            // The first destroy returns true and a second one returns false; afterwards the lookup
            // returns null and only "game" remains.
            Assert.True(m_HttpManager.DestroyHttpChannel("other"));
            Assert.False(m_HttpManager.DestroyHttpChannel("other"));
            Assert.False(m_HttpManager.HasHttpChannel("other"));
            Assert.Null(m_HttpManager.GetHttpChannel("other"));
            Assert.Equal(new[] { m_Channel }, m_HttpManager.GetAllHttpChannels());
        }

        [Fact]
        public void MessagesRoundTripAndTakeTheirUrlFromTheAttribute()
        {
            ResponseMessage<TestLoginData> sent = new ResponseMessage<TestLoginData>(new TestLoginData { userId = 5, name = "bo" });
            sent.errno = 3;
            sent.errmsg = "late";
            ResponseMessage<TestLoginData> parsed = new ResponseMessage<TestLoginData>();
            // errno, errmsg and data are expected to survive SerializeToArray followed by
            // ParseFromArray.
            parsed.ParseFromArray(sent.SerializeToArray());
            Assert.Equal(3, parsed.errno);
            Assert.Equal("late", parsed.errmsg);
            Assert.Equal(5, parsed.data.userId);
            Assert.Equal("bo", parsed.data.name);

            Assert.Equal("user/login", new RequestMessage<TestLoginRequest>().GetURL());
            Assert.Equal("", new RequestMessage<TestUnroutedRequest>().GetURL());
        }
    }
}
