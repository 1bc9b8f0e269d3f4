// Stand-in for the game engine (UnityEngine): builds a view (prefab) from its JSON description:
// { "name", "active", "tag", "layer", "position", "rotation" (euler), "scale",
//   "components": [ { "type": "UILabel", "<field>": value, … } ], "children": [ … ] }.
// A field of a GameObject or component type takes a path of child names from the view's root
// ("" for the root); "res:PATH" loads PATH from Resources instead. Numbers, strings, booleans,
// enums by name, [x, y, z] vectors and [r, g, b, a] colours, lists and serializable classes too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Unity's serializer reads prefabs from YAML and links objects by file IDs; this reads JSON
    /// and links a reference to a child by its path of names, resolved only after the whole tree is
    /// built.
    /// </summary>
    internal static class ViewLoader
    {
        private static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

        internal static GameObject Load(string json, string name)
        {
            var late = new List<Action<GameObject>>();
            bool wasBuilding = Engine.s_buildingAsset;
            Engine.s_buildingAsset = true;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
                {
                    GameObject root = Build(doc.RootElement, null, name, late);
                    foreach (Action<GameObject> resolve in late)
                    {
                        resolve(root);
                    }
                    return root;
                }
            }
            finally
            {
                Engine.s_buildingAsset = wasBuilding;
            }
        }

        internal static Type FindType(string name)
        {
            if (!s_types.TryGetValue(name, out Type type))
            {
                type = AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                    .Where(t => t.FullName == name || t.Name == name)
                    .OrderBy(t => t.FullName == name ? 0 : 1).FirstOrDefault();
                s_types[name] = type ?? throw new ArgumentException("view: no type " + name);
            }
            return type;
        }

        private static GameObject Build(JsonElement e, Transform parent, string name, List<Action<GameObject>> late)
        {
            var go = new GameObject(e.TryGetProperty("name", out JsonElement n) ? n.GetString() : name);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            if (e.TryGetProperty("active", out JsonElement active))
            {
                go.m_activeSelf = active.GetBoolean();
            }
            if (e.TryGetProperty("tag", out JsonElement tag))
            {
                go.tag = tag.GetString();
            }
            if (e.TryGetProperty("layer", out JsonElement layer))
            {
                go.layer = layer.GetInt32();
            }
            if (e.TryGetProperty("position", out JsonElement pos))
            {
                go.transform.localPosition = (Vector3)Convert(pos, typeof(Vector3), null, null);
            }
            if (e.TryGetProperty("rotation", out JsonElement rot))
            {
                go.transform.localRotation = Quaternion.Euler((Vector3)Convert(rot, typeof(Vector3), null, null));
            }
            if (e.TryGetProperty("scale", out JsonElement scale))
            {
                go.transform.localScale = (Vector3)Convert(scale, typeof(Vector3), null, null);
            }
            if (e.TryGetProperty("components", out JsonElement components))
            {
                foreach (JsonElement c in components.EnumerateArray())
                {
                    Type type = FindType(c.GetProperty("type").GetString());
                    Component component = type == typeof(Transform) ? go.transform : go.AddComponent(type);
                    Populate(component, c, late);
                }
            }
            if (e.TryGetProperty("children", out JsonElement children))
            {
                foreach (JsonElement child in children.EnumerateArray())
                {
                    Build(child, go.transform, "GameObject", late);
                }
            }
            return go;
        }

        private static void Populate(object target, JsonElement e, List<Action<GameObject>> late)
        {
            foreach (JsonProperty p in e.EnumerateObject())
            {
                if (p.Name == "type")
                {
                    continue;
                }
                MemberInfo member = FindMember(target.GetType(), p.Name)
                    ?? throw new ArgumentException("view: " + target.GetType().Name + " has no field " + p.Name);
                Type memberType = member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType;
                JsonElement value = p.Value.Clone();
                Action<object> set = v =>
                {
                    if (member is FieldInfo fi) fi.SetValue(target, v);
                    else ((PropertyInfo)member).SetValue(target, v);
                };
                if (NeedsTree(memberType))
                {
                    late.Add(root => set(Convert(value, memberType, root, late)));
                }
                else
                {
                    set(Convert(value, memberType, null, late));
                }
            }
        }

        private static MemberInfo FindMember(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                // Any field or property, public or private, is set by name; Unity's serializer
                // sets only public fields and fields marked SerializeField, and never properties.
                MemberInfo m = (MemberInfo)t.GetField(name, flags) ?? t.GetProperty(name, flags);
                if (m != null)
                {
                    return m;
                }
            }
            return null;
        }

        private static bool NeedsTree(Type type)
        {
            if (type.IsArray)
            {
                return NeedsTree(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return NeedsTree(type.GetGenericArguments()[0]);
            }
            return typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type) ||
                (type.IsClass && type != typeof(string) && !typeof(Object).IsAssignableFrom(type));
        }

        private static object Convert(JsonElement e, Type type, GameObject root, List<Action<GameObject>> late)
        {
            if (e.ValueKind == JsonValueKind.Null)
            {
                // A null gives null even for a field of a serializable class, where Unity's
                // serializer fills such a field with a new instance.
                return null;
            }
            if (type == typeof(string)) return e.GetString();
            if (type == typeof(bool)) return e.GetBoolean();
            if (type == typeof(int)) return e.GetInt32();
            if (type == typeof(long)) return e.GetInt64();
            if (type == typeof(float)) return e.GetSingle();
            if (type == typeof(double)) return e.GetDouble();
            if (type.IsEnum)
            {
                // An enum may be given by name or by number; Unity's serializer stores enums by
                // number.
                return e.ValueKind == JsonValueKind.String ? Enum.Parse(type, e.GetString()) : Enum.ToObject(type, e.GetInt32());
            }
            if (type == typeof(Vector3) || type == typeof(Vector2) || type == typeof(Vector4) || type == typeof(Color) || type == typeof(Quaternion))
            {
                float[] v = e.EnumerateArray().Select(x => x.GetSingle()).ToArray();
                float At(int i, float d) => i < v.Length ? v[i] : d;
                if (type == typeof(Vector2)) return new Vector2(At(0, 0f), At(1, 0f));
                if (type == typeof(Vector4)) return new Vector4(At(0, 0f), At(1, 0f), At(2, 0f), At(3, 0f));
                if (type == typeof(Color)) return new Color(At(0, 1f), At(1, 1f), At(2, 1f), At(3, 1f));
                // A Quaternion takes three Euler angles here, not the four components Unity's
                // serializer stores.
                if (type == typeof(Quaternion)) return Quaternion.Euler(At(0, 0f), At(1, 0f), At(2, 0f));
                return new Vector3(At(0, 0f), At(1, 0f), At(2, 0f));
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                string path = e.GetString();
                if (path.StartsWith("res:"))
                {
                    return Resources.Load(path.Substring(4), type);
                }
                if (typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type))
                {
                    Transform t = path.Length == 0 ? root.transform : root.transform.Find(path)
                        ?? throw new ArgumentException("view: no child " + path + " in " + root.name);
                    return type == typeof(GameObject) ? t.gameObject : (object)t.GetComponent(type)
                        ?? throw new ArgumentException("view: " + path + " has no " + type.Name);
                }
                return Resources.Load(path, type);
            }
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type item = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
                foreach (JsonElement x in e.EnumerateArray())
                {
                    list.Add(Convert(x, item, root, late));
                }
                if (!type.IsArray)
                {
                    return list;
                }
                Array array = Array.CreateInstance(item, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            // Any class is filled this way, with or without the Serializable attribute that
            // Unity's serializer requires of it.
            object result = Activator.CreateInstance(type, true);
            var inner = new List<Action<GameObject>>();
            Populate(result, e, inner);
            foreach (Action<GameObject> resolve in inner)
            {
                resolve(root);
            }
            return result;
        }
    }
}
