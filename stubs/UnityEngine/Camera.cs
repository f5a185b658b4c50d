// Stand-in for the Unity engine's Camera: nothing is rendered, only `enabled` (Behaviour) is used.
namespace UnityEngine
{
    public class Camera : Behaviour { }
}
