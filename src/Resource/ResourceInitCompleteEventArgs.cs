namespace GameFramework.Resource
{
    /// <summary>
    /// 资源初始化完成事件
    /// </summary>
    public sealed class ResourceInitCompleteEventArgs : GameFrameworkEventArgs
    {
        /// <summary>
        /// 创建一个新的资源初始化完成事件
        /// </summary>
        public ResourceInitCompleteEventArgs()
        {
        }
    }
}
