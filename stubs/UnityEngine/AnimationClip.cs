// Stand-in for the game engine (UnityEngine): a motion an Animator plays: its name, its length in
// seconds and its frames per second.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; internal set; }
        public float frameRate { get; internal set; } = 60f;
    }
}
