namespace GameFramework.GameSaver
{
    /// <summary>
    /// 游戏数据存档接口。
    /// </summary>
    public interface IGameProfileSaver
    {
        /// <summary>
        /// 请求保存游戏数据存档的事件。
        /// </summary>
        event GameFrameworkAction<string, string> SendSetFieldRequest;

        /// <summary>
        /// 获取存档名。
        /// </summary>
        string Name
        {
            // The key used by the manager and as the field name sent to the server.
            get;
        }

        /// <summary>
        /// 获取或设置存档命名空间的唯一存档名。
        /// </summary>
        string UniqueName
        {
            // The local storage key. It equals Name until a successful login sets it to
            // userId/Name.
            get;
            set;
        }

        /// <summary>
        /// 获取存档忽略标识。
        /// </summary>
        bool Ignored
        {
            // Savers with this flag set are never registered by the manager.
            get;
        }

        /// <summary>
        /// 获取游戏数据存档实例。
        /// </summary>
        GameProfileBase Profile
        {
            get;
        }

        /// <summary>
        /// 获取游戏数据存档字符串。
        /// </summary>
        string ProfileString
        {
            // JSON of the profile alone, without the version or hash envelope.
            get;
        }

        /// <summary>
        /// 初始化游戏数据存档类。
        /// </summary>
        /// <param name="type">游戏数据存档类型。</param>
        void Initialize(System.Type type);

        /// <summary>
        /// 更新游戏数据存档类。
        /// </summary>
        /// <param name="elapseSeconds">逻辑流逝时间，以秒为单位。</param>
        /// <param name="realElapseSeconds">真实流逝时间，以秒为单位。</param>
        void Update(float elapseSeconds, float realElapseSeconds);

        /// <summary>
        /// 关闭游戏数据存档类。
        /// </summary>
        void Shutdown();

        /// <summary>
        /// 从本地端加载游戏数据存档。
        /// </summary>
        void Load();
    }
}
