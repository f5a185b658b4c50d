// Stand-in for the Unity engine's Rigidbody: only marks a body for trigger detection (no physics).
namespace UnityEngine
{
    public class Rigidbody : Component { }
}
