/*
 * Records one pending UI form load. The request's parameters are fixed by the constructor, while
 * the loaded form instance and a load state stay settable afterwards through their properties.
 */
using System.Collections.Generic;

namespace GameFramework.UI
{
    /// <summary>
    /// 加载界面信息。
    /// </summary>
    public class LoadUIFormInfo
    {
        /// <summary>
        /// Serial id given to this load by its creator and exposed read-only through SerialId.
        /// </summary>
        private readonly int m_SerialId;
        private readonly string m_UIFormAssetName;             //界面资源名称
        private readonly object m_UIGroup;                            //界面所在界面组
        /// <summary>
        /// Null until assigned through UIFormInstance, because the constructor does not take it.
        /// </summary>
        private object m_UIFormInstance;                     //界面实例
        private readonly bool m_PauseCoveredUIForm;
        private readonly float m_Duration;
        private readonly object m_UserData;
        private readonly System.Type m_UserType;
        /// <summary>
        /// Defaults to LoadInfoState.None when the constructor's last argument is omitted.
        /// </summary>
        private LoadInfoState m_LoadState;
        /// <summary>
        /// No member reassigns this field after construction. AssetsName returns this same list, so
        /// changes made through the getter are seen here.
        /// </summary>
        private List<string> m_AssetsName;
        /// <summary>
        /// Stores each argument as given without any checks, so a null asset name, group, user
        /// data, type or list stays null.
        /// </summary>
        public LoadUIFormInfo(int serialId, string uiFormAssetName, object uiGroup, bool pauseCoveredUIForm, float duration, object userData, System.Type type, List<string> assetsName, LoadInfoState loadState = LoadInfoState.None)
        {
            m_SerialId = serialId;
            m_UIFormAssetName = uiFormAssetName;
            m_UIGroup = uiGroup;
            m_PauseCoveredUIForm = pauseCoveredUIForm;
            m_Duration = duration;
            m_UserData = userData;
            m_UserType = type;
            m_LoadState = loadState;
            m_AssetsName = assetsName;
        }

        /// <summary>
        /// 获取界面序列编号。
        /// </summary>
        public int SerialId
        {
            get
            {
                return m_SerialId;
            }
        }

        /// <summary>
        /// 获取或设置界面实例。
        /// </summary>
        public object UIFormInstance
        {
            get
            {
                return m_UIFormInstance;
            }
            set
            {
                m_UIFormInstance = value;
            }
        }

        /// <summary>
        /// 获取所资源名称。
        /// </summary>
        public string UIFormAssetName
        {
            get
            {
                return m_UIFormAssetName;
            }
        }

        /// <summary>
        /// 加载资源名称列表
        /// </summary>
        public List<string> AssetsName
        {
            get
            {
                return m_AssetsName;
            }
        }

        /// <summary>
        /// 界面组。
        /// </summary>
        public object UIGroup
        {
            get
            {
                return m_UIGroup;
            }
        }

        /// <summary>
        /// 获取界面持续时间。
        /// </summary>
        public float Duration
        {
            get
            {
                return m_Duration;
            }
        }

        /// <summary>
        /// 是否暂停被覆盖的界面。
        /// </summary>
        public bool PauseCoveredUIForm
        {
            get
            {
                return m_PauseCoveredUIForm;
            }
        }

        /// <summary>
        /// 获取用户自定义数据。
        /// </summary>
        public object UserData
        {
            get
            {
                return m_UserData;
            }
        }

        /// <summary>
        /// 获取用户自定义数据类型
        /// </summary>
        public System.Type UserType
        {
            get
            {
                return m_UserType;
            }
        }

        public LoadInfoState LoadState
        {
            get
            {
                return m_LoadState;
            }
            set
            {
                // Any value can be set at any time. This class enforces no order between load
                // states.
                m_LoadState = value;
            }
        }
    }
}
