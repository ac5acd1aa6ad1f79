// Stand-in for the Unity engine: GameObject with its own and inherited active state and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> m_Components = new List<Component>();
        internal bool m_Active = true;
        public Transform transform { get; internal set; }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            // Unity will not add a second Transform, but this stub replaces the old one, handing
            // its parent and children to the new one.
            AddComponent(typeof(Transform));
            if (inScene) Engine.Roots.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return m_Active; } }

        public bool activeInHierarchy
        {
            get { return m_Active && (transform.m_Parent == null || transform.m_Parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_Active && !value) Engine.StopCoroutines(this);
            m_Active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            if (component is Transform newTransform)
            {
                if (transform != null)
                {
                    newTransform.m_Parent = transform.m_Parent;
                    newTransform.m_Children = transform.m_Children;
                    foreach (Transform child in newTransform.m_Children) child.m_Parent = newTransform;
                    m_Components.Remove(transform);
                }
                transform = newTransform;
                m_Components.Insert(0, component);
            }
            else
            {
                m_Components.Add(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component each in m_Components)
            {
                if (each is T found) return found;
            }
            return default(T);
        }
    }
}
