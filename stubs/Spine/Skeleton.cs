// Stand-in for the Spine runtime: a posed skeleton. It has its data (the skins), its bones found by
// name, the current skin (SetSkin switches it) and a scale per axis (a negative one mirrors).
using System;
using System.Collections.Generic;

namespace Spine
{
    public class Skeleton
    {
        private readonly SkeletonData m_data;
        private readonly List<Bone> m_bones = new List<Bone>();
        internal Skin m_skin;

        internal Skeleton(SkeletonData data)
        {
            m_data = data;
        }

        public SkeletonData Data
        {
            get { return m_data; }
        }

        public float ScaleX { get; set; } = 1f;
        public float ScaleY { get; set; } = 1f;

        internal Bone AddBone(string name, string parentName, float x, float y, float rotation)
        {
            Bone parent = null;
            if (!string.IsNullOrEmpty(parentName))
            {
                parent = FindBone(parentName) ?? throw new ArgumentException("Parent bone not found: " + parentName + " (bones list parents first)");
            }
            var bone = new Bone(name, parent, this, x, y, rotation);
            m_bones.Add(bone);
            return bone;
        }

        /// <summary>The bone of that name, or null.</summary>
        public Bone FindBone(string boneName)
        {
            foreach (Bone bone in m_bones)
            {
                if (bone.m_name == boneName)
                {
                    return bone;
                }
            }
            return null;
        }

        /// <summary>Switches to the skin of that name; there must be one.</summary>
        public void SetSkin(string skinName)
        {
            Skin skin = m_data.FindSkin(skinName);
            if (skin == null)
            {
                throw new ArgumentException("Skin not found: " + skinName, "skinName");
            }
            m_skin = skin;
        }

        /// <summary>Advances the pose by delta seconds; the bones here keep their setup pose, so nothing moves.</summary>
        public void Update(float delta)
        {
        }
    }
}
