// Stand-in for Unity UI (UnityEngine.UI) and its EventSystems: images, sliders and buttons keep
// their state; the EventSystem knows whether the pointer is over a UI object this frame and hands
// a press on one to its IPointerDownHandler.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Slider : Component
    {
        float current;
        public float minValue;
        public float maxValue = 1;
        public Transform handleRect;

        /// <summary>Kept between minValue and maxValue, as Unity's.</summary>
        public float value { get => current; set => current = System.Math.Clamp(value, minValue, maxValue); }
    }

    public class Button : Component { }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        void OnEnable()
        {
            current = this;
        }

        public bool IsPointerOverGameObject() => Input.pointerTarget != null;

        public bool IsPointerOverGameObject(int pointerId) => Input.pointerTarget != null;

        internal void DeliverPointerDown()
        {
            if (Input.pointerTarget == null)
                return;
            IPointerDownHandler handler = Input.pointerTarget.transform.GetComponentInParent<IPointerDownHandler>();
            handler?.OnPointerDown(new PointerEventData(this));
        }
    }
}
