/*
 * Drives the profile saver manager directly, with no channel or server. Each test gets a fresh
 * manager from StartSaver, counts load requests and load ends through its events, records
 * set-field uploads, and calls OnLogin, OnGameLoad and OnSetField by hand. Local copies are read
 * back from the in-memory PlayerPrefs by undoing base64 and gzip. Server copies are faked with
 * Envelope. The network is unreachable unless a test switches it on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using GameFramework.GameSaver;
using GameFramework.Net.Event;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace GameFramework.Tests
{
    /// <summary>
    /// The attribute's Name, not the class name, is the name the tests expect.
    /// </summary>
    [GameProfile(Name = "TestPlayer")]
    public class TestPlayerProfile : GameProfileBase
    {
        public int Level;
        /// <summary>
        /// Starts with "stick"; the round-trip test expects the loaded list to be exactly stick and
        /// sword, with the saved list replacing this default instead of being appended to it.
        /// </summary>
        public List<string> Items = new List<string> { "stick" };
    }

    /// <summary>
    /// It has no attribute, so the tests expect it under its class name.
    /// </summary>
    public class TestWalletProfile : GameProfileBase
    {
        public int Gold;
    }

    /// <summary>
    /// The tests expect this type to be skipped entirely.
    /// </summary>
    [GameProfileIgnore]
    public class TestIgnoredProfile : GameProfileBase
    {
        public int Value;
    }

    /// <summary>
    /// With SavingInterval 5, the autosave test expects a write after 5 seconds of updates but not
    /// after 4.
    /// </summary>
    [GameProfile(Name = "TestAutoSave", SavingInterval = 5)]
    public class TestAutoSaveProfile : GameProfileBase
    {
        public int Score;
    }

    public class GameProfileSaverTests
    {
        private IGameProfileSaverManager m_Saver;
        /// <summary>
        /// xUnit builds a new instance for each test, so these counters start at 0. StartSaver
        /// within a test does not reset them.
        /// </summary>
        private int m_LoadRequests;
        private int m_LoadEnds;
        private readonly List<KeyValuePair<string, string>> m_Uploads = new List<KeyValuePair<string, string>>();

        public GameProfileSaverTests()
        {
            // Reachability is static and shared by every test; the tests that need the network
            // switch it on themselves.
            Application.internetReachability = NetworkReachability.NotReachable;
            StartSaver();
        }

        private void StartSaver()
        {
            // Discards the previous manager so the new one starts with no stale handlers. The
            // events are subscribed before Initialize.
            GameFrameworkEntry.Shutdown();
            m_Saver = GameFrameworkEntry.GetModule<IGameProfileSaverManager>();
            m_Saver.SendLoadRequest += () => m_LoadRequests++;
            m_Saver.LoadEndEvent += () => m_LoadEnds++;
            m_Saver.SendSetFieldRequest += (name, value) => m_Uploads.Add(new KeyValuePair<string, string>(name, value));
            m_Saver.Initialize();
        }

        private void Login(long userId, int errno = 0)
        {
            m_Saver.OnLogin(this, new LoginEventArgs { errno = errno, userId = userId });
        }

        private static string Md5(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                // Lowercase hex of the MD5 of the UTF-8 bytes, the same format as
                // Utility.Verifier.GetMD5.
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }

        private static string Envelope(long version, string data)
        {
            // Envelope(3, "{\"Gold\":50}") gives an object with Version 3, the MD5 of that text as
            // Hash, and the text itself as the Data string rather than a nested object.
            return new JObject { ["Version"] = version, ["Hash"] = Md5(data), ["Data"] = data }.ToString();
        }

        private static JObject ReadLocal(string key)
        {
            string stored = PlayerPrefs.GetString(key);
            // An empty string means the key was never written or was cleared by the test.
            if (stored == "")
            {
                return null;
            }

            // Reverses the stored format: base64 to gzip bytes to UTF-8 JSON envelope.
            using (GZipStream zip = new GZipStream(new MemoryStream(Convert.FromBase64String(stored)), CompressionMode.Decompress))
            using (StreamReader reader = new StreamReader(zip, Encoding.UTF8))
            {
                return JObject.Parse(reader.ReadToEnd());
            }
        }

        private string[] UploadedNames()
        {
            return m_Uploads.Select(upload => upload.Key).ToArray();
        }

        [Fact]
        public void ProfilesAreFoundAndNamedByAttributeOrClassName()
        {
            // Three profiles are expected: TestPlayer, TestWalletProfile and TestAutoSave, with
            // the ignored type not counted.
            Assert.Equal(3, m_Saver.GameProfileCount);
            Assert.True(m_Saver.HasGameProfile("TestPlayer"));
            Assert.False(m_Saver.HasGameProfile("TestPlayerProfile"));
            Assert.True(m_Saver.HasGameProfile("TestWalletProfile"));
            Assert.False(m_Saver.HasGameProfile("TestIgnoredProfile"));
            Assert.Null(m_Saver.GetGameProfile("TestIgnoredProfile"));

            IGameProfileSaver player = m_Saver.GetAllGameProfileSavers().Single(saver => saver.Name == "TestPlayer");
            Assert.Same(player.Profile, m_Saver.GetGameProfile<TestPlayerProfile>("TestPlayer"));

            // Clears both candidate keys so stale data cannot satisfy the asserts. Before any
            // login the expected key is the bare profile name.
            PlayerPrefs.SetString("TestPlayer", "");
            PlayerPrefs.SetString("TestPlayerProfile", "");
            m_Saver.GetGameProfile<TestPlayerProfile>("TestPlayer").Level = 2;
            m_Saver.Save();
            Assert.Equal(2, (int)JObject.Parse((string)ReadLocal("TestPlayer")["Data"])["Level"]);
            Assert.Null(ReadLocal("TestPlayerProfile"));
        }

        [Fact]
        public void SaveWritesTheZippedEnvelopeAndLoadReadsItBack()
        {
            Login(2001);
            TestPlayerProfile player = m_Saver.GetGameProfile<TestPlayerProfile>("TestPlayer");
            player.Level = 5;
            player.Items.Add("sword");
            m_Saver.Save();

            // After login 2001 the key expected is the user id, a slash and the profile name.
            JObject envelope = ReadLocal("2001/TestPlayer");
            string data = (string)envelope["Data"];
            Assert.Equal(1, (long)envelope["Version"]);
            Assert.Equal(Md5(data), (string)envelope["Hash"]);
            Assert.Equal(5, (int)JObject.Parse(data)["Level"]);

            // Saving again with no changes is expected to keep Version at 1.
            m_Saver.Save();
            Assert.Equal(1, (long)ReadLocal("2001/TestPlayer")["Version"]);

            // The new manager shares the static PlayerPrefs, so logging in again has to read back
            // the saved level and items.
            StartSaver();
            Login(2001);
            TestPlayerProfile loaded = m_Saver.GetGameProfile<TestPlayerProfile>("TestPlayer");
            Assert.Equal(5, loaded.Level);
            Assert.Equal(new[] { "stick", "sword" }, loaded.Items);
        }

        [Fact]
        public void AutosaveWaitsForLoadThenFollowsTheSavingInterval()
        {
            PlayerPrefs.SetString("TestAutoSave", "");
            m_Saver.GetGameProfile<TestAutoSaveProfile>("TestAutoSave").Score = 4;
            // Before Load, even 10 seconds of updates are expected to write nothing.
            GameFrameworkEntry.Update(10f, 10f);
            Assert.Null(ReadLocal("TestAutoSave"));

            m_Saver.Load();
            m_Saver.GetGameProfile<TestAutoSaveProfile>("TestAutoSave").Score = 9;
            // Four seconds is under the interval of 5, so nothing is written yet; one more second
            // makes 5 and the save holds Score 9.
            GameFrameworkEntry.Update(4f, 4f);
            Assert.Null(ReadLocal("TestAutoSave"));
            GameFrameworkEntry.Update(1f, 1f);
            Assert.Equal(9, (int)JObject.Parse((string)ReadLocal("TestAutoSave")["Data"])["Score"]);
        }

        [Fact]
        public void LoginStartsTheLoadOnlineOrEndsItOffline()
        {
            // Offline, the login is expected to end loading at once without a load request.
            Login(3001);
            Assert.Equal(1, m_LoadEnds);
            Assert.Equal(0, m_LoadRequests);

            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            StartSaver();
            // A login with errno 1 sends no request and leaves UniqueName as the bare name, so no
            // user prefix is applied.
            Login(3002, 1);
            Assert.Equal(0, m_LoadRequests);
            Assert.Equal("TestPlayer", m_Saver.GetAllGameProfileSavers().Single(saver => saver.Name == "TestPlayer").UniqueName);
            Login(3002);
            Assert.Equal(1, m_LoadRequests);
            // The load-end count is still 1 from the offline part, so the online login has not
            // ended loading before a server answer.
            Assert.Equal(1, m_LoadEnds);
        }

        [Fact]
        public void ServerCopiesAndVersionsDecideWhatIsKeptAndUploaded()
        {
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Login(4001);
            TestPlayerProfile player = m_Saver.GetGameProfile<TestPlayerProfile>("TestPlayer");
            player.Level = 5;
            m_Saver.Save();
            // Nothing is uploaded before the server's load answer arrives.
            Assert.Empty(m_Uploads);

            // A load answer with errno 1 still ends loading.
            m_Saver.OnGameLoad(this, new GameLoadArgs { errno = 1 });
            Assert.Equal(1, m_LoadEnds);

            string walletData = "{\"Gold\":50}";
            // The server's player copy has version 0, below the local 1, so local Level 5 is kept.
            // The wallet's version 3 with no local copy is taken, giving Gold 50.
            m_Saver.OnGameLoad(this, new GameLoadArgs
            {
                gameInfo = new Dictionary<string, string>
                {
                    { "TestPlayer", Envelope(0, "{\"Level\":99,\"Items\":[]}") },
                    { "TestWalletProfile", Envelope(3, walletData) }
                }
            });
            Assert.Equal(2, m_LoadEnds);
            Assert.Equal(5, player.Level);
            Assert.Equal(50, m_Saver.GetGameProfile<TestWalletProfile>("TestWalletProfile").Gold);

            player.Level = 6;
            m_Saver.Save();
            // The wallet still matches the server copy, so it is not uploaded; the changed player
            // goes up with Version 2.
            Assert.DoesNotContain("TestWalletProfile", UploadedNames());
            KeyValuePair<string, string> upload = m_Uploads.Single(item => item.Key == "TestPlayer");
            JObject envelope = JObject.Parse(upload.Value);
            Assert.Equal(2, (long)envelope["Version"]);
            Assert.Equal(6, (int)JObject.Parse((string)envelope["Data"])["Level"]);

            // After OnSetField confirms the uploaded value, saving the unchanged player uploads
            // nothing.
            m_Saver.OnSetField(this, new SetFieldArgs { fieldName = "TestPlayer", fieldValue = upload.Value });
            m_Uploads.Clear();
            m_Saver.Save();
            Assert.DoesNotContain("TestPlayer", UploadedNames());
        }
    }
}
