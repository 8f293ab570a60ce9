namespace GameFramework.Resource
{
    /// <summary>
    /// 资源管理器接口，由调用者实现并交给 Lua 管理器。
    /// </summary>
    public interface IResourceManager
    {
        /// <summary>
        /// 加载脚本。
        /// </summary>
        /// <param name="luaAssetName">脚本资源名。</param>
        /// <returns>加载的脚本。</returns>
        object LoadLua(string luaAssetName);
    }
}
