/*
 * JSON envelope around one profile: a version counter that rises on each detected change, the MD5
 * hash of the profile JSON, and that JSON.
 */
namespace GameFramework.GameSaver
{
    internal sealed class GameProfileInfo
    {
        public GameProfileInfo()
        {
            Version = 0L;
            Hash = null;
            Data = null;
        }

        public long Version
        {
            get;
            set;
        }

        public string Hash
        {
            get;
            set;
        }

        public string Data
        {
            get;
            set;
        }
    }
}
