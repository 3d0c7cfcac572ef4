// Stand-in for the game engine, which these machines lack (not the engine's code): behaviours,
// their coroutines and their delayed calls. The host (Host.cs) sends the messages and runs what is due.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message) => Debug.Log(message);

        /// <summary>Runs at once to the first yield.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Host.Run(new Coroutine(this, routine));

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            if (Host.Send(this, methodName, value) is IEnumerator routine)
                return StartCoroutine(routine);
            Debug.Log("Coroutine '" + methodName + "' couldn't be started");
            return null;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.done = true;
        }

        public void Invoke(string methodName, float time) => Schedule(methodName, time, -1);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Schedule(methodName, time, repeatRate);

        // A negative every calls it once.
        void Schedule(string methodName, float time, float every) =>
            Host.invokes.Add(new Host.Call { owner = this, name = methodName, at = Time.time + time, every = every });

        public void CancelInvoke(string methodName) =>
            Host.invokes.RemoveAll(call => call.owner == this && call.name == methodName);
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        internal int resumeFrame;
        internal float resumeAt;
        internal Coroutine waitingOn;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
