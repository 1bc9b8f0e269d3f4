namespace Wizard
{
    /// <summary>
    /// The deck formats.
    /// </summary>
    public enum Format
    {
        All,
        Unlimited,
    }
}
