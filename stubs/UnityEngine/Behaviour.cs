// Stand-in for the Unity engine's Behaviour (engine not rebuilt): enabled, with OnEnable/OnDisable on change.
using System;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        bool isEnabled = true;
        [NonSerialized] internal bool awoken, live, started;

        public bool enabled
        {
            get => isEnabled;
            set { if (isEnabled == value) return; isEnabled = value; EngineLoop.Refresh(this); }
        }
    }
}
