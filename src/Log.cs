using System;

namespace GameFramework
{
    /// <summary>
    /// 日志类，把日志等级和日志内容写到控制台。
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// 打印调试级别日志。
        /// </summary>
        /// <param name="message">日志内容。</param>
        public static void Debug(string message)
        {
            Write(LogLevel.Debug, message);
        }

        /// <summary>
        /// 打印警告级别日志。
        /// </summary>
        /// <param name="message">日志内容。</param>
        public static void Warning(string message)
        {
            Write(LogLevel.Warning, message);
        }

        /// <summary>
        /// 打印严重错误级别日志。
        /// </summary>
        /// <param name="message">日志内容。</param>
        public static void Fatal(string message)
        {
            Write(LogLevel.Fatal, message);
        }

        private static void Write(LogLevel level, string message)
        {
            Console.WriteLine("[{0}] {1}", level, message);
        }
    }
}
