using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;

/// <summary>
/// Desktop input: the left mouse button, pressed outside UI, casts the hook, and the number keys 1
/// to 4 use the item in inventory slot 0 to 3.
/// </summary>
public class PCInputFilter : MonoBehaviour
{
    [Inject]
    IInputManager _InputManager;
    private void Update()
    {
        // A click on a button does not also cast.
        if (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())
        {
            _InputManager.OnPlayerHook();
        }
        for (int i = 0; i < 4; i++)
        {
            if (Input.GetKeyDown(KeyCode.Alpha1 + i))
            {
                _InputManager.OnPlayerUseItem(i);
            }
        }
    }
}
