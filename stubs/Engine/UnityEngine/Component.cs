// Stand-in for Unity's Component and Behaviour (engine not available here): a part of a GameObject; a Behaviour can be
// enabled or disabled (OnEnable/OnDisable as in Unity).
using System;

namespace UnityEngine
{
    public partial class Component : Object
    {
        internal GameObject gameObjectField;

        public GameObject gameObject { get { return gameObjectField; } }
        public Transform transform { get { return gameObjectField?.transform; } }

        /// <summary>
        /// These lookups still go through the stored GameObject after the component is destroyed,
        /// whereas Unity throws MissingReferenceException when a destroyed component is used.
        /// </summary>
        public T GetComponent<T>() { return gameObjectField.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObjectField.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObjectField.GetComponents<T>(); }

        internal override void DestroyNow()
        {
            if (isDestroyed)
            {
                return;
            }
            if (this is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + name + "'. Destroy the GameObject instead.");
                return;
            }
            var behaviour = this as Behaviour;
            if (behaviour is object)
            {
                behaviour.dying = true;
                behaviour.Sync();
            }
            var mono = this as MonoBehaviour;
            if (mono is object)
            {
                mono.StopAllCoroutines();
                mono.CancelInvoke();
                if (mono.awoken)
                {
                    mono.Call("OnDestroy");
                }
            }
            isDestroyed = true;
            gameObjectField.components.Remove(this);
        }
    }

    public partial class Behaviour : Component
    {
        internal bool enabledField = true;
        internal bool awoken;
        internal bool isOn;
        internal bool dying;

        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (enabledField != value)
                {
                    enabledField = value;
                    Sync();
                }
            }
        }

        // Awake on the first time its object is active in the hierarchy; OnEnable/OnDisable when "active and enabled"
        // changes; coroutines stop when the object is not active.
        internal void Sync()
        {
            if (isDestroyed || gameObjectField is null)
            {
                return;
            }
            var mono = this as MonoBehaviour;
            if (!awoken && gameObjectField.activeInHierarchy)
            {
                awoken = true;
                mono?.Call("Awake");
                if (isDestroyed)
                {
                    return;
                }
            }
            bool active = gameObjectField.activeInHierarchy;
            bool on = active && enabledField && awoken && !dying;
            if (on && !isOn)
            {
                isOn = true;
                mono?.Call("OnEnable");
            }
            else if (!on && isOn)
            {
                isOn = false;
                mono?.Call("OnDisable");
            }
            if (!active)
            {
                mono?.StopAllCoroutines();
            }
        }
    }
}
