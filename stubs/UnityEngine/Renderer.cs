// Stand-in for the game engine (UnityEngine): the base of the components that draw something. It
// holds its materials (the first is `material`/`sharedMaterial`; a view sets "sharedMaterial":
// "res:PATH") and its sorting order. Nothing is drawn; the text screen shows what it draws.
namespace UnityEngine
{
    public class Renderer : Component
    {
        /// <summary>Names longer than this are left off the text screen.</summary>
        internal const int MaxScreenNameLength = 40;

        [SerializeField] private Material[] m_Materials = new Material[0];
        [SerializeField] private int m_SortingOrder;

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0)
                {
                    m_Materials = new Material[1];
                }
                m_Materials[0] = value;
            }
        }

        public Material material
        {
            get { return sharedMaterial; }
            set { sharedMaterial = value; }
        }

        /// <summary>A copy of the renderer's array, as the engine gives it: an element set in it
        /// reaches the renderer only when the array is set back.</summary>
        public Material[] materials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value; }
        }

        /// <summary>An asset's name for the text screen, or null when there is none or it is long.</summary>
        internal static string ScreenName(Object asset)
        {
            if (asset == null || string.IsNullOrEmpty(asset.name) || asset.name.Length > MaxScreenNameLength)
            {
                return null;
            }
            return asset.name;
        }
    }
}
