// Stand-in for HOTween's Tweener and its base ABSTweenComponent (plugin not available here): one running tween;
// isComplete once it has reached its end values, Kill stops it where it is (it then never completes).
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween.Core
{
    public abstract class ABSTweenComponent
    {
        internal bool killed;

        public bool isComplete { get; internal set; }

        public void Kill()
        {
            killed = true;
        }
    }

    public class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}

namespace Holoville.HOTween
{
    public class Tweener : ABSTweenComponent
    {
        private readonly object _target;
        private readonly float _duration;
        private readonly TweenDelegate.TweenCallback _onComplete;
        private readonly List<Action<float>> _setters = new List<Action<float>>();
        private float _elapsed;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            _target = target;
            _duration = duration;
            _onComplete = parms.onComplete;
            foreach (KeyValuePair<string, object> prop in parms.props)
            {
                _setters.Add(Setter(prop.Key, prop.Value));
            }
        }

        // Sets the member to its value at eased progress e (0 = start, 1 = end).
        private Action<float> Setter(string name, object endValue)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            PropertyInfo property = _target.GetType().GetProperty(name, flags);
            FieldInfo field = property is null ? _target.GetType().GetField(name, flags) : null;
            if (property is null && field is null)
            {
                throw new ArgumentException("HOTween: " + _target.GetType().Name + " has no field or property " + name);
            }
            Type type = property is object ? property.PropertyType : field.FieldType;
            object start = property is object ? property.GetValue(_target) : field.GetValue(_target);
            Action<object> set = value => { if (property is object) property.SetValue(_target, value); else field.SetValue(_target, value); };
            if (type == typeof(Vector3))
            {
                Vector3 from = (Vector3)start, to = (Vector3)endValue;
                return e => set(from + (to - from) * e);
            }
            double a = Convert.ToDouble(start), b = Convert.ToDouble(endValue);
            if (type == typeof(float))
            {
                return e => set((float)(a + (b - a) * e));
            }
            return e => set(Convert.ChangeType(Math.Round(a + (b - a) * e), type));
        }

        internal void Step(float deltaTime)
        {
            if (killed)
            {
                return;
            }
            var unityTarget = _target as UnityEngine.Object;
            if (unityTarget is object && unityTarget == null)
            {
                Kill();
                return;
            }
            _elapsed += deltaTime;
            float t = _duration <= 0f ? 1f : Math.Min(1f, _elapsed / _duration);
            foreach (Action<float> setter in _setters)
            {
                setter(t * (2f - t));
            }
            if (t >= 1f)
            {
                isComplete = true;
                killed = true;
                if (_onComplete != null)
                {
                    try
                    {
                        _onComplete();
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("HOTween OnComplete: " + e);
                    }
                }
            }
        }
    }
}
