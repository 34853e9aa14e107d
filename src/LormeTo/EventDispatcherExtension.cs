/*
 * Shortcuts to the EventDispatcher singleton. Every method forwards to EventDispatcher.Instance,
 * so all registrations and posts share one registry. The MonoBehaviour overloads ignore their
 * listener argument and exist only to allow this.RegisterListener style calls from components; the
 * static overloads serve code that has no component.
 */
using UnityEngine;
namespace LormeTo
{
    public static class EventDispatcherExtension
    {

        public static void RegisterListener(this MonoBehaviour listener, EventID _event, System.Action<object> callback)
        {
            EventDispatcher.Instance.RegisterListener(_event, callback);
        }

        public static void PostEvent(this MonoBehaviour listener, EventID _event)
        {
            // Posting without a payload passes null, so handlers of such events must not read
            // their parameter.
            EventDispatcher.Instance.PostEvent(_event, null);
        }

        public static void PostEvent(this MonoBehaviour listener, EventID _event, object param)
        {
            EventDispatcher.Instance.PostEvent(_event, param);
        }

        public static void RemoveListener(this MonoBehaviour listener, EventID _event, System.Action<object> callback)
        {
            EventDispatcher.Instance.RemoveListener(_event, callback);
        }

        /// <summary>
        /// Same forwarding as the extension form, for callers that are not MonoBehaviours.
        /// </summary>
        public static void RegisterListener(EventID _event, System.Action<object> callback)
        {
            EventDispatcher.Instance.RegisterListener(_event, callback);
        }

        public static void PostEvent(EventID _event)
        {
            EventDispatcher.Instance.PostEvent(_event, null);
        }

        public static void PostEvent(EventID _event, object param)
        {
            EventDispatcher.Instance.PostEvent(_event, param);
        }

        public static void RemoveListener(EventID _event, System.Action<object> callback)
        {
            EventDispatcher.Instance.RemoveListener(_event, callback);
        }



    }
}
