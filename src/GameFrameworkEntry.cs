/*
 * Holds the framework's modules in one static list and creates them on demand. GetModule returns
 * the first module that implements T; otherwise it builds one by reflection from a naming rule and
 * adds it. Update and Shutdown visit the modules in creation order. After Shutdown the list is
 * empty, so the next GetModule creates a new instance.
 */
using System;
using System.Collections.Generic;

namespace GameFramework
{
    /// <summary>
    /// 游戏框架入口。
    /// </summary>
    public static class GameFrameworkEntry
    {
        /// <summary>
        /// The list is static, so the whole process shares one set of modules; the tests turn off
        /// parallel runs for this reason.
        /// </summary>
        private static readonly List<GameFrameworkModule> s_GameFrameworkModules = new List<GameFrameworkModule>();

        /// <summary>
        /// 所有游戏框架模块轮询。
        /// </summary>
        /// <param name="elapseSeconds">逻辑流逝时间，以秒为单位。</param>
        /// <param name="realElapseSeconds">真实流逝时间，以秒为单位。</param>
        public static void Update(float elapseSeconds, float realElapseSeconds)
        {
            foreach (GameFrameworkModule module in s_GameFrameworkModules)
            {
                module.Update(elapseSeconds, realElapseSeconds);
            }
        }

        /// <summary>
        /// 关闭并清理所有游戏框架模块。
        /// </summary>
        public static void Shutdown()
        {
            foreach (GameFrameworkModule module in s_GameFrameworkModules)
            {
                module.Shutdown();
            }

            s_GameFrameworkModules.Clear();
        }

        /// <summary>
        /// 获取游戏框架模块，首次获取时创建。
        /// </summary>
        /// <typeparam name="T">要获取的游戏框架模块接口类型，如 IHttpManager。</typeparam>
        /// <returns>要获取的游戏框架模块。</returns>
        public static T GetModule<T>() where T : class
        {
            Type interfaceType = typeof(T);
            foreach (GameFrameworkModule module in s_GameFrameworkModules)
            {
                // Matching uses "is T", so a module implementing several interfaces is returned
                // for each of them.
                if (module is T)
                {
                    return module as T;
                }
            }

            // 模块接口 GameFramework.Xxx.IXxxManager 由同一命名空间中的 XxxManager 实现。
            string moduleName = string.Format("{0}.{1}", interfaceType.Namespace, interfaceType.Name.Substring(1));
            // Given a name without an assembly, Type.GetType searches only the calling assembly
            // and the core library, so the module class must live there.
            Type moduleType = Type.GetType(moduleName);
            if (moduleType == null)
            {
                throw new GameFrameworkException(string.Format("Can not find game framework module type '{0}'.", interfaceType.FullName));
            }

            // The module type needs a parameterless constructor, and the cast requires it to
            // derive from GameFrameworkModule.
            GameFrameworkModule newModule = (GameFrameworkModule)Activator.CreateInstance(moduleType);
            s_GameFrameworkModules.Add(newModule);
            return newModule as T;
        }
    }
}
