using System.Collections.Generic;

namespace GameFramework.Net.Event
{
    /// <summary>
    /// 加载游戏mods的事件参数
    /// </summary>
    public sealed class GameLoadArgs : GameFrameworkEventArgs
    {
        /// <summary>
        /// 事件编号
        /// </summary>
        public static readonly int EventId = typeof(GameLoadArgs).GetHashCode();


        /// <summary>
        /// 获取事件编号。
        /// </summary>
        public int Id
        {
            get
            {
                // EventId is the hash of the Type object. It is fixed for one process run but is
                // not a constant to persist or compare across runs.
                return EventId;
            }
        }

        /// <summary>
        /// 获取或设置错误码
        /// </summary>
        public int errno { get; set; }

        /// <summary>
        /// 获取或设置错误信息
        /// </summary>
        public string errmsg { get; set; }

        /// <summary>
        /// 游戏模组信息
        /// </summary>
        public Dictionary<string, string> gameInfo { get; set; }

        /// <summary>
        /// 清理事件参数
        /// </summary>
        public void Clear()
        {
            // Resets every field so a pooled instance carries nothing over into its next use.
            errno = 0;
            errmsg = null;
            gameInfo = null;
        }
    }
}
