using UnityEngine;

/// <summary>
/// Holds one multicast callback list per input; registered callbacks are never removed.
/// </summary>
public class InputManager : IInputManager
{
    // Several events for callback
    // purposes we want to execute
    // when the user has hooking
    private event System.Action RegisteredPlayerHook;
    private event System.Action<int> RegisteredPlayerUseItem;

    // This function will register specific event
    // we pass to use them later when needed
    public void RegisterPlayerHook(System.Action callback)
    {
        RegisteredPlayerHook += callback;
    }

    /// <summary>
    /// This function will handle all the specific events
    /// that we registered which will be called when the user
    /// is hooking
    /// </summary>
    public void OnPlayerHook()
    {
        // Throws if nothing has registered yet, because the event is null until the first
        // subscription.
        RegisteredPlayerHook();
    }

    public void RegisterPlayerUseItem(System.Action<int> callback)
    {
        RegisteredPlayerUseItem += callback;
    }

    public void OnPlayerUseItem(int SlotID)
    {
        // Same rule: some callback must already be registered before this is raised.
        RegisteredPlayerUseItem(SlotID);
    }
}
