/*
 * Finds every non-abstract class that derives directly from GameProfileBase, creates one inner
 * saver for each type, and keys the savers by profile name. Each saver turns its profile into JSON
 * and detects changes by MD5 hash. On a change it raises a version number and writes a zipped,
 * Base64 string to local storage, and it asks for an upload when the server copy is older. The
 * manager talks to the network side only through events: Load raises SendLoadRequest, while
 * OnLogin, OnGameLoad and OnSetField take in the responses. The expected order is Initialize, then
 * OnLogin, which renames the storage keys and calls Load, then the server's load response, after
 * which Update drives timed saves.
 */
using GameFramework;
using System;
using System.Collections.Generic;
using System.Text;

namespace GameFramework.GameSaver
{
    /// <summary>
    /// 游戏数据存档管理器。
    /// </summary>
    internal sealed class GameProfileSaverManager : GameFrameworkModule, IGameProfileSaverManager
    {
        /// <summary>
        /// 游戏存档类。
        /// </summary>
        private sealed class GameProfileSaver : IGameProfileSaver
        {
            /// <summary>
            /// Shared by all savers and read only in Initialize, so changing it affects only savers
            /// initialized afterwards.
            /// </summary>
            public static float DefaultSavingInterval = 60f;///< 默认存档间隔时间。

            private string m_Name;///< 存档名。
            /// <summary>
            /// The local storage key; it equals Name until OnLogin rewrites it as userId/Name, so
            /// each user's data is stored under its own key.
            /// </summary>
            private string m_UniqueName;///< 存档命名空间的唯一存档名。
            private Type m_ProfileType;///< 存档类型。
            private GameProfileBase m_Profile;///< 游戏存档实例。
            /// <summary>
            /// Local envelope: its Hash is compared with a fresh MD5 to detect changes, and its
            /// Version is compared with m_ServerVersion to decide on uploads.
            /// </summary>
            private GameProfileInfo m_SavingData;///< 存档信息。
            /// <summary>
            /// -1 means no server version is known, which blocks uploads; the manager's OnGameLoad
            /// sets it to 0, and server responses then set the real value.
            /// </summary>
            private long m_ServerVersion;///< 当前服务器的存档版本信息。
            private float m_SavingInterval;///< 自动保存间隔。
            /// <summary>
            /// Counts real seconds since the last save; Save and each timed save reset it, Flush
            /// does not.
            /// </summary>
            private float m_SavingElapseSeconds;///< 自动保存间隔计时。
            /// <summary>
            /// Set by Load; until then Update returns at once, so no timed saves happen before
            /// loading.
            /// </summary>
            private bool m_Loaded;///< 存档加载标识。
            private bool m_Ignored;///< 存档忽略标识。
            /// <summary>
            /// Raised with Name and the envelope JSON when an upload is needed; the manager
            /// subscribes its SendSetField forwarder during registration.
            /// </summary>
            private event GameFrameworkAction<string, string> m_SendSetFieldRequest;///< 存档设置事件。

            /// <summary>
            /// 存档设置事件。
            /// </summary>
            public event GameFrameworkAction<string, string> SendSetFieldRequest
            {
                add
                {
                    m_SendSetFieldRequest += value;
                }

                remove
                {
                    m_SendSetFieldRequest -= value;
                }
            }

