// Stand-in for the Unity engine's Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool engEnabled = true;

        public virtual bool enabled
        {
            get { return engEnabled; }
            set
            {
                if (engEnabled == value) return;
                engEnabled = value;
                if (engGo != null) Host.Sync(engGo, false);
            }
        }
    }
}
