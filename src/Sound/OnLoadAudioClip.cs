namespace GameFramework.Sound
{
    /// <summary>
    /// 加载音频需要的类
    /// </summary>
    public delegate void OnLoadAudioClip(int serialId, OnLoadAudioClipFinish onLoadAudioClipFinish);
}