            /// <summary>
            /// 初始化游戏数据存档类。
            /// </summary>
            /// <param name="type">游戏数据存档类型。</param>
            public void Initialize(Type type)
            {
                m_ProfileType = type;
                try
                {
                    // Activator.CreateInstance needs a public parameterless constructor; a missing
                    // or throwing constructor is logged as fatal and rethrown as
                    // GameFrameworkException, which stops the manager's whole Initialize scan.
                    m_Profile = (GameProfileBase)Activator.CreateInstance(type);
                }
                catch (Exception e)
                {
                    Log.Fatal(e.Message);
                    throw new GameFrameworkException(e.Message);
                }

                // A new envelope starts at version 0 with a null hash, so the first IntervalSave
                // always writes locally unless Load has restored a stored hash.
                m_SavingData = new GameProfileInfo();

                m_Name = m_ProfileType.Name;
                m_SavingInterval = DefaultSavingInterval;
                m_Ignored = false;

                // The loop breaks on the first GameProfileAttribute or GameProfileIgnoreAttribute
                // it meets, so if a type carries both, whichever reflection returns first decides.
                Attribute[] attributes = Attribute.GetCustomAttributes(type);
                foreach (Attribute attr in attributes)
                {
                    GameProfileAttribute profile = attr as GameProfileAttribute;
                    if (profile != null)
                    {
                        m_Name = profile.Name ?? m_Name;
                        // Example: SavingInterval 0 keeps 60; SavingInterval 30 gives a timed save
                        // every 30 real seconds.
                        m_SavingInterval = (profile.SavingInterval == 0) ? m_SavingInterval : profile.SavingInterval;
                        break;
                    }

                    GameProfileIgnoreAttribute ignored = attr as GameProfileIgnoreAttribute;
                    if (ignored != null)
                    {
                        m_Ignored = true;
                        break;
                    }
                }

                m_UniqueName = m_Name;

                m_Loaded = false;
                m_SavingElapseSeconds = 0;
                // -1 marks the server version as unknown until a server load response arrives.
                m_ServerVersion = -1;
            }

            /// <summary>
            /// 更新游戏数据存档类。
            /// </summary>
            /// <param name="elapseSeconds">逻辑流逝时间，以秒为单位。</param>
            /// <param name="realElapseSeconds">真实流逝时间，以秒为单位。</param>
            public void Update(float elapseSeconds, float realElapseSeconds)
            {
                if (!m_Loaded)
                {
                    return;
                }

                // Uses the real elapsed time, not the logical one. Example: with interval 60 and
                // 0.5 s frames, the 120th frame reaches 60 and triggers IntervalSave; the counter
                // then restarts at 0, and any overshoot is dropped.
                m_SavingElapseSeconds += realElapseSeconds;
                if (m_SavingElapseSeconds >= m_SavingInterval)
                {
                    IntervalSave();
                    m_SavingElapseSeconds = 0;
                }
            }

            /// <summary>
            /// 关闭游戏数据存档类。
            /// </summary>
            public void Shutdown()
            {

            }

            /// <summary>
            /// 获取存档名。
            /// </summary>
            public string Name
            {
                get
                {
                    return m_Name;
                }
            }

            /// <summary>
            /// 获取或设置存档命名空间的唯一存档名。
            /// </summary>
            public string UniqueName
            {
                get
                {
                    return m_UniqueName;
                }
                set
                {
                    m_UniqueName = value;
                }
            }

            /// <summary>
            /// 获取存档忽略标识。
            /// </summary>
            public bool Ignored
            {
                get
                {
                    return m_Ignored;
                }
            }

            /// <summary>
            /// 获取或设置当前服务器的存档版本信息。
            /// </summary>
            public long ServerVersion
            {
                get
                {
                    return m_ServerVersion;
                }
                set
                {
                    m_ServerVersion = value;
                }
            }

            /// <summary>
            /// 获取游戏数据存档实例。
            /// </summary>
            public GameProfileBase Profile
            {
                get
                {
                    return m_Profile;
                }
            }

            /// <summary>
            /// 保存游戏数据存档。
            /// </summary>
            public void Save()
            {
                // Resetting the timer first means a manual save pushes the next timed save back by
                // a full interval.
                m_SavingElapseSeconds = 0;
                IntervalSave();
            }

            /// <summary>
            /// 提前刷新该游戏数据存档到本地。
            /// </summary>
            public void Flush()
            {
                IntervalSave();
            }

            /// <summary>
            /// 定时保存游戏数据存档。
            /// </summary>
            private void IntervalSave()
            {
                // 生成存档的哈希值
                byte[] jsonBytes = Encoding.UTF8.GetBytes(ProfileString);
                // Identical profile JSON gives the same hash, so an unchanged profile causes no
                // version bump and no local write.
                string hash = Utility.Verifier.GetMD5(jsonBytes);

                // 本地存档有修改
                if (hash != m_SavingData.Hash)
                {
                    m_SavingData.Version++;
                    m_SavingData.Hash = hash;
                    // If SaveLocal fails it clears Hash, so the next IntervalSave sees a mismatch
                    // again, raises Version once more and retries the write.
                    SaveLocal();
                }

                // 只有在联网状态下，才保存服务器存档
                if (Utility.Net.HasReachability())
                {
                    // 只有有服务器版本数据
                    if (m_ServerVersion >= 0
                        && m_SavingData.Version > m_ServerVersion)
                    {
                        // Example: ServerVersion 3 and local Version 4 uploads; equal versions, or
                        // ServerVersion -1, do not. An upload can happen with no new change, as
                        // long as the local version is still ahead.
                        SaveInternet();
                    }
                }
            }

