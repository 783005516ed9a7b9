// Host-side helper (not Unity API): does what Unity does when a prefab is loaded. Makes a GameObject named after the
// component type, and fills each [SerializeField] or public field of the game's components whose type is GameObject,
// Transform or a non-abstract Component with a new child object named after the field (recursively, to a depth of 8;
// a field that already holds a value is kept). A field whose name says Prefab gets its object out of the scene, under
// an inactive holder, as Unity keeps a prefab asset. Fields of the engine and NGUI stand-ins are not filled.
// Every field is filled before any Awake; then the objects get Awake/OnEnable top-down.
using System;
using System.Reflection;

namespace UnityEngine
{
    public static partial class PrefabBuilder
    {
        private const int MaxDepth = 8;
        private static GameObject _assets;

        public static T Build<T>() where T : Component
        {
            return (T)Build(typeof(T), null);
        }

        public static T Build<T>(GameObject parent) where T : Component
        {
            return (T)Build(typeof(T), parent);
        }

        public static Component Build(Type type)
        {
            return Build(type, null);
        }

        /// <summary>Builds the object as a child of parent (kept at local position zero); no Awake while parent is inactive.</summary>
        public static Component Build(Type type, GameObject parent)
        {
            var go = new GameObject(type.Name);
            go.activeSelf = false;
            Component component = type == typeof(Transform) ? go.transform : go.AddComponent(type);
            if (component is null)
            {
                Object.DestroyImmediate(go);
                return null;
            }
            Fill(component, 0);
            if (parent != null)
            {
                go.transform.SetParent(parent.transform, false);
            }
            go.SetActive(true);
            return component;
        }

        /// <summary>The inactive holder of the prefab assets, made anew once destroyed.</summary>
        private static Transform Assets()
        {
            if (_assets == null)
            {
                _assets = new GameObject("PrefabAssets");
                _assets.activeSelf = false;
            }
            return _assets.transform;
        }

        private static void Fill(Component component, int depth)
        {
            if (depth >= MaxDepth)
            {
                return;
            }
            Assembly engine = typeof(Object).Assembly;
            for (Type type = component.GetType(); type.Assembly != engine; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    Type fieldType = field.FieldType;
                    bool fillable = fieldType == typeof(GameObject)
                        || (typeof(Component).IsAssignableFrom(fieldType) && !fieldType.IsAbstract && !fieldType.ContainsGenericParameters);
                    if (!fillable || !Object.IsSerialized(field) || field.GetValue(component) != null)
                    {
                        continue;
                    }
                    var child = new GameObject(field.Name);
                    child.transform.SetParent(field.Name.Contains("Prefab") ? Assets() : component.transform, false);
                    if (fieldType == typeof(GameObject))
                    {
                        field.SetValue(component, child);
                    }
                    else if (fieldType == typeof(Transform))
                    {
                        field.SetValue(component, child.transform);
                    }
                    else
                    {
                        Component value = child.AddComponent(fieldType);
                        field.SetValue(component, value);
                        if (value is object)
                        {
                            Fill(value, depth + 1);
                        }
                    }
                }
            }
        }
    }
}
