// Stand-in for the Unity engine's AsyncOperation: an additive level load that finishes at the end of the frame.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