            /// <summary>
            /// 获取游戏数据存档字符串。
            /// </summary>
            public string ProfileString
            {
                get
                {
                    // Serializes the live profile each time it is read; nothing is cached.
                    return Utility.Json.ToJson(m_Profile);
                }
            }

            public string ProfileInfoString
            {
                get
                {
                    // Reading this property has a side effect: it first refreshes the envelope's
                    // Data with the current profile JSON, then serializes the whole envelope with
                    // its Version and Hash.
                    m_SavingData.Data = Utility.Json.ToJson(m_Profile);
                    return Utility.Json.ToJson(m_SavingData);
                }
            }

            /// <summary>
            /// 保存游戏数据存档到服务器端。
            /// </summary>
            public void SaveInternet()
            {
                // Returns silently when offline, so direct callers also skip the upload when there
                // is no network.
                if (!Utility.Net.HasReachability())
                {
                    return;
                }

                if (m_SendSetFieldRequest != null)
                {
                    // The field name is Name, not UniqueName; the manager's OnSetField finds the
                    // saver again by that same name.
                    m_SendSetFieldRequest(Name, ProfileInfoString);
                }
            }

            /// <summary>
            /// 保存游戏数据存档到本地端。
            /// </summary>
            public void SaveLocal()
            {
                byte[] bytes = Encoding.UTF8.GetBytes(ProfileInfoString);
                // The stored form is the Base64 of the zipped UTF-8 envelope JSON, keyed by
                // UniqueName, and Load undoes these steps in reverse. Only these three steps are
                // caught; a failure while building ProfileInfoString above is not.
                try
                {
                    byte[] compressedData = Utility.Zip.Compress(bytes);
                    string base64str = Convert.ToBase64String(compressedData);
                    Utility.LocalData.SetString(UniqueName, base64str);
                }
                catch (Exception e)
                {
                    // 清除哈希值，下次保存时重新写入本地存档。
                    m_SavingData.Hash = null;
                    Log.Warning(e.Message);
                }
            }

            /// <summary>
            /// 从本地端加载游戏数据存档。
            /// </summary>
            public void Load()
            {
                // Marked as loaded before the lookup, so timed saves start even when nothing is
                // stored or the decoding below throws.
                m_Loaded = true;

                // 格式 base64
                string base64str = Utility.LocalData.GetString(UniqueName);
                // With nothing stored, the new profile and the version-0 envelope stay as they
                // are.
                if (string.IsNullOrEmpty(base64str))
                {
                    return;
                }

                byte[] compressedBytes = Convert.FromBase64String(base64str);
                byte[] bytes = Utility.Zip.Decompress(compressedBytes);
                string json = Encoding.UTF8.GetString(bytes);
                // Fills the existing envelope first, then fills the existing profile object from
                // the envelope's Data; both targets are passed in, not replaced.
                Utility.Json.ToObject(json, m_SavingData);
                Utility.Json.ToObject(m_SavingData.Data, m_Profile);
            }

            /// <summary>
            /// 游戏加载结果。
            /// </summary>
            /// <param name="content"></param>
            public void OnGameLoad(string content)
            {
                GameProfileInfo profileData = Utility.Json.ToObject<GameProfileInfo>(content);

                // The server copy wins only when its version is strictly higher. Example: local 5
                // and server 7 take envelope and profile from the server content, while local 7
                // and server 5 keep the local data.
                if (profileData.Version > m_SavingData.Version)
                {
                    Utility.Json.ToObject(content, m_SavingData);
                    Utility.Json.ToObject(m_SavingData.Data, m_Profile);
                }

                // Recorded in both cases; with local 7 and server 5 the next IntervalSave
                // therefore uploads the local copy.
                m_ServerVersion = profileData.Version;
            }

