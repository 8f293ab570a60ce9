namespace GameFramework
{
    /// <summary>
    /// 事件池中事件的基类。
    /// </summary>
    public abstract class BaseEventArgs : GameFrameworkEventArgs
    {
        /// <summary>
        /// 获取事件编号。
        /// </summary>
        public abstract int Id
        {
            get;
        }

        /// <summary>
        /// 清理事件参数。
        /// </summary>
        public abstract void Clear();
    }
}
