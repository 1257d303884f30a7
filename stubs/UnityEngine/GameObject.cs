// Stand-in for the game engine's UnityEngine.GameObject: a named, layered, tagged holder of components in one scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public int layer;
        public string tag = "Untagged";
        public Transform transform;
        private bool active = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            if (activeInHierarchy)
            {
                PlayerLoop.Wake(this);
            }
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (transform != null && activeInHierarchy)
            {
                PlayerLoop.Wake(this);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject clone = new GameObject(name) { layer = layer, tag = tag, active = active };
            clone.components.Clear();
            foreach (Component component in components)
            {
                Component copy = component.Clone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            clone.transform = clone.GetComponent<Transform>();
            clone.transform.SetParent(parent, false);
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(clone.transform);
            }
            return clone;
        }
    }
}
