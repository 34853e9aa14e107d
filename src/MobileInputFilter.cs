/*
 * Casts the hook when a single touch begins, unless that touch lies over a UI element. Frames with
 * more than one touch are ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;

public class MobileInputFilter : MonoBehaviour
{
    [Inject]
    IInputManager _InputManager;
    private void Update()
    {
        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                if (!EventSystem.current.IsPointerOverGameObject(touch.fingerId))
                {
                    _InputManager.OnPlayerHook();
                }
            }
        }
    }
}
