/*
 * Turns pointer clicks into a settable callback. Get reuses the listener already on the object or
 * adds one, so repeated calls share one listener; each OnPointerClick passes the event to
 * onPointerClick, and a click with no callback set does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;


namespace ELROREL.UI
{
    /// <summary>
    /// 界面事件监听
    /// </summary>
    [AddComponentMenu("ELROREL/UI/UIEventListener")]
    public class UIEventListener : MonoBehaviour, IPointerClickHandler
    {
        public Action<PointerEventData> onPointerClick;

        public static UIEventListener Get(GameObject go)
        {
            var listener = go.GetComponent<UIEventListener>();
            if (listener == null)
            {
                listener = go.AddComponent<UIEventListener>();
            }

            return listener;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (onPointerClick != null)
                onPointerClick(eventData);
        }
    }
}
