/*
 * Loads Lua assets through a resource manager. That resource manager has to be passed to
 * SetResourceManager before any LoadLua call. Shutdown and Update do nothing.
 */
using GameFramework.Resource;

namespace GameFramework.Lua
{
    /// <summary>
    /// Lua管理器
    /// </summary>
    internal sealed class LuaManager : GameFrameworkModule, ILuaManager
    {

        private IResourceManager m_ResourceManager;

        /// <summary>
        /// 初始化Lua管理器的新实例。
        /// </summary>
        public LuaManager()
        {
            m_ResourceManager = null;
        }

        /// <summary>
        /// 设置资源管理器
        /// </summary>
        /// <param name="resourceManager">资源管理器</param>
        public void SetResourceManager(IResourceManager resourceManager)
        {
            // Null is rejected here, so after a successful call LoadLua always has a resource
            // manager to use.
            if (resourceManager == null)
            {
                throw new GameFrameworkException("Resource manager is invalid.");
            }


            m_ResourceManager = resourceManager;
        }


        /// <summary>
        ///  关闭并清理Lua管理器
        /// </summary>
        internal override void Shutdown()
        {
        }

        internal override void Update(float elapseSeconds, float realElapseSeconds)
        {
        }

        /// <summary>
        /// Throws GameFrameworkException until SetResourceManager has been called at least once.
        /// </summary>
        public object LoadLua(string luaAssetName)
        {
            if (m_ResourceManager == null)
            {
                throw new GameFrameworkException("You must set resource manager first.");
            }

            // The result is whatever the resource manager's LoadLua returns, handed back as a
            // plain object.
            return m_ResourceManager.LoadLua(luaAssetName);
        }
    }
}
