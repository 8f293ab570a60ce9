namespace GameFramework
{
    /// <summary>
    /// 日志等级。
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// 调试等级。
        /// </summary>
        Debug = 0,

        /// <summary>
        /// 信息等级。
        /// </summary>
        Info,

        /// <summary>
        /// 警告等级。
        /// </summary>
        Warning,

        /// <summary>
        /// 错误等级。
        /// </summary>
        Error,

        /// <summary>
        /// 严重错误等级。
        /// </summary>
        Fatal
    }
}
