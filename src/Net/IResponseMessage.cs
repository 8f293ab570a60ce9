using GameFramework.Network;

namespace GameFramework.Net
{
    /// <summary>
    /// HTTP响应消息接口。
    /// </summary>
    public interface IResponseMessage
    {
        /// <summary>
        /// 序列化。
        /// </summary>
        string SerializeToString();

        /// <summary>
        /// 序列化。
        /// </summary>
        byte[] SerializeToArray();

        /// <summary>
        /// 反序列化。
        /// </summary>
        /// <param name="value"></param>
        void ParseFromString(string value);

        /// <summary>
        /// 反序列化。
        /// </summary>
        void ParseFromArray(byte[] value);

        /// <summary>
        /// 将协议序列化为便于阅读（或调试）的形式。
        /// </summary>
        string DebugString();
    }
}
