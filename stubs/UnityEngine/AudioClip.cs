// Unity 引擎 UnityEngine.AudioClip 的替身：一个空类，只为 OnLoadAudioClipFinish 的签名能编译。
namespace UnityEngine
{
    /// <summary>
    /// 音频片段。
    /// </summary>
    public class AudioClip
    {
    }
}
