// Stand-in for Unity's Transform (engine not available here): the hierarchy and positions. World position is the sum
// of the local positions up the hierarchy (scale and rotation are not applied).
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        internal Transform()
        {
        }

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get { return _parent is null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent is null ? value : value - _parent.position; }
        }

        /// <summary>Setting it keeps the world position, as in Unity.</summary>
        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public int childCount { get { return children.Count; } }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            for (Transform t = parent; t is object; t = t._parent)
            {
                if (t == this)
                {
                    Debug.LogError("SetParent failed: '" + name + "' cannot become a child of itself or of its own child.");
                    return;
                }
            }
            Vector3 world = position;
            Detach();
            _parent = parent;
            if (parent is object)
            {
                parent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            gameObject.SyncTree();
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>The child with that name, or with a path "a/b" the grandchild; null when there is none.</summary>
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                Transform found = null;
                foreach (Transform child in current.children)
                {
                    if (child.name == part)
                    {
                        found = child;
                        break;
                    }
                }
                if (found is null)
                {
                    return null;
                }
                current = found;
            }
            return current;
        }

        internal void Detach()
        {
            if (_parent is object)
            {
                _parent.children.Remove(this);
                _parent = null;
            }
        }
    }
}
