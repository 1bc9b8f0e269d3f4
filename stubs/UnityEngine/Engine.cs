// Stand-in for the game engine (UnityEngine): the engine's own loop, which the start drives. One
// Frame advances the clock by 1/30 s, starts new behaviours, calls Update and LateUpdate, resumes
// coroutines and destroys what was destroyed. ScreenText is the text screen: the active objects,
// indented, with what their components show.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;

        private static readonly List<GameObject> s_roots = new List<GameObject>();
        private static readonly List<KeyValuePair<Object, float>> s_pendingDestroy = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool s_buildingAsset;

        internal static void AddRoot(GameObject go)
        {
            if (!s_roots.Contains(go))
            {
                s_roots.Add(go);
            }
        }

        internal static void RemoveRoot(GameObject go)
        {
            s_roots.Remove(go);
        }

        internal static GameObject[] Roots()
        {
            return s_roots.Where(r => !r.m_destroyed).ToArray();
        }

        /// <summary>Drops every scene object and resets the clock, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject root in s_roots.ToArray())
            {
                DestroyNow(root);
            }
            s_roots.Clear();
            s_pendingDestroy.Clear();
            Time.time = 0f;
            Time.frameCount = 0;
            Resources.s_cache.Clear();
        }

        /// <summary>Calls a message method by name if the component has one; true if it had.</summary>
        internal static bool Invoke(Component target, string methodName, object value)
        {
            Type type = target.GetType();
            if (!s_methods.TryGetValue((type, methodName), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == methodName && m.GetParameters().Length <= 1)
                        .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                }
                s_methods[(type, methodName)] = method;
            }
            if (method == null)
            {
                return false;
            }
            object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
            try
            {
                // Any message method that returns an IEnumerator is started as a coroutine here.
                // Unity does this only for Start and some event messages such as collision
                // callbacks, and never for Awake or Update.
                if (method.Invoke(target, args) is System.Collections.IEnumerator routine && target is MonoBehaviour mb)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        internal static void Awaken(Component component)
        {
            if (component is MonoBehaviour mb && !mb.m_awoken)
            {
                mb.m_awoken = true;
                Invoke(mb, "Awake", null);
                if (mb.m_enabled && mb.gameObject.activeInHierarchy)
                {
                    Invoke(mb, "OnEnable", null);
                }
            }
        }

        internal static void OnEnabledChanged(Behaviour behaviour, bool enabled)
        {
            if (behaviour is MonoBehaviour mb)
            {
                if (!mb.m_awoken)
                {
                    Awaken(mb);
                    return;
                }
                Invoke(mb, enabled ? "OnEnable" : "OnDisable", null);
            }
        }

        internal static void OnHierarchyActiveChanged(GameObject go, bool active)
        {
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (mb.gameObject.activeInHierarchy != active)
                {
                    continue;
                }
                if (active)
                {
                    if (!mb.m_awoken)
                    {
                        Awaken(mb);
                    }
                    else if (mb.m_enabled)
                    {
                        Invoke(mb, "OnEnable", null);
                    }
                }
                else
                {
                    mb.StopAllCoroutines();
                    if (mb.m_awoken && mb.m_enabled)
                    {
                        Invoke(mb, "OnDisable", null);
                    }
                }
            }
        }

        internal static void QueueDestroy(Object obj, float at)
        {
            s_pendingDestroy.Add(new KeyValuePair<Object, float>(obj, at));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.m_children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.m_components.ToArray())
                {
                    DestroyComponent(c, go.activeInHierarchy);
                }
                if (go.transform.parent != null)
                {
                    go.transform.parent.m_children.Remove(go.transform);
                }
                s_roots.Remove(go);
                go.m_destroyed = true;
            }
            else if (obj is Component c)
            {
                if (c is Transform)
                {
                    DestroyNow(c.gameObject);
                    return;
                }
                DestroyComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.m_components.Remove(c);
            }
            else
            {
                obj.m_destroyed = true;
            }
            obj.OnDestroyed();
        }

        private static void DestroyComponent(Component c, bool active)
        {
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                if (active && mb.m_awoken && mb.m_enabled)
                {
                    Invoke(mb, "OnDisable", null);
                }
                if (mb.m_awoken)
                {
                    Invoke(mb, "OnDestroy", null);
                }
            }
            c.m_destroyed = true;
        }

        private static List<MonoBehaviour> ActiveBehaviours()
        {
            var result = new List<MonoBehaviour>();
            foreach (GameObject root in Roots())
            {
                foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(false))
                {
                    if (mb.m_enabled)
                    {
                        result.Add(mb);
                    }
                }
            }
            return result;
        }

        /// <summary>Runs one frame of the game.</summary>
        public static void Frame()
        {
            // Every frame takes exactly 1/30 s times the time scale, whereas Unity's deltaTime
            // follows the real length of each frame.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            foreach (MonoBehaviour mb in ActiveBehaviours())
            {
                if (!mb.m_started && mb.isActiveAndEnabled && !mb.m_destroyed)
                {
                    mb.m_started = true;
                    Invoke(mb, "Start", null);
                }
            }
            foreach (MonoBehaviour mb in ActiveBehaviours())
            {
                if (mb.m_started && mb.isActiveAndEnabled && !mb.m_destroyed)
                {
                    Invoke(mb, "Update", null);
                }
            }
            foreach (MonoBehaviour mb in ActiveBehaviours())
            {
                if (mb.m_started && mb.isActiveAndEnabled && !mb.m_destroyed)
                {
                    Invoke(mb, "LateUpdate", null);
                }
            }
            // Coroutines resume after LateUpdate here. Unity resumes yield null and WaitForSeconds
            // after Update and before LateUpdate, so code that relies on that order behaves
            // differently.
            foreach (MonoBehaviour mb in ActiveBehaviours())
            {
                foreach (Coroutine c in mb.m_coroutines.ToArray())
                {
                    if (!mb.m_destroyed && mb.gameObject.activeInHierarchy)
                    {
                        c.Step();
                    }
                }
            }
            foreach (KeyValuePair<Object, float> pending in s_pendingDestroy.ToArray())
            {
                if (pending.Value <= Time.time)
                {
                    s_pendingDestroy.Remove(pending);
                    DestroyNow(pending.Key);
                }
            }
            Input.mouseScrollDelta = Vector2.zero;
        }

        /// <summary>Runs frames for this many seconds of game time.</summary>
        public static void Wait(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        /// <summary>Turns the scroll wheel for the next frame.</summary>
        public static void SetScrollDelta(Vector2 delta)
        {
            Input.mouseScrollDelta = delta;
        }

        /// <summary>The active objects with their children, indented, as a person sees them.</summary>
        public static string ScreenText()
        {
            var sb = new StringBuilder();
            foreach (GameObject root in Roots())
            {
                Describe(root, 0, sb);
            }
            return sb.ToString();
        }

        private static void Describe(GameObject go, int depth, StringBuilder sb)
        {
            if (!go.m_activeSelf)
            {
                return;
            }
            sb.Append(' ', depth * 2).Append(go.name);
            foreach (Component c in go.m_components)
            {
                string text = c.m_destroyed ? null : c.ScreenText();
                if (text != null)
                {
                    sb.Append("  [").Append(text).Append(']');
                }
            }
            sb.AppendLine();
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                Describe(child.gameObject, depth + 1, sb);
            }
        }

        /// <summary>The active objects named so, in screen order.</summary>
        public static List<GameObject> FindActive(string name)
        {
            var result = new List<GameObject>();
            foreach (GameObject root in Roots())
            {
                foreach (Transform t in root.GetComponentsInChildren<Transform>(false))
                {
                    if (t.gameObject.name == name)
                    {
                        result.Add(t.gameObject);
                    }
                }
            }
            return result;
        }
    }
}
