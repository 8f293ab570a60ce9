using System;
using UnityEngine;

namespace GameFramework.Sound
{
    /// <summary>
    /// 记载声音文件完成所需属性
    /// </summary>
    public delegate void OnLoadAudioClipFinish(bool isSuccess,int serialId, string soundAssetName,AudioClip sound=null,String errorMessage=null);
}
