// Stand-in for the game engine (UnityEngine): a clip an Animator plays now.
namespace UnityEngine
{
    public struct AnimatorClipInfo
    {
        private readonly AnimationClip m_clip;

        internal AnimatorClipInfo(AnimationClip clip)
        {
            m_clip = clip;
        }

        public AnimationClip clip
        {
            get { return m_clip; }
        }
    }
}
