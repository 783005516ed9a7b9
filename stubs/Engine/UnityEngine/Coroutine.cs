// Stand-in for Unity's Coroutine, YieldInstruction, WaitForSeconds and WaitForEndOfFrame (engine not available here).
// Yield values: null or anything unrecognised = next frame (after Update); WaitForSeconds (scaled time); WaitForEndOfFrame
// (after LateUpdate); a Coroutine (resumes when it finishes); an IEnumerator (run nested, resumes after it).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class YieldInstruction
    {
    }

    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed partial class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed partial class Coroutine : YieldInstruction
    {
        internal enum Wait
        {
            Running,
            NextFrame,
            Seconds,
            EndOfFrame,
            FinishedCoroutine,
            Coroutine,
        }

        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private readonly List<Coroutine> _waiters = new List<Coroutine>();
        internal bool done;
        internal Wait wait;
        internal int waitStamp;
        internal double waitUntil;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            _stack.Push(routine);
        }

        // Whether FrameDriver's coroutine pass (after Update) resumes it now.
        internal bool ReadyAfterUpdate
        {
            get
            {
                switch (wait)
                {
                    case Wait.NextFrame: return Time.frameCount > waitStamp;
                    case Wait.Seconds: return Time.frameCount > waitStamp && Time.timeD + 1e-6 >= waitUntil;
                    case Wait.FinishedCoroutine: return FrameDriver.coroutinePass > waitStamp;
                    default: return false;
                }
            }
        }

        internal bool ReadyAtEndOfFrame
        {
            get { return wait == Wait.EndOfFrame && FrameDriver.endOfFramePass > waitStamp; }
        }

        // Runs the coroutine up to its next yield (through nested IEnumerators) and records what it waits for.
        internal void Step()
        {
            wait = Wait.Running;
            while (!done)
            {
                IEnumerator top = _stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError("Coroutine of " + owner.GetType().Name + " failed: " + e);
                    Finish();
                    return;
                }
                if (done)
                {
                    return;
                }
                if (!moved)
                {
                    _stack.Pop();
                    if (_stack.Count == 0)
                    {
                        Finish();
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator)
                {
                    _stack.Push((IEnumerator)current);
                    continue;
                }
                Coroutine other = current as Coroutine;
                var seconds = current as WaitForSeconds;
                waitStamp = Time.frameCount;
                if (other is object && other.done)
                {
                    wait = Wait.FinishedCoroutine;
                    waitStamp = FrameDriver.coroutinePass;
                }
                else if (other is object)
                {
                    wait = Wait.Coroutine;
                    other._waiters.Add(this);
                }
                else if (seconds is object)
                {
                    wait = Wait.Seconds;
                    waitUntil = Time.timeD + seconds.seconds;
                }
                else if (current is WaitForEndOfFrame)
                {
                    wait = Wait.EndOfFrame;
                    waitStamp = FrameDriver.endOfFramePass;
                }
                else
                {
                    wait = Wait.NextFrame;
                }
                return;
            }
        }

        internal void Stop()
        {
            done = true;
            owner.routines.Remove(this);
        }

        // Ends it and resumes the coroutines waiting for it, at once.
        private void Finish()
        {
            Stop();
            foreach (Coroutine waiter in _waiters.ToArray())
            {
                if (!waiter.done && waiter.wait == Wait.Coroutine)
                {
                    waiter.Step();
                }
            }
            _waiters.Clear();
        }
    }
}
