// Stand-in for the Spine runtime: what a skeleton is made of, shared by its poses; here its skins.
using System.Collections.Generic;

namespace Spine
{
    public class SkeletonData
    {
        private readonly List<Skin> m_skins = new List<Skin>();

        internal SkeletonData()
        {
        }

        public List<Skin> Skins
        {
            get { return m_skins; }
        }

        internal Skin FindSkin(string skinName)
        {
            foreach (Skin skin in m_skins)
            {
                if (skin.Name == skinName)
                {
                    return skin;
                }
            }
            return null;
        }
    }
}
