// Stand-in for the Unity engine's Animator (engine not rebuilt): SetTrigger records the last trigger, nothing animates.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string lastTrigger { get; private set; }
        public void SetTrigger(string name) => lastTrigger = name;
    }
}
