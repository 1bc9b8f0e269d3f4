// Stand-in for the game engine (UnityEngine): a text file loaded from Resources.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }

    }
}
