using System.Collections.Generic;

namespace GameFramework.Resource
{
    /// <summary>
    /// 加载资源成功回调函数。
    /// </summary>
    /// <param name="asset">资源名。</param>
    /// <param name="duration">加载持续时间。</param>
    /// <param name="userData">用户自定义数据。</param>
    public delegate void LoadAssetsFinishCallback(Dictionary<string, object> asset, float duration, object userData);

    /// <summary>
    /// 加载资源进度更新回调函数。
    /// </summary>
    /// <param name="progress">加载进度。</param>
    /// <param name="userData">用户自定义数据。</param>
    public delegate void LoadAssetsUpdateCallback(float progress, object userData);
}
