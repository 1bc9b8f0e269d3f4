// Stand-in for the game engine (UnityEngine): the copy behind Instantiate. It copies a GameObject
// with its children and components; serialized fields (public or [SerializeField]) are copied,
// references into the copied tree re-pointed to the copy, lists and serializable classes copied.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static GameObject CloneGameObject(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            bool wasBuilding = Engine.s_buildingAsset;
            Engine.s_buildingAsset = true;
            GameObject copy;
            try
            {
                copy = CopyTree(original, null, map, pairs);
                copy.name = original.name + "(Clone)";
            }
            finally
            {
                Engine.s_buildingAsset = wasBuilding;
            }
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            SetInScene(copy);
            if (parent != null)
            {
                Engine.RemoveRoot(copy);
                copy.transform.SetParent(parent, false);
            }
            if (copy.activeInHierarchy)
            {
                foreach (MonoBehaviour mb in copy.GetComponentsInChildren<MonoBehaviour>(false))
                {
                    Engine.Awaken(mb);
                }
            }
            return copy;
        }

        private static void SetInScene(GameObject go)
        {
            go.m_isAsset = Engine.s_buildingAsset;
            if (go.transform.parent == null && !go.m_isAsset)
            {
                Engine.AddRoot(go);
            }
            foreach (Transform child in go.transform.m_children)
            {
                SetInScene(child.gameObject);
            }
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var copy = new GameObject(source.name);
            copy.m_activeSelf = source.m_activeSelf;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null)
            {
                parent.m_children.Add(copy.transform);
                typeof(Transform).GetField("m_parent", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(copy.transform, parent);
            }
            foreach (Component c in source.m_components)
            {
                if (c is Transform || c.m_destroyed)
                {
                    continue;
                }
                Component componentCopy = copy.AddComponentForClone(c.GetType());
                map[c] = componentCopy;
                pairs.Add(new KeyValuePair<Component, Component>(c, componentCopy));
            }
            foreach (Transform child in source.transform.m_children)
            {
                if (!child.m_destroyed)
                {
                    CopyTree(child.gameObject, copy.transform, map, pairs);
                }
            }
            return copy;
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 &&
                (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) &&
                !typeof(Delegate).IsAssignableFrom(f.FieldType);
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(f))
                    {
                        yield return f;
                    }
                }
            }
        }

        private static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            if (source is Behaviour b)
            {
                ((Behaviour)copy).m_enabled = b.m_enabled;
            }
            foreach (FieldInfo f in SerializedFields(source.GetType()))
            {
                f.SetValue(copy, CopyValue(f.GetValue(source), map, 0));
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            }
            if (depth > 8)
            {
                return value;
            }
            Type type = value.GetType();
            if (value is Array array)
            {
                Array result = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    result.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                }
                return result;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    list.Add(CopyValue(item, map, depth + 1));
                }
                return list;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type))
            {
                object result = Activator.CreateInstance(type, true);
                foreach (FieldInfo f in SerializedFields(type))
                {
                    f.SetValue(result, CopyValue(f.GetValue(value), map, depth + 1));
                }
                return result;
            }
            // Any other reference type, such as a Dictionary or a class not marked [Serializable],
            // is shared between original and copy here. Unity does not serialize such fields, so
            // in Unity the copy keeps whatever its field initializer gives.
            return value;
        }
    }
}
