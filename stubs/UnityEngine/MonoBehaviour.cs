// Stand-in for the Unity engine's MonoBehaviour: script base with coroutines and Invoke timers driven by the host.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // lifecycle state kept by the host
        internal bool engAwoken, engOnEnabled, engStarted;
        internal readonly List<Coroutine> engRoutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (engDestroyed || engGo == null || !engGo.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be engStarted because the the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            engRoutines.Add(c);
            Host.coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in engRoutines) c.Stop();
            engRoutines.Clear();
        }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add(new Host.InvokeTimer { owner = this, method = methodName, due = Time.t + time, repeat = repeatRate });
        }

        public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method == methodName); }

        public static void print(object message) { Debug.Log(message); }
    }
}
