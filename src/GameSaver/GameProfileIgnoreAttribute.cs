namespace GameFramework.GameSaver
{
    /// <summary>
    /// 游戏数据存档忽略特性类。
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Struct | System.AttributeTargets.Enum | System.AttributeTargets.Interface, AllowMultiple = false, Inherited = false)]
    public sealed class GameProfileIgnoreAttribute : System.Attribute
    {

    }
}
