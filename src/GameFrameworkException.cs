using System;

namespace GameFramework
{
    /// <summary>
    /// 游戏框架异常类。
    /// </summary>
    public class GameFrameworkException : Exception
    {
        /// <summary>
        /// 使用指定错误消息初始化游戏框架异常类的新实例。
        /// </summary>
        /// <param name="message">描述错误的消息。</param>
        public GameFrameworkException(string message)
            : base(message)
        {
        }
    }
}
