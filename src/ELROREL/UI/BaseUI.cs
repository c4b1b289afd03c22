/*
 * Base for screens: Awake runs Init and OnDestroy runs Dispose, so subclasses set up and tear down
 * through those two. Show and Hide switch myGameObject on or off, and Reset points that field at
 * the component's own object when the component is added in the editor.
 */
using UnityEngine;


namespace ELROREL.UI
{
    /// <summary>
    /// 界面基类
    /// </summary>
    public abstract class BaseUI : MonoBehaviour
    {
        public GameObject myGameObject;

        void Reset()
        {
            myGameObject = gameObject;
        }

        void Awake()
        {
            Init();
        }

        void OnDestroy()
        {
            Dispose();
        }

        /// <summary>
        /// 初始化.
        /// </summary>
        public abstract void Init();

        /// <summary>
        /// 刷新界面数值.
        /// </summary>
        public abstract void ResetUI();

        /// <summary>
        /// 界面销毁时需要显示调用.
        /// </summary>
        public abstract void Dispose();

        public void Show()
        {
            myGameObject.SetActive(true);
        }

        public void Hide()
        {
            myGameObject.SetActive(false);
        }
    }
}
