namespace GameFramework.Net
{
    /// <summary>
    /// http请求错误码定义。
    /// </summary>
    public enum HttpErrorCode : int
    {
        /// <summary>
        /// 请求超时。
        /// </summary>
        ERROR_REQUEST_TIMEOUT = 600, // 600开始
    }
}
