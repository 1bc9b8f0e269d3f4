// Stand-in for the game engine (UnityEngine): draws a sprite in the scene. The text screen shows
// the sprite's name (a blank placeholder's is its path).
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite m_Sprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        internal override string ScreenText()
        {
            return ScreenName(m_Sprite);
        }
    }
}
