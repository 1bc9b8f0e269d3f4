namespace Cute
{
    /// <summary>
    /// The release settings; this client is not the licence-showing release.
    /// </summary>
    public static class Certification
    {
        public static bool IsBanshuOpen
        {
            get { return false; }
        }
    }
}
