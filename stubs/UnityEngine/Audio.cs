// Stand-in for the Unity engine's AudioSource and AudioListener: no sound, they keep what the code sets.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool ignoreListenerVolume { get; set; }
        // Without clip lengths a played clip goes on until Stop.
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}
