// Stand-in for Unity's UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems (the engine is not available here).
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call?.Invoke();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }
}

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
    }

    public static class RectTransformUtility
    {
        /// <summary>With no camera: the screen point less the rect's position</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // cam is ignored and only the rect's world position is subtracted, so the rect's
            // rotation and scale are not undone. Unity maps the point through the rect's full
            // transform.
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Image : Graphic
    {
        public float fillAmount { get; set; } = 1;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public float value { get; set; }
    }

    public class Scrollbar : Selectable
    {
        public float value { get; set; }
    }

    public class GraphicRaycaster : Behaviour
    {
        /// <summary>Each active Image and Text under the canvas whose rect holds the point</summary>
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            foreach (Graphic graphic in GetComponentsInChildren<Graphic>())
            {
                if (!(graphic.transform is RectTransform rect)) continue;
                Vector2 local;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, eventData.position, null, out local);
                // Hits are appended in depth-first hierarchy order. Unity's GraphicRaycaster sorts
                // its results so that the frontmost graphic comes first.
                if (graphic.enabled && rect.rect.Contains(local)) resultAppendList.Add(new RaycastResult { gameObject = graphic.gameObject });
            }
        }
    }
}
