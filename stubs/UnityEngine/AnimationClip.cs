// Stand-in for the game engine (UnityEngine): a motion an Animator plays: its name and its frames
// per second.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float frameRate { get; internal set; } = 60f;
    }
}
