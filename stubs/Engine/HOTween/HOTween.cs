// Stand-in for HOTween (Holoville's tween plugin, not available here): HOTween.To tweens fields or properties of a
// target (float, int, long or Vector3) from their values when the tween is made to the end values, over a duration
// of scaled time with HOTween's default ease (EaseOutQuad). FrameDriver advances every tween once a frame; a tween
// whose Unity target has been destroyed is killed.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
    public static class HOTween
    {
        private static readonly List<Tweener> _tweens = new List<Tweener>();

        static HOTween()
        {
            FrameDriver.onFrame += Update;
        }

        public static Tweener To(object target, float duration, string propName, object endValue)
        {
            return To(target, duration, new TweenParms().Prop(propName, endValue));
        }

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            var tweener = new Tweener(target, duration, parms);
            _tweens.Add(tweener);
            return tweener;
        }

        private static void Update()
        {
            foreach (Tweener tweener in _tweens.ToArray())
            {
                tweener.Step(Time.deltaTime);
            }
            _tweens.RemoveAll(t => t.killed);
        }
    }

    /// <summary>What a tween changes (Prop) and what it calls when it completes (OnComplete).</summary>
    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal Core.TweenDelegate.TweenCallback onComplete;

        public TweenParms Prop(string propName, object endValue)
        {
            props.Add(new KeyValuePair<string, object>(propName, endValue));
            return this;
        }

        public TweenParms OnComplete(Core.TweenDelegate.TweenCallback callback)
        {
            onComplete = callback;
            return this;
        }
    }
}
