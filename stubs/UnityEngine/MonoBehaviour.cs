// Stand-in for Unity's MonoBehaviour and its coroutines. A routine belongs to the behaviour that
// started it and stops when that behaviour or its GameObject is destroyed or deactivated.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

    public class MonoBehaviour : Behaviour {
        internal readonly List<Coroutine> routines = new List<Coroutine>();
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) {
            Coroutine coroutine = new Coroutine(routine, this);
            routines.Add(coroutine);
            Engine.routines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        // Stops the routine started with this enumerator; starting the same enumerator again
        // resumes it where it stopped.
        public void StopCoroutine(IEnumerator routine) {
            foreach (Coroutine coroutine in routines.ToArray()) {
                if (coroutine.routine == routine) coroutine.Stop();
            }
        }

        internal void StopAll() {
            foreach (Coroutine coroutine in routines.ToArray()) {
                coroutine.Stop();
            }
        }
    }

    public class YieldInstruction {
    }

    public sealed class WaitForSeconds : YieldInstruction {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction {
        internal readonly IEnumerator routine;
        readonly MonoBehaviour owner;
        readonly List<Coroutine> waiters = new List<Coroutine>();
        internal bool done;
        internal Coroutine waitingOn;
        internal int readyFrame;
        internal double readyTime;

        internal Coroutine(IEnumerator routine, MonoBehaviour owner) {
            this.routine = routine;
            this.owner = owner;
        }

        // Runs the routine up to its next yield; a routine it waits on that has already ended
        // lets it go on at once.
        internal void Step() {
            waitingOn = null;
            while (!done) {
                bool more;
                try {
                    more = routine.MoveNext();
                } catch (Exception e) {
                    Engine.LogException(e);
                    Finish();
                    return;
                }
                if (done) return;
                if (!more) {
                    Finish();
                    foreach (Coroutine waiter in waiters) {
                        if (!waiter.done && waiter.waitingOn == this) waiter.Step();
                    }
                    return;
                }
                object current = routine.Current;
                if (current is IEnumerator nested) {
                    current = owner.StartCoroutine(nested);
                }
                if (current is Coroutine other) {
                    if (other.done) continue;
                    waitingOn = other;
                    other.waiters.Add(this);
                    return;
                }
                // Between frames (a click), the next frame is the one about to run.
                readyFrame = Engine.inFrame ? Engine.frameCount + 1 : Engine.frameCount;
                readyTime = current is WaitForSeconds wait ? Engine.frameCount / 60.0 + wait.seconds : 0;
                return;
            }
        }

        internal bool Ready() {
            if (waitingOn != null) return waitingOn.done;
            return Engine.frameCount >= readyFrame && Engine.frameCount / 60.0 >= readyTime - 1e-6;
        }

        void Finish() {
            done = true;
            owner.routines.Remove(this);
        }

        internal void Stop() {
            if (!done) Finish();
        }
    }
}
