/// <summary>
/// Hook phases: none, ready to execute, executing, then pulling.
/// </summary>
public enum HookSpearState
{  
    None, ReadyToExecute, Execute, Pull
}
