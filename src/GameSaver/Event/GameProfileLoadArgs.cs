namespace GameFramework.GameSaver.Event
{
    /// <summary>
    /// 游戏数据加载事件。
    /// </summary>
    public sealed class GameProfileLoadArgs : GameFrameworkEventArgs
    {
        /// <summary>
        /// 游戏数据加载事件编号。
        /// </summary>
        public static readonly int EventId = typeof(GameProfileLoadArgs).GetHashCode();

        /// <summary>
        /// 获取游戏数据加载事件编号。
        /// </summary>
        public int Id
        {
            get
            {
                // Taken from the type's hash code. It is fixed within one process run but is not
                // meant to be persisted.
                return EventId;
            }
        }

        /// <summary>
        /// 清理游戏数据加载事件。
        /// </summary>
        public void Clear()
        {

        }
    }
}
