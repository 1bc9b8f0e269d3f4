// Stand-in for the game engine (UnityEngine.Networking): a web request. There is no network here:
// a request to localhost goes to the in-process game server stand-in (stubs/Server); any other
// host fails as unreachable.
using System;

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        private readonly string m_body;

        public string url { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; private set; } = new DownloadHandler();

        private UnityWebRequest(string url, string body)
        {
            this.url = url;
            m_body = body;
        }

        public static UnityWebRequest Post(string url, string postData)
        {
            return new UnityWebRequest(url, postData);
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var uri = new Uri(url);
            if (uri.Host == "localhost")
            {
                downloadHandler.text = global::Server.GameServer.Handle(uri.AbsolutePath, m_body);
            }
            else
            {
                error = "Cannot resolve destination host";
            }
            return new UnityWebRequestAsyncOperation { isDone = true };
        }
    }
}
