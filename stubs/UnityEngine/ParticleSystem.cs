// Stand-in for the game engine (UnityEngine): an effect of particles. Play starts it and Stop
// stops it; the text screen shows it while it plays.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        internal bool m_playing;

        public void Play()
        {
            m_playing = true;
        }

        public void Stop()
        {
            m_playing = false;
        }

        internal override string ScreenText()
        {
            return m_playing ? "playing" : null;
        }
    }
}
