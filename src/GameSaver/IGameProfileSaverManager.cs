namespace GameFramework.GameSaver
{
    /// <summary>
    /// 游戏数据存档管理器接口。
    /// </summary>
    public interface IGameProfileSaverManager
    {
        /// <summary>
        /// 请求初始化游戏数据存档的事件。
        /// </summary>
        event GameFrameworkAction SendLoadRequest;

        /// <summary>
        /// 加载游戏数据存档结束的事件。
        /// </summary>
        event GameFrameworkAction LoadEndEvent;

        /// <summary>
        /// 请求保存游戏数据存档的事件。
        /// </summary>
        event GameFrameworkAction<string, string> SendSetFieldRequest;

        /// <summary>
        /// 游戏数据存档管理器初始化函数。
        /// </summary>
        void Initialize();

        /// <summary>
        /// 请求加载游戏数据存档。
        /// </summary>
        void Load();

        /// <summary>
        /// 保存游戏数据存档。
        /// </summary>
        void Save();

        /// <summary>
        /// 提前刷新游戏数据存档到本地，防止数据丢失。
        /// </summary>
        void Flush();

        /// <summary>
        /// 获取游戏数据存档数量。
        /// </summary>
        int GameProfileCount
        {
            // Counts only registered savers. Ignored types are not included.
            get;
        }

        /// <summary>
        /// 获取游戏数据存档实例。
        /// </summary>
        /// <typeparam name="T">游戏数据存档类型。</typeparam>
        /// <param name="name">游戏数据存档名称。</param>
        /// <returns>要获取的游戏数据存档实例。</returns>
        T GetGameProfile<T>(string name) where T : GameProfileBase;

        /// <summary>
        /// 获取游戏数据存档实例。
        /// </summary>
        /// <param name="name">游戏数据存档名称。</param>
        /// <returns>要获取的游戏数据存档实例。</returns>
        GameProfileBase GetGameProfile(string name);

        /// <summary>
        /// 是否存在游戏数据存档。
        /// </summary>
        /// <param name="name">游戏数据存档名称。</param>
        /// <returns>是否存在游戏数据存档。</returns>
        bool HasGameProfile(string name);

        /// <summary>
        /// 获取所有游戏数据存档。
        /// </summary>
        /// <returns>所有游戏数据存档。</returns>
        IGameProfileSaver[] GetAllGameProfileSavers();

        /// <summary>
        /// 登录结果事件处理函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnLogin(object sender, GameFrameworkEventArgs e);

        /// <summary>
        /// 游戏数据加载事件处理函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnGameLoad(object sender, GameFrameworkEventArgs e);

        /// <summary>
        /// 游戏数据设置事件处理函数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnSetField(object sender, GameFrameworkEventArgs e);
    }
}
