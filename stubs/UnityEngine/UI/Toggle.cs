// Stand-in for the Unity engine's UI Toggle (engine not rebuilt): setting isOn to a new value invokes onValueChanged.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Toggle : MonoBehaviour
    {
        bool on;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get => on;
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }

        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }
    }
}
