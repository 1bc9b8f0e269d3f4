// Stand-in for the Spine runtime (spine-unity): the component that holds a skeleton, drawn by the
// MeshRenderer on its object and animated by an Animator. The skeleton is built, on first use,
// from fields a view sets: "skins" (names; the first is the current one) and "bones"
// ([{ "name", "parent", "x", "y", "rotation" }], parents listed before their children), and
// "scaleX"/"scaleY" (1 unless set). The text screen shows the current skin.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonMecanim : MonoBehaviour
    {
        /// <summary>One bone as a view declares it: position and rotation relative to its parent.</summary>
        [Serializable]
        public class BoneSetup
        {
            public string name = "";
            public string parent = "";
            public float x;
            public float y;
            public float rotation;
        }

        [SerializeField] private List<string> skins = new List<string>();
        [SerializeField] private List<BoneSetup> bones = new List<BoneSetup>();
        [SerializeField] private float scaleX = 1f;
        [SerializeField] private float scaleY = 1f;

        private Skeleton m_skeleton;

        public Skeleton skeleton
        {
            get { return Skeleton; }
        }

        public Skeleton Skeleton
        {
            get
            {
                if (m_skeleton == null)
                {
                    m_skeleton = Build();
                }
                return m_skeleton;
            }
        }

        private Skeleton Build()
        {
            var data = new SkeletonData();
            foreach (string skinName in skins)
            {
                data.Skins.Add(new Skin(skinName));
            }
            var built = new Skeleton(data);
            built.ScaleX = scaleX;
            built.ScaleY = scaleY;
            foreach (BoneSetup bone in bones)
            {
                built.AddBone(bone.name, bone.parent, bone.x, bone.y, bone.rotation);
            }
            if (data.Skins.Count > 0)
            {
                built.SetSkin(data.Skins[0].Name);
            }
            return built;
        }

        internal override string ScreenText()
        {
            Skin skin = Skeleton.m_skin;
            return skin == null ? null : "skin " + skin.Name;
        }
    }
}
