/*
 * Marks a profile type with a save name and an auto-save interval, which the saver manager reads
 * once when it registers the type.
 */
namespace GameFramework.GameSaver
{
    /// <summary>
    /// 游戏数据存档特性类。
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Struct | System.AttributeTargets.Enum | System.AttributeTargets.Interface, AllowMultiple = false, Inherited = false)]
    public sealed class GameProfileAttribute : System.Attribute
    {
        /// <summary>
        /// 获取或设置游戏数据存档名称。
        /// 若设置属性名为空，将保存为类名。
        /// </summary>
        public string Name
        {
            // The saver replaces only a null name with the type name; any other value, including
            // an empty string, is used as given.
            get;
            set;
        }

        /// <summary>
        /// 获取或设置自动保存时间间隔。
        /// </summary>
        public float SavingInterval
        {
            // Zero keeps the saver's default of 60 seconds; any other value replaces it.
            get;
            set;
        }
    }
}
