using System.Collections.Generic;
using UnityEngine;
namespace LormeTo
{
    /// <summary>
    /// Keeps the listeners of each EventID and calls them in the order they were registered. It lives
    /// on a GameObject of its own, made on first use, so a new scene starts with no listeners.
    /// </summary>
    public class EventDispatcher : MonoBehaviour
    {
        static EventDispatcher instance;
        public static EventDispatcher Instance
        {
            get
            {
                // A dispatcher destroyed with its scene compares equal to null, so a new one is made.
                if (instance == null)
                {
                    instance = new GameObject("EventDispatcher").AddComponent<EventDispatcher>();
                }
                return instance;
            }
        }

        Dictionary<EventID, System.Action<object>> Listeners = new Dictionary<EventID, System.Action<object>>();

        public void RegisterListener(EventID _event, System.Action<object> callback)
        {
            if (Listeners.ContainsKey(_event))
            {
                Listeners[_event] += callback;
            }
            else
            {
                Listeners.Add(_event, callback);
            }
        }

        public void PostEvent(EventID _event, object param)
        {
            // An event nobody listens to is dropped.
            if (Listeners.TryGetValue(_event, out System.Action<object> callback) && callback != null)
            {
                callback(param);
            }
        }

        public void RemoveListener(EventID _event, System.Action<object> callback)
        {
            if (Listeners.ContainsKey(_event))
            {
                Listeners[_event] -= callback;
            }
        }
    }
}
