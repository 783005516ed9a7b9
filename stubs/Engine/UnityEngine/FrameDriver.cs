// Host-side helper (not Unity API): runs frames as Unity's player loop does. One frame = time step -> Start of newly
// enabled behaviours -> Update -> coroutines due (next frame, WaitForSeconds, finished Coroutine) -> invokes due ->
// LateUpdate -> onFrame -> WaitForEndOfFrame coroutines -> deferred Destroys. All on the calling thread.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace UnityEngine
{
    public static partial class FrameDriver
    {
        public const float DefaultDeltaTime = 1f / 60f;

        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<PendingInvoke> _invokes = new List<PendingInvoke>();
        private static readonly List<Object> _destroys = new List<Object>();
        internal static int coroutinePass;
        internal static int endOfFramePass;

        /// <summary>Raised once a frame, after LateUpdate.</summary>
        public static event Action onFrame;

        public static void RunFrame()
        {
            RunFrame(DefaultDeltaTime);
        }

        public static void RunFrame(float deltaTime)
        {
            Time.Step(deltaTime);
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.isOn && !behaviour.started && !behaviour.isDestroyed)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            SendToStarted("Update");
            coroutinePass++;
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.done && coroutine.ReadyAfterUpdate)
                {
                    coroutine.Step();
                }
            }
            RunInvokes();
            SendToStarted("LateUpdate");
            try
            {
                onFrame?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogError("onFrame: " + e);
            }
            endOfFramePass++;
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.done && coroutine.ReadyAtEndOfFrame)
                {
                    coroutine.Step();
                }
            }
            while (_destroys.Count > 0)
            {
                Object target = _destroys[0];
                _destroys.RemoveAt(0);
                Object.DestroyImmediate(target);
            }
            coroutines.RemoveAll(c => c.done);
            behaviours.RemoveAll(b => b.isDestroyed);
            GameObject.all.RemoveAll(g => g.isDestroyed);
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                RunFrame();
            }
        }

        /// <summary>Runs frames, sleeping about 1 ms of real time between them, until condition holds; false after
        /// timeoutRealSeconds of real time.</summary>
        public static bool RunUntil(Func<bool> condition, float timeoutRealSeconds = 10f)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed.TotalSeconds > timeoutRealSeconds)
                {
                    return false;
                }
                RunFrame();
                Thread.Sleep(1);
            }
            return true;
        }

        /// <summary>Runs frames of the default step (the last one shorter) until seconds of unscaled simulated time have passed.</summary>
        public static void AdvanceTime(float seconds)
        {
            double end = Time.realtimeD + seconds;
            while (end - Time.realtimeD > 1e-6)
            {
                RunFrame((float)Math.Min(DefaultDeltaTime, end - Time.realtimeD));
            }
        }

        /// <summary>Sends OnApplicationPause(paused) to every active and enabled behaviour, as Unity does when the app is
        /// sent to the background (true) or comes back (false).</summary>
        public static void SendApplicationPause(bool paused)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.isOn && !behaviour.isDestroyed)
                {
                    behaviour.Call("OnApplicationPause", paused);
                }
            }
        }

        /// <summary>Destroys every object at once (OnDisable/OnDestroy are sent), drops pending invokes, coroutines and
        /// destroys, and sets Time back to 0. For use between tests.</summary>
        public static void Reset()
        {
            // OnDestroy may make new objects (a singleton looked up again), so this goes round until none is left.
            for (int round = 0; round < 10 && GameObject.all.Exists(g => !g.isDestroyed); round++)
            {
                foreach (GameObject go in GameObject.all.ToArray())
                {
                    if (go.transform.parent is null)
                    {
                        Object.DestroyImmediate(go);
                    }
                }
            }
            GameObject.all.Clear();
            behaviours.Clear();
            coroutines.Clear();
            _invokes.Clear();
            _destroys.Clear();
            coroutinePass = 0;
            endOfFramePass = 0;
            Time.Reset();
            Random.Reseed();
            Resources.Clear();
            Application.openedURLs.Clear();
        }

        internal static void QueueDestroy(Object target)
        {
            if (!_destroys.Contains(target))
            {
                _destroys.Add(target);
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string methodName, float delay, float repeatRate)
        {
            _invokes.Add(new PendingInvoke { target = target, methodName = methodName, due = Time.timeD + delay, repeatRate = repeatRate });
        }

        internal static void CancelInvokes(MonoBehaviour target, string methodName)
        {
            foreach (PendingInvoke invoke in _invokes)
            {
                if (ReferenceEquals(invoke.target, target) && (methodName is null || invoke.methodName == methodName))
                {
                    invoke.cancelled = true;
                }
            }
        }

        private static void SendToStarted(string message)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.started && behaviour.isOn && !behaviour.isDestroyed)
                {
                    behaviour.Call(message);
                }
            }
        }

        // Due invokes in order of due time; a repeating one that fell behind catches up.
        private static void RunInvokes()
        {
            List<PendingInvoke> due = _invokes.FindAll(i => !i.cancelled && Time.timeD + 1e-6 >= i.due);
            due.Sort((a, b) => a.due.CompareTo(b.due));
            foreach (PendingInvoke invoke in due)
            {
                while (!invoke.cancelled && Time.timeD + 1e-6 >= invoke.due)
                {
                    if (invoke.target.isDestroyed)
                    {
                        invoke.cancelled = true;
                        break;
                    }
                    if (invoke.repeatRate > 0f)
                    {
                        invoke.due += invoke.repeatRate;
                    }
                    else
                    {
                        invoke.cancelled = true;
                    }
                    if (!invoke.target.Call(invoke.methodName))
                    {
                        Debug.LogError("Trying to Invoke method: " + invoke.target.GetType().Name + "." + invoke.methodName + " couldn't be called.");
                        invoke.cancelled = true;
                    }
                }
            }
            _invokes.RemoveAll(i => i.cancelled);
        }

        private sealed class PendingInvoke
        {
            public MonoBehaviour target;
            public string methodName;
            public double due;
            public float repeatRate;
            public bool cancelled;
        }
    }
}
