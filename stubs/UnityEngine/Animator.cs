// Stand-in for the Unity engine's Animator: no clips, it keeps the current state and its time.
using System.Text;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public int nameHash { get; internal set; }
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
    }

    // Play(name) and SetTrigger(name) both enter the layer-0 state of that name ("Base.<name>"),
    // restarting its time; every state lasts 1 s and normalizedTime counts game seconds since it began.
    public class Animator : Behaviour
    {
        public string currentState { get; private set; } = "";
        float stateStartTime;
        public float speed { get; set; } = 1f;

        public void Play(string stateName) { Enter(stateName); }
        public void SetTrigger(string name) { Enter(name); }

        void Enter(string state)
        {
            currentState = state;
            stateStartTime = Time.time;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            string full = currentState.Contains(".") ? currentState : "Base." + currentState;
            return new AnimatorStateInfo { nameHash = StringToHash(full), normalizedTime = Time.time - stateStartTime, length = 1f };
        }

        // FNV-1a over the lower-case name: stable across runs; case is ignored so a trigger "Head2" enters "Base.head2".
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (byte b in Encoding.UTF8.GetBytes(name.ToLowerInvariant())) h = (h ^ b) * 16777619;
            return (int)h;
        }
    }
}
