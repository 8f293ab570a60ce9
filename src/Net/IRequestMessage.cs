namespace GameFramework.Net
{
    /// <summary>
    /// HTTP请求消息接口。
    /// </summary>
    public interface IRequestMessage
    {
        /// <summary>
        /// 获取请求协议的ID。
        /// </summary>
        int GetId();

        /// <summary>
        /// 设置序列号。
        /// </summary>
        /// <param name="id"></param>
        void SetSerialId(int id);

        /// <summary>
        /// 获取序列号。
        /// </summary>
        /// <returns></returns>
        int GetSerialId();

        /// <summary>
        /// 获取请求链接。
        /// </summary>
        /// <returns></returns>
        string GetURL();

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
