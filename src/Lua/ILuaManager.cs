using GameFramework.Resource;

namespace GameFramework.Lua
{
    /// <summary>
    /// Scripts are looked up by asset name, and the result is returned as an untyped object.
    /// </summary>
    public interface ILuaManager
    {
        /// <summary>
        /// 设置资源管理器。
        /// </summary>
        /// <param name="resourceManager">资源管理器。</param>
        void SetResourceManager(IResourceManager resourceManager);

        /// <summary>
        /// 加载脚本
        /// </summary>
        /// <param name="luaAssetName">脚本资源名</param>
        /// <returns></returns>
        object LoadLua(string luaAssetName);
    }
}
