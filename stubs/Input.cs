// Stand-in for UnityEngine.Input, a device: touches, the mouse buttons and keys that went down
// this frame. EngineHost presses each for exactly one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began }

    public struct Touch
    {
        public int fingerId;
        public TouchPhase phase;
    }

    public enum KeyCode
    {
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9
    }

    public static class Input
    {
        internal static readonly List<Touch> pendingTouches = new List<Touch>();
        internal static readonly HashSet<int> pendingButtons = new HashSet<int>();
        internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        internal static GameObject pendingTarget;
        static readonly List<Touch> touches = new List<Touch>();
        static readonly HashSet<int> buttons = new HashSet<int>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        /// <summary>The UI object under the pointer this frame, if any.</summary>
        internal static GameObject pointerTarget;

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButtonDown(int button) => buttons.Contains(button);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        internal static void BeginFrame()
        {
            touches.AddRange(pendingTouches);
            buttons.UnionWith(pendingButtons);
            keys.UnionWith(pendingKeys);
            pointerTarget = pendingTarget;
            pendingTouches.Clear();
            pendingButtons.Clear();
            pendingKeys.Clear();
            pendingTarget = null;
        }

        internal static void EndFrame()
        {
            touches.Clear();
            buttons.Clear();
            keys.Clear();
            pointerTarget = null;
        }
    }
}
