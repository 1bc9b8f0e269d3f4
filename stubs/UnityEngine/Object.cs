// Stand-in for the game engine (UnityEngine): the base of every engine object. A destroyed object
// compares equal to null, as in the engine; Instantiate copies a GameObject with its children and
// components, re-pointing references inside the copy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int s_nextId = 1;
        private readonly int m_id = s_nextId++;
        internal bool m_destroyed;

        private string m_name = "";

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : (other == null && m_destroyed);
        }

        public override int GetHashCode()
        {
            return m_id;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.m_destroyed;
            bool bNull = ReferenceEquals(b, null) || b.m_destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Instantiate((Object)original, parent);
        }

        public static Object Instantiate(Object original)
        {
            return Instantiate(original, null);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (original is GameObject go)
            {
                return Cloner.CloneGameObject(go, parent);
            }
            if (original is Component c)
            {
                GameObject copy = Cloner.CloneGameObject(c.gameObject, parent);
                return copy.m_components[c.gameObject.m_components.IndexOf(c)];
            }
            Object clone = (Object)original.MemberwiseClone();
            clone.m_destroyed = false;
            clone.name = original.name + "(Clone)";
            return clone;
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null)
            {
                return;
            }
            Engine.QueueDestroy(obj, Time.time + t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            Engine.DestroyNow(obj);
        }

        /// <summary>
        /// The body is empty in this stub, so nothing is marked. In Unity, the object would be kept
        /// alive when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
        }

        internal virtual void OnDestroyed()
        {
        }
    }
}
