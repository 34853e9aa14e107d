using UnityEngine;
using Zenject;

/// <summary>
/// Holds the injected input manager for desktop play; no input is read here.
/// </summary>
public class PCInputFilter : MonoBehaviour
{
    [Inject]
    IInputManager _InputManager;
}
