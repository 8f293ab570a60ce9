/*
 * Stateless helpers grouped into nested classes. They cover JSON through Newtonsoft.Json with one
 * shared settings object, lowercase hex MD5 digests, GZip compression, string storage through
 * UnityEngine.PlayerPrefs, network reachability through UnityEngine.Application, and listing every
 * type in the loaded assemblies. Nothing is kept between calls except the JSON settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace GameFramework
{
    /// <summary>
    /// 实用函数集。
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// JSON 相关的实用函数。
        /// </summary>
        public static class Json
        {
            /// <summary>
            /// 解析时替换已有的对象与集合，而不是向集合追加。
            /// </summary>
            private static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings
            {
                ObjectCreationHandling = ObjectCreationHandling.Replace
            };

            /// <summary>
            /// 将对象序列化为 JSON 字符串。
            /// </summary>
            /// <param name="obj">要序列化的对象。</param>
            /// <returns>序列化后的 JSON 字符串。</returns>
            public static string ToJson(object obj)
            {
                // ObjectCreationHandling only affects reading, so serialization uses Newtonsoft's
                // default compact output.
                return JsonConvert.SerializeObject(obj, s_Settings);
            }

            /// <summary>
            /// 将 JSON 字符串反序列化为对象。
            /// </summary>
            /// <typeparam name="T">对象类型。</typeparam>
            /// <param name="json">要反序列化的 JSON 字符串。</param>
            /// <returns>反序列化后的对象。</returns>
            public static T ToObject<T>(string json)
            {
                // The same Replace setting applies here, so collections a type fills in its
                // constructor are replaced by the JSON values rather than added to.
                return JsonConvert.DeserializeObject<T>(json, s_Settings);
            }

            /// <summary>
            /// 用 JSON 字符串填充已有的对象。
            /// </summary>
            /// <param name="json">JSON 字符串。</param>
            /// <param name="target">要填充的对象。</param>
            public static void ToObject(string json, object target)
            {
                // With Replace, populating a list that already holds ["stick"] from JSON
                // ["stick","sword"] gives ["stick","sword"]. Newtonsoft's default Reuse would give
                // ["stick","stick","sword"].
                JsonConvert.PopulateObject(json, target, s_Settings);
            }
        }

        /// <summary>
        /// 校验相关的实用函数。
        /// </summary>
        public static class Verifier
        {
            /// <summary>
            /// 计算二进制流的 MD5。
            /// </summary>
            /// <param name="bytes">指定的二进制流。</param>
            /// <returns>小写十六进制的 MD5 字符串。</returns>
            public static string GetMD5(byte[] bytes)
            {
                // A new MD5 instance is created for each call and disposed at the end.
                using (MD5 md5 = MD5.Create())
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    foreach (byte b in md5.ComputeHash(bytes))
                    {
                        // "x2" writes two lowercase hex digits per byte, so the 16-byte hash
                        // becomes a 32-character string.
                        stringBuilder.Append(b.ToString("x2"));
                    }

                    return stringBuilder.ToString();
                }
            }
        }

        /// <summary>
        /// 压缩解压缩相关的实用函数。
        /// </summary>
        public static class Zip
        {
            /// <summary>
            /// 压缩数据。
            /// </summary>
            /// <param name="bytes">要压缩的数据。</param>
            /// <returns>压缩后的数据。</returns>
            public static byte[] Compress(byte[] bytes)
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    // The GZipStream must be disposed before ToArray, because disposing it writes
                    // the last compressed block and the gzip footer.
                    using (GZipStream gZipStream = new GZipStream(memoryStream, CompressionMode.Compress))
                    {
                        gZipStream.Write(bytes, 0, bytes.Length);
                    }

                    // MemoryStream.ToArray still works after the GZipStream has closed the memory
                    // stream.
                    return memoryStream.ToArray();
                }
            }

            /// <summary>
            /// 解压缩数据。
            /// </summary>
            /// <param name="bytes">要解压缩的数据。</param>
            /// <returns>解压缩后的数据。</returns>
            public static byte[] Decompress(byte[] bytes)
            {
                // Input that is not valid gzip makes the read throw InvalidDataException.
                using (GZipStream gZipStream = new GZipStream(new MemoryStream(bytes), CompressionMode.Decompress))
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    // CopyTo reads the decompressed stream to its end.
                    gZipStream.CopyTo(memoryStream);
                    return memoryStream.ToArray();
                }
            }
        }

        /// <summary>
        /// 本地数据相关的实用函数。
        /// </summary>
        public static class LocalData
        {
            /// <summary>
            /// 从本地数据读取字符串。
            /// </summary>
            /// <param name="key">键。</param>
            /// <returns>读取的字符串。</returns>
            public static string GetString(string key)
            {
                // Only the key is passed through; missing keys are handled by PlayerPrefs.
                return UnityEngine.PlayerPrefs.GetString(key);
            }

            /// <summary>
            /// 向本地数据写入字符串。
            /// </summary>
            /// <param name="key">键。</param>
            /// <param name="value">要写入的字符串。</param>
            public static void SetString(string key, string value)
            {
                UnityEngine.PlayerPrefs.SetString(key, value);
            }
        }

        /// <summary>
        /// 网络相关的实用函数。
        /// </summary>
        public static class Net
        {
            /// <summary>
            /// 是否可以访问网络。
            /// </summary>
            /// <returns>是否可以访问网络。</returns>
            public static bool HasReachability()
            {
                // Any reachability other than NotReachable counts as online, including carrier
                // data.
                return UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable;
            }
        }

        /// <summary>
        /// 程序集相关的实用函数。
        /// </summary>
        public static class Assembly
        {
            /// <summary>
            /// 获取当前应用程序域中已加载的所有程序集的类型，跳过无法加载的类型。
            /// </summary>
            /// <returns>所有类型。</returns>
            public static Type[] GetTypes()
            {
                List<Type> results = new List<Type>();
                // Only assemblies already loaded into the current domain are searched.
                foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    try
                    {
                        // Assembly.GetTypes throws ReflectionTypeLoadException if any type fails
                        // to load. The exception's Types array holds the types that loaded and
                        // null for the rest, and the loop below keeps only the non-null entries.
                        results.AddRange(assembly.GetTypes());
                    }
                    catch (ReflectionTypeLoadException exception)
                    {
                        foreach (Type type in exception.Types)
                        {
                            if (type != null)
                            {
                                results.Add(type);
                            }
                        }
                    }
                }

                return results.ToArray();
            }
        }
    }
}
