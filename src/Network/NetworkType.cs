namespace GameFramework.Network
{
    /// <summary>
    /// 网络类型。
    /// </summary>
    public enum NetworkType : int
    {
        /// <summary>
        /// 未知。
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// IPv4。
        /// </summary>
        IPv4 = 1,

        /// <summary>
        /// IPv6。
        /// </summary>
        IPv6 = 2,
    }
}
