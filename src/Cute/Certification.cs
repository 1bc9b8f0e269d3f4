namespace Cute
{
    /// <summary>
    /// The app's release settings: IsBanshuOpen is the release that shows its publication licence
    /// and hides the character art; this client is not that release.
    /// </summary>
    public static class Certification
    {
        public static bool IsBanshuOpen
        {
            get { return false; }
        }
    }
}
