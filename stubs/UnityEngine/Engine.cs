// Stand-in for the Unity engine: the scene, the frame loop (Start, Update, coroutines, end-of-frame
// destruction) and the messages sent to scripts. Only the start (host/) drives it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static List<GameObject> Roots = new List<GameObject>();
        internal static List<Coroutine> Coroutines = new List<Coroutine>();
        internal static List<Object> DestroyQueue = new List<Object>();
        internal static int FrameCount;

        internal static void Reset()
        {
            Roots.Clear();
            Coroutines.Clear();
            DestroyQueue.Clear();
            Resources.Prefabs.Clear();
            Time.Reset();
            PlayerPrefs.Reload();
        }

        // The MonoBehaviours under an object, depth first; only active ones when asked.
        internal static List<MonoBehaviour> Behaviours(GameObject root, bool activeOnly)
        {
            var found = new List<MonoBehaviour>();
            Collect(root, activeOnly, found);
            return found;
        }

        static void Collect(GameObject obj, bool activeOnly, List<MonoBehaviour> found)
        {
            if (activeOnly && !obj.m_Active) return;
            foreach (Component each in obj.m_Components)
            {
                if (each is MonoBehaviour behaviour) found.Add(behaviour);
            }
            foreach (Transform child in obj.transform.m_Children.ToArray()) Collect(child.gameObject, activeOnly, found);
        }

        internal static List<MonoBehaviour> SceneBehaviours(bool activeOnly)
        {
            var found = new List<MonoBehaviour>();
            foreach (GameObject root in Roots.ToArray()) Collect(root, activeOnly, found);
            return found;
        }

        static Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Send(MonoBehaviour target, string message)
        {
            var key = (target.GetType(), message);
            MethodInfo method;
            if (!s_Methods.TryGetValue(key, out method))
            {
                method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                s_Methods[key] = method;
            }
            // A Start or other message declared as IEnumerator is only invoked here, so its body
            // never runs, whereas Unity would run it as a coroutine.
            if (method != null) method.Invoke(target, null);
        }

        internal static void Frame(float seconds)
        {
            FrameCount++;
            Time.Advance(seconds);
            List<MonoBehaviour> active = SceneBehaviours(true);
            foreach (MonoBehaviour each in active)
            {
                if (!each.m_Started && each.enabled && each.gameObject.activeInHierarchy)
                {
                    each.m_Started = true;
                    Send(each, "Start");
                }
            }
            foreach (MonoBehaviour each in active)
            {
                if (each.enabled && each.gameObject.activeInHierarchy) Send(each, "Update");
            }
            foreach (Coroutine each in Coroutines.ToArray())
            {
                if (each.m_StartFrame != FrameCount) each.Step();
            }
            Coroutines.RemoveAll(c => c.m_Done);
            Input.Clear();
            EndOfFrame();
        }

        internal static void EndOfFrame()
        {
            // Destroyed objects get no OnDisable or OnDestroy message here, though Unity sends
            // them. Only GameObjects are handled here, while Unity can also destroy a single
            // component.
            foreach (Object each in DestroyQueue.ToArray())
            {
                var obj = (GameObject)each;
                StopCoroutines(obj);
                if (obj.transform.m_Parent != null) obj.transform.m_Parent.m_Children.Remove(obj.transform);
                Roots.Remove(obj);
            }
            DestroyQueue.Clear();
        }

        internal static void StopCoroutines(GameObject obj)
        {
            List<MonoBehaviour> owners = Behaviours(obj, false);
            foreach (Coroutine each in Coroutines)
            {
                if (owners.Contains(each.m_Owner)) each.m_Done = true;
            }
        }

        internal static void Quit()
        {
            foreach (MonoBehaviour each in SceneBehaviours(false)) Send(each, "OnApplicationQuit");
            PlayerPrefs.Save();
        }
    }
}
