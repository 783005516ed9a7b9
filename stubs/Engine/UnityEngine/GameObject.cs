// Stand-in for Unity's GameObject (engine not available here): a named object with a Transform and components,
// active or not; activating it sends Awake/OnEnable top-down, deactivating it OnDisable and stops its coroutines.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        // Every GameObject made and not yet cleaned up after destruction, oldest first.
        internal static readonly List<GameObject> all = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool dying;
        private readonly Transform _transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            _transform = new Transform();
            Attach(_transform);
            all.Add(this);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any layer value is stored here, while Unity logs an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf
        {
            get { return activeSelfField; }
            internal set { activeSelfField = value; }
        }

        public bool activeInHierarchy
        {
            get { return !isDestroyed && !dying && activeSelfField && (_transform.parent is null || _transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // On a destroyed object this stub ignores SetActive silently, whereas Unity throws
            // MissingReferenceException.
            if (activeSelfField != value && !isDestroyed)
            {
                activeSelfField = value;
                SyncTree();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Adds a new component; on an object active in the hierarchy it gets Awake and OnEnable at once.</summary>
        public Component AddComponent(Type componentType)
        {
            // A destroyed object gets a logged error and null here; Unity throws
            // MissingReferenceException instead.
            if (isDestroyed || componentType == typeof(Transform) || componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
            {
                Debug.LogError("AddComponent failed: cannot add " + componentType + " to " + name);
                return null;
            }
            var component = (Component)Activator.CreateInstance(componentType, true);
            Attach(component);
            var behaviour = component as Behaviour;
            if (behaviour != null)
            {
                behaviour.Sync();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T)
                {
                    return (T)(object)component;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
            {
                if (type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component component in components)
            {
                if (component is T)
                {
                    found.Add((T)(object)component);
                }
            }
            return found.ToArray();
        }

        private void Attach(Component component)
        {
            component.gameObjectField = this;
            components.Add(component);
            var behaviour = component as MonoBehaviour;
            if (behaviour != null)
            {
                FrameDriver.behaviours.Add(behaviour);
            }
        }

        // Brings every behaviour below (and including) this object in line with whether it is active: Awake on first
        // activation, OnEnable/OnDisable on change. Top-down; the state is read again at each step, as messages may change it.
        internal void SyncTree()
        {
            foreach (Component component in components.ToArray())
            {
                var behaviour = component as Behaviour;
                if (behaviour != null)
                {
                    behaviour.Sync();
                }
            }
            foreach (Transform child in _transform.children.ToArray())
            {
                child.gameObject.SyncTree();
            }
        }

        // OnDisable, then OnDestroy top-down, then the whole hierarchy counts as destroyed.
        internal override void DestroyNow()
        {
            if (isDestroyed || dying)
            {
                return;
            }
            dying = true;
            SyncTree();
            SendOnDestroy();
            MarkDestroyed();
            _transform.Detach();
        }

        private void SendOnDestroy()
        {
            foreach (Component component in components.ToArray())
            {
                var behaviour = component as MonoBehaviour;
                if (behaviour is object && behaviour.awoken && !behaviour.isDestroyed)
                {
                    behaviour.Call("OnDestroy");
                }
            }
            foreach (Transform child in _transform.children.ToArray())
            {
                child.gameObject.SendOnDestroy();
            }
        }

        private void MarkDestroyed()
        {
            foreach (Component component in components)
            {
                component.isDestroyed = true;
                var behaviour = component as MonoBehaviour;
                if (behaviour is object)
                {
                    behaviour.StopAllCoroutines();
                    behaviour.CancelInvoke();
                }
            }
            foreach (Transform child in _transform.children)
            {
                child.gameObject.MarkDestroyed();
            }
            isDestroyed = true;
        }
    }
}
