// Stand-in for Unity's MonoBehaviour (engine not available here): Unity messages (Awake, OnEnable, Start, Update,
// LateUpdate, OnDisable, OnDestroy, OnApplicationPause) found by reflection on the most-derived type first, private
// ones too; coroutines; Invoke/InvokeRepeating by method name. FrameDriver runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public partial class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string, bool), MethodInfo> _methods = new Dictionary<(Type, string, bool), MethodInfo>();
        internal readonly List<Coroutine> routines = new List<Coroutine>();
        internal bool started;

        /// <summary>Runs the first step at once; null (with an error logged) when the object is not active.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (isDestroyed || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            routines.Add(coroutine);
            FrameDriver.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine is object && routine.owner == this)
            {
                routine.Stop();
            }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine coroutine in routines.ToArray())
            {
                if (coroutine.root == routine)
                {
                    coroutine.Stop();
                }
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in routines.ToArray())
            {
                coroutine.Stop();
            }
        }

        /// <summary>Calls the method named methodName after time seconds (scaled time).</summary>
        public void Invoke(string methodName, float time)
        {
            FrameDriver.AddInvoke(this, methodName, time, 0f);
        }

        /// <summary>Calls the method named methodName after time seconds, then every repeatRate seconds (scaled time).</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (repeatRate <= 0f)
            {
                Debug.LogError("InvokeRepeating: repeat rate has to be larger than 0");
                return;
            }
            FrameDriver.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            FrameDriver.CancelInvokes(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            FrameDriver.CancelInvokes(this, methodName);
        }

        // Calls the parameterless (or, with an argument, one-bool) method of that name, as Unity sends a message: exceptions
        // are logged, an IEnumerator result is started as a coroutine. Returns false when there is no such method.
        internal bool Call(string methodName, object argument = null)
        {
            MethodInfo method = FindMethod(GetType(), methodName, argument is object);
            if (method is null)
            {
                return false;
            }
            try
            {
                var routine = method.Invoke(this, argument is object ? new[] { argument } : null) as IEnumerator;
                if (routine is object)
                {
                    StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(GetType().Name + "." + methodName + ": " + e.InnerException);
            }
            return true;
        }

        private static MethodInfo FindMethod(Type type, string methodName, bool takesBool)
        {
            var key = (type, methodName, takesBool);
            MethodInfo method;
            if (!_methods.TryGetValue(key, out method))
            {
                Type[] parameters = takesBool ? new[] { typeof(bool) } : Type.EmptyTypes;
                for (Type t = type; method is null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(methodName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, parameters, null);
                }
                _methods[key] = method;
            }
            return method;
        }
    }
}
