// Unity 引擎 UnityEngine.Application 的替身：网络可达性是一个可设置的值，初始为局域网可达。
namespace UnityEngine
{
    /// <summary>
    /// 网络可达性。
    /// </summary>
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    /// <summary>
    /// 应用程序。
    /// </summary>
    public static class Application
    {
        /// <summary>
        /// 获取或设置网络可达性。
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
    }
}