            /// <summary>
            /// 游戏设置结果。
            /// </summary>
            /// <param name="content"></param>
            public void OnSetField(string content)
            {
                // The response is parsed as an envelope and only its Version is used; once it
                // matches the local version, uploads stop until the local version moves ahead
                // again.
                GameProfileInfo profileData = Utility.Json.ToObject<GameProfileInfo>(content);

                m_ServerVersion = profileData.Version;
            }
        }

        /// <summary>
        /// Savers keyed by Name, not UniqueName; keys stay unique because RegisterGameProfile
        /// throws on a duplicate.
        /// </summary>
        private readonly Dictionary<string, GameProfileSaver> m_ProfileSavers;
        /// <summary>
        /// Lets Load run at most once per manager instance; a later OnLogin still rewrites the keys
        /// but does not reload.
        /// </summary>
        private bool m_Loaded;
        private event GameFrameworkAction m_SendLoadRequest;
        private event GameFrameworkAction m_LoadEndEvent;
        private event GameFrameworkAction<string, string> m_SendSetFieldRequest;

        /// <summary>
        /// 请求初始化游戏数据存档的事件。
        /// </summary>
        public event GameFrameworkAction SendLoadRequest
        {
            add
            {
                m_SendLoadRequest += value;
            }

            remove
            {
                m_SendLoadRequest -= value;
            }
        }

        /// <summary>
        /// 加载游戏数据存档结束的事件。
        /// </summary>
        public event GameFrameworkAction LoadEndEvent
        {
            add
            {
                m_LoadEndEvent += value;
            }

            remove
            {
                m_LoadEndEvent -= value;
            }
        }

        /// <summary>
        /// 请求保存游戏数据存档的事件。
        /// </summary>
        public event GameFrameworkAction<string, string> SendSetFieldRequest
        {
            add
            {
                m_SendSetFieldRequest += value;
            }

            remove
            {
                m_SendSetFieldRequest -= value;
            }
        }

        /// <summary>
        /// 初始化游戏数据存档管理器的新实例。
        /// </summary>
        public GameProfileSaverManager()
        {
            m_ProfileSavers = new Dictionary<string, GameProfileSaver>();
            m_Loaded = false;
        }

        /// <summary>
        /// 游戏数据存档管理器初始化函数。
        /// </summary>
        public void Initialize()
        {
            Type baseType = typeof(GameProfileBase);
            // Calling Initialize a second time would throw at the first non-ignored profile type,
            // because its name is already registered.
            Type[] types = Utility.Assembly.GetTypes();
            foreach (Type type in types)
            {
                if (!type.IsClass || type.IsAbstract)
                {
                    continue;
                }

                // Only direct subclasses qualify; a class that derives from another profile class
                // is skipped.
                if (type.BaseType != baseType)
                {
                    continue;
                }

                RegisterGameProfile(type);
            }
        }

        /// <summary>
        /// 注册游戏存档数据。
        /// </summary>
        /// <param name="type"></param>
        private void RegisterGameProfile(Type type)
        {
            GameProfileSaver profileSaver = new GameProfileSaver();
            profileSaver.Initialize(type);
            // Ignored types are still instantiated by the saver's Initialize and then discarded.
            if (profileSaver.Ignored)
            {
                return;
            }

            // Two types with the same Name, whether taken from the attribute or from class names
            // in different namespaces, make registration throw.
            if (HasGameProfile(profileSaver.Name))
            {
                throw new GameFrameworkException(string.Format("Already exist game profile save '{0}'.", profileSaver.Name ?? string.Empty));
            }

            // Sends each saver's upload request out through the manager's single
            // SendSetFieldRequest event.
            profileSaver.SendSetFieldRequest += SendSetField;
            m_ProfileSavers.Add(profileSaver.Name, profileSaver);
        }

