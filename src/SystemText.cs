/// <summary>
/// The game's text table, under its short name: the same table as Wizard.Data.SystemText.
/// </summary>
public static class SystemText
{
    public static string Get(string key)
    {
        return Wizard.Data.SystemText.Get(key);
    }
}
