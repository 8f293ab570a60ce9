// Unity 引擎 UnityEngine.PlayerPrefs 的替身：把字符串存在进程内存中的字典里。
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// 玩家偏好数据。
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> s_Values = new Dictionary<string, string>();

        /// <summary>
        /// 获取字符串，从未设置过的键返回空字符串。
        /// </summary>
        /// <param name="key">键。</param>
        /// <returns>字符串。</returns>
        public static string GetString(string key)
        {
            string value = null;
            return s_Values.TryGetValue(key, out value) ? value : string.Empty;
        }

        /// <summary>
        /// 设置字符串。
        /// </summary>
        /// <param name="key">键。</param>
        /// <param name="value">字符串。</param>
        public static void SetString(string key, string value)
        {
            s_Values[key] = value;
        }
    }
}