        /// <summary>
        /// 游戏数据存档管理器轮询。
        /// </summary>
        /// <param name="elapseSeconds">逻辑流逝时间，以秒为单位。</param>
        /// <param name="realElapseSeconds">真实流逝时间，以秒为单位。</param>
        internal override void Update(float elapseSeconds, float realElapseSeconds)
        {
            foreach (KeyValuePair<string, GameProfileSaver> profileSaver in m_ProfileSavers)
            {
                // Savers skip Update until loaded, so calling this before Load changes nothing.
                profileSaver.Value.Update(elapseSeconds, realElapseSeconds);
            }
        }

        /// <summary>
        /// 关闭并清理游戏数据存档管理器。
        /// </summary>
        internal override void Shutdown()
        {
            // Savers stay registered; Shutdown neither saves nor empties the dictionary.
            foreach (KeyValuePair<string, GameProfileSaver> profileSaver in m_ProfileSavers)
            {
                profileSaver.Value.Shutdown();
            }
        }

        /// <summary>
        /// 获取游戏数据存档数量。
        /// </summary>
        public int GameProfileCount
        {
            get
            {
                return m_ProfileSavers.Count;
            }
        }

        /// <summary>
        /// 请求加载游戏数据存档。
        /// </summary>
        public void Load()
        {
            if (m_Loaded)
            {
                return;
            }

            // Set before the savers load, so an exception in one saver's Load still leaves the
            // manager marked as loaded.
            m_Loaded = true;

            // 拉取本地数据
            foreach (KeyValuePair<string, GameProfileSaver> profileSaver in m_ProfileSavers)
            {
                profileSaver.Value.Load();
            }

            // 拉取服务器数据全量，该操作要在本地数据请求之后
            // 否则会覆盖服务器数据
            if (Utility.Net.HasReachability())
            {
                // When online, LoadEndEvent is left to OnGameLoad; with no SendLoadRequest
                // subscriber it is not raised at all.
                if (m_SendLoadRequest != null)
                {
                    m_SendLoadRequest();
                }
            }
            else
            {
                if (m_LoadEndEvent != null)
                {
                    // Offline, loading ends with local data only; server versions stay -1, so
                    // nothing is uploaded until a later successful server load response.
                    m_LoadEndEvent();
                }
            }
        }

        /// <summary>
        /// 保存游戏数据存档。
        /// </summary>
        public void Save()
        {
            foreach (KeyValuePair<string, GameProfileSaver> profileSaver in m_ProfileSavers)
            {
                profileSaver.Value.Save();
            }
        }

        /// <summary>
        /// 提前刷新游戏数据存档到本地，防止数据丢失。
        /// </summary>
        public void Flush()
        {
            foreach (KeyValuePair<string, GameProfileSaver> profileSaver in m_ProfileSavers)
            {
                // Unlike Save, this leaves each saver's timer running.
                profileSaver.Value.Flush();
            }
        }

        /// <summary>
        /// 获取游戏数据存档实例
        /// </summary>
        /// <typeparam name="T">游戏数据存档类型。</typeparam>
        /// <param name="name">游戏数据存档名称。</param>
        /// <returns>要获取的游戏数据存档实例。</returns>
        public T GetGameProfile<T>(string name) where T : GameProfileBase
        {
            // The cast throws InvalidCastException when the name belongs to another profile type;
            // an unknown name yields null.
            return (T)GetGameProfile(name);
        }

        /// <summary>
        /// 获取游戏数据存档实例。
        /// </summary>
        /// <param name="name">游戏数据存档名称。</param>
        /// <returns>要获取的游戏数据存档实例。</returns>
        public GameProfileBase GetGameProfile(string name)
        {
            GameProfileSaver profileSaver = null;
            // A null name is looked up as the empty string, because Dictionary throws
            // ArgumentNullException for null keys.
            if (m_ProfileSavers.TryGetValue(name ?? string.Empty, out profileSaver))
            {
                return profileSaver.Profile;
            }

            return null;
        }

        /// <summary>
        /// 根据名称获取游戏数据存档。
        /// </summary>
        /// <param name="name">游戏数据存档名称。</param>
        /// <returns>要获取的游戏数据存档。</returns>
        private GameProfileSaver GetGameProfileSaver(string name)
        {
            GameProfileSaver profileSaver = null;
            if (m_ProfileSavers.TryGetValue(name ?? string.Empty, out profileSaver))
            {
                return profileSaver;
            }

            return null;
        }

