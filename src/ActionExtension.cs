/// <summary>
/// Calls on actions that may be unset.
/// </summary>
public static class ActionExtension
{
    /// <summary>Calls the action if there is one.</summary>
    public static void Call(this System.Action action)
    {
        if (action != null)
        {
            action();
        }
    }
}
