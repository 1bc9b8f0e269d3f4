// Stand-in for the Spine runtime: one bone of a skeleton. It keeps its position (x, y) and rotation
// (degrees) relative to its parent bone; its world values are in skeleton space, worked out from
// the parents and the skeleton's ScaleX/ScaleY each time they are read.
using System;

namespace Spine
{
    public class Bone
    {
        internal readonly string m_name;
        internal readonly Bone m_parent;
        internal float m_x;
        internal float m_y;
        internal float m_rotation;
        private readonly Skeleton m_skeleton;

        internal Bone(string name, Bone parent, Skeleton skeleton, float x, float y, float rotation)
        {
            m_name = name;
            m_parent = parent;
            m_skeleton = skeleton;
            m_x = x;
            m_y = y;
            m_rotation = rotation;
        }

        public Skeleton Skeleton
        {
            get { return m_skeleton; }
        }

        public float WorldX
        {
            get
            {
                World(out float worldX, out _, out _, out _, out _, out _);
                return worldX;
            }
        }

        public float WorldY
        {
            get
            {
                World(out _, out float worldY, out _, out _, out _, out _);
                return worldY;
            }
        }

        /// <summary>The world rotation of the bone's x axis, in degrees.</summary>
        public float WorldRotationX
        {
            get
            {
                World(out _, out _, out float a, out _, out float c, out _);
                return (float)(Math.Atan2(c, a) * 180.0 / Math.PI);
            }
        }

        /// <summary>
        /// The bone's world position and its world matrix [a b; c d]: the parent's matrix times the
        /// bone's rotation, or the skeleton's scale times it for a root bone.
        /// </summary>
        private void World(out float worldX, out float worldY, out float a, out float b, out float c, out float d)
        {
            double radians = m_rotation * Math.PI / 180.0;
            float la = (float)Math.Cos(radians);
            float lb = -(float)Math.Sin(radians);
            float lc = (float)Math.Sin(radians);
            float ld = (float)Math.Cos(radians);
            if (m_parent == null)
            {
                float sx = m_skeleton.ScaleX;
                float sy = m_skeleton.ScaleY;
                worldX = m_x * sx;
                worldY = m_y * sy;
                a = la * sx;
                b = lb * sx;
                c = lc * sy;
                d = ld * sy;
                return;
            }
            m_parent.World(out float px, out float py, out float pa, out float pb, out float pc, out float pd);
            worldX = pa * m_x + pb * m_y + px;
            worldY = pc * m_x + pd * m_y + py;
            a = pa * la + pb * lc;
            b = pa * lb + pb * ld;
            c = pc * la + pd * lc;
            d = pc * lb + pd * ld;
        }
    }
}
