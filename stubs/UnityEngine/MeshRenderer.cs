// Stand-in for the game engine (UnityEngine): draws the mesh of the object's MeshFilter with its
// materials. The text screen shows the material's texture name (a blank placeholder's is its path).
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
        internal override string ScreenText()
        {
            Material m = sharedMaterial;
            return m == null ? null : ScreenName(m.mainTexture);
        }
    }
}
