namespace Wizard
{
    /// <summary>
    /// The game's own services, reached from everywhere: the view manager under a second name.
    /// </summary>
    public static class ToolboxGame
    {
        public static global::UIManager UIManager
        {
            get { return global::UIManager.GetInstance(); }
        }
    }
}
