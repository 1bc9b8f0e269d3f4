// Stand-in for the game engine (UnityEngine.Networking): the body of a web response.
namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }
}