        /// <summary>
        /// 是否存在游戏数据存档。
        /// </summary>
        /// <param name="name">游戏数据存档名称。</param>
        /// <returns>是否存在游戏数据存档。</returns>
        public bool HasGameProfile(string name)
        {
            return m_ProfileSavers.ContainsKey(name ?? string.Empty);
        }

        /// <summary>
        /// 获取所有游戏数据存档。
        /// </summary>
        /// <returns>所有游戏数据存档。</returns>
        public IGameProfileSaver[] GetAllGameProfileSavers()
        {
            int index = 0;
            IGameProfileSaver[] profileSavers = new IGameProfileSaver[m_ProfileSavers.Count];
            foreach (KeyValuePair<string, GameProfileSaver> profileSaver in m_ProfileSavers)
            {
                // The order follows dictionary enumeration, which is not tied to the order of
                // registration.
                profileSavers[index++] = profileSaver.Value;
            }

            return profileSavers;
        }

        /// <summary>
        /// 登录结果事件处理函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnLogin(object sender, GameFrameworkEventArgs e)
        {
            GameFramework.Net.Event.LoginEventArgs args = (GameFramework.Net.Event.LoginEventArgs)e;
            //errno==0时，才进行本地数据同步
            if (args.errno != 0)
            {
                return;
            }

            // 设置唯一命名空间名
            foreach (KeyValuePair<string, GameProfileSaver> profileSaver in m_ProfileSavers)
            {
                // 拼接为 userId/profileName
                string uniqueName = string.Format("{0}/{1}", args.userId, profileSaver.Value.Name);
                // Example: userId 42 and profile name Settings give the storage key 42/Settings.
                profileSaver.Value.UniqueName = uniqueName;
            }

            // Load then reads local data under the new per-user keys before it asks the server.
            Load();
        }

        /// <summary>
        /// 游戏数据加载事件处理函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnGameLoad(object sender, GameFrameworkEventArgs e)
        {
            GameFramework.Net.Event.GameLoadArgs args = (GameFramework.Net.Event.GameLoadArgs)e;

            // On a failed response loading still ends, but server versions stay -1, so nothing is
            // uploaded.
            if (args.errno != 0)
            {
                if (m_LoadEndEvent != null)
                {
                    m_LoadEndEvent();
                }

                return;
            }

            foreach (KeyValuePair<string, GameProfileSaver> profileSaver in m_ProfileSavers)
            {
                // Zero marks every saver as known to the server even when the response has no
                // entry for it, so such a profile is uploaded once its local version is above 0.
                profileSaver.Value.ServerVersion = 0;
            }

            foreach (KeyValuePair<string, string> item in args.gameInfo)
            {
                // Entries are matched by Name; unknown keys are skipped.
                GameProfileSaver profileSaver = GetGameProfileSaver(item.Key);
                if (profileSaver == null)
                {
                    continue;
                }
                profileSaver.OnGameLoad(item.Value);
            }

            if (m_LoadEndEvent != null)
            {
                m_LoadEndEvent();
            }
        }

        /// <summary>
        /// 游戏数据设置事件处理函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnSetField(object sender, GameFrameworkEventArgs e)
        {
            GameFramework.Net.Event.SetFieldArgs args = (GameFramework.Net.Event.SetFieldArgs)e;

            // A failed response leaves ServerVersion unchanged, so the next IntervalSave sends
            // again if the local version is still ahead.
            if (args.errno != 0)
            {
                return;
            }

            // fieldName is the saver Name that SaveInternet sent, which routes the response back
            // to the saver that uploaded.
            GameProfileSaver profileSaver = GetGameProfileSaver(args.fieldName);
            if (profileSaver == null)
            {
                return;
            }
            profileSaver.OnSetField(args.fieldValue);
        }

        /// <summary>
        /// 触发发送请求事件。
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="fieldValue"></param>
        private void SendSetField(string fieldName, string fieldValue)
        {
            // With no subscriber the request is dropped; versions are untouched, so a later
            // IntervalSave tries again.
            if (m_SendSetFieldRequest != null)
            {
                m_SendSetFieldRequest(fieldName, fieldValue);
            }
        }
    }
}
