// Stand-in for the game engine (UnityEngine): loads what the game ships in its Resources folder,
// as copied beside the binary. A view (prefab) is a JSON description in "<path>.prefab"; a text
// asset is any other file at the path; missing art (texture, material, mesh, sprite, sound …)
// loads as a blank placeholder named after its path; a missing view or text loads as null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<(string, Type), Object> s_cache = new Dictionary<(string, Type), Object>();

        /// <summary>The folder the assets are read from.</summary>
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type type)
        {
            if (s_cache.TryGetValue((path, type), out Object cached) && cached != null)
            {
                return cached;
            }
            Object result = null;
            string file = Path.Combine(Root, path);
            if ((type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type)) && File.Exists(file + ".prefab"))
            {
                GameObject view = ViewLoader.Load(File.ReadAllText(file + ".prefab"), Path.GetFileName(path));
                result = typeof(Component).IsAssignableFrom(type) ? view.GetComponent(type) : view;
            }
            else if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string dir = Path.GetDirectoryName(file);
                string found = Directory.Exists(dir)
                    ? Directory.GetFiles(dir, Path.GetFileName(file) + ".*").Where(f => !f.EndsWith(".prefab")).OrderBy(f => f).FirstOrDefault()
                    : null;
                if (found != null)
                {
                    result = new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(found) };
                }
            }
            else if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
            {
                result = (Object)Activator.CreateInstance(type, true);
                result.name = Path.GetFileName(path);
            }
            if (result != null)
            {
                s_cache[(path, type)] = result;
            }
            return result;
        }

    }
}
