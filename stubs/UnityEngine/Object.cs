// Stand-in for the Unity engine (UnityEngine.Object): names, Instantiate and Destroy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// This class has no == operator, so a destroyed object stays non-null here, unlike Unity.
    /// </summary>
    public class Object
    {
        public string name { get; set; }

        internal Object CloneShallow()
        {
            return (Object)MemberwiseClone();
        }

        // Copies the whole hierarchy with its components; references inside it point at the copy.
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static Object Instantiate(Object original)
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Value is Component component && !(component is Transform)) Repoint(component, map);
            }
            Engine.Roots.Add(copy);
            foreach (MonoBehaviour each in Engine.Behaviours(copy, false)) Engine.Send(each, "Awake");
            return map[original];
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false);
            copy.m_Active = source.m_Active;
            map[source] = copy;
            copy.m_Components.Clear();
            foreach (Component each in source.m_Components)
            {
                // The clone shares each plain field with the original, lists and private fields
                // included; Unity copies only serialized fields and gives the clone its own lists.
                Component clone = (Component)each.CloneShallow();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour) behaviour.m_Started = false;
                if (clone is Transform transform)
                {
                    transform.m_Children = new List<Transform>();
                    transform.m_Parent = null;
                    copy.transform = transform;
                }
                copy.m_Components.Add(clone);
                map[each] = clone;
            }
            foreach (Transform child in source.transform.m_Children)
            {
                GameObject childCopy = Clone(child.gameObject, map);
                childCopy.transform.m_Parent = copy.transform;
                copy.transform.m_Children.Add(childCopy.transform);
            }
            return copy;
        }

        static void Repoint(Component component, Dictionary<Object, Object> map)
        {
            for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(component);
                    if (value is Object target && map.TryGetValue(target, out Object mapped))
                    {
                        field.SetValue(component, mapped);
                    }
                    else if (value is Array array && typeof(Object).IsAssignableFrom(field.FieldType.GetElementType()))
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            if (copy.GetValue(i) is Object item && map.TryGetValue(item, out Object mappedItem)) copy.SetValue(mappedItem, i);
                        }
                        field.SetValue(component, copy);
                    }
                }
            }
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Destroying a component here removes its whole GameObject, while Unity removes only
            // that component.
            if (obj != null) Engine.DestroyQueue.Add(obj is Component c ? c.gameObject : obj);
        }
    }
}
