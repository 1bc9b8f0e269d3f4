// Stand-in for the game engine (UnityEngine): a text file loaded from Resources.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }

        public byte[] bytes
        {
            get { return System.Text.Encoding.UTF8.GetBytes(text); }
        }
    }
}
