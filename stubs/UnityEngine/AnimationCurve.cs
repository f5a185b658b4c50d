// Stand-in for the Unity engine's AnimationCurve and Keyframe (keys only, no evaluation).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time { get; private set; }
        public float value { get; private set; }

        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] _keys;

        public AnimationCurve(params Keyframe[] keys) { _keys = (Keyframe[])keys.Clone(); }

        public Keyframe[] keys { get { return (Keyframe[])_keys.Clone(); } }
    }
}
