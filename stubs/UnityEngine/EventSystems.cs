// Stand-in for UnityEngine.EventSystems: the event system that delivers pointer clicks to IPointerClickHandler components; no pointer is ever over the UI.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }
    }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }

        public Vector2 position { get; set; }
        /// <summary>
        /// Always Camera.main here, whereas Unity gives the event camera of the raycast that hit
        /// the pressed object.
        /// </summary>
        public Camera pressEventCamera => Camera.main;
    }

    public struct RaycastResult
    {
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem CurrentSystem;

        public static EventSystem current
        {
            get
            {
                // Unity returns null when no event system is active. This stub creates one on
                // first read and keeps it across scene loads.
                if (CurrentSystem == null)
                {
                    GameObject go = new GameObject("EventSystem");
                    DontDestroyOnLoad(go);
                    CurrentSystem = go.AddComponent<EventSystem>();
                }
                return CurrentSystem;
            }
        }

        protected override void OnEnable() => CurrentSystem = this;

        public bool IsPointerOverGameObject() => false;
        /// <summary>
        /// Finds nothing and leaves the list empty, whereas Unity fills it with every raycaster's
        /// hits under the pointer.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) => raycastResults.Clear();

        /// <summary>A pointer click on target: runs the click handlers of the nearest object upward that has any; false if none.</summary>
        public bool Click(GameObject target)
        {
            if (!target.activeInHierarchy)
            {
                return false;
            }
            PointerEventData data = new PointerEventData(this) { position = target.transform.position };
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                IPointerClickHandler[] handlers = t.gameObject.GetComponents<IPointerClickHandler>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToArray();
                foreach (IPointerClickHandler handler in handlers)
                {
                    try
                    {
                        handler.OnPointerClick(data);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
                if (handlers.Length > 0)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public class EventTrigger : MonoBehaviour
    {
        public virtual void OnDrag(PointerEventData eventData)
        {
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }
    }
}
