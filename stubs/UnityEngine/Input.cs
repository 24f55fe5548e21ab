// Stand-in for the Unity engine's Input (engine not rebuilt): mouse button 0 and key presses fed by the host, one change per frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly Queue<bool> mouse = new Queue<bool>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static bool held, buttonDown, buttonUp;

        /// <summary>
        /// Only button 0 is tracked here and other buttons always read false, whereas Unity also
        /// reports the right and middle buttons as 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && buttonUp;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static void SetMouseButton(bool isDown) => mouse.Enqueue(isDown);
        public static void PressKey(KeyCode key) => pressed.Add(key);

        internal static void NextFrame()
        {
            if (mouse.Count > 0)
            {
                bool d = mouse.Dequeue();
                buttonDown = d && !held;
                buttonUp = !d && held;
                held = d;
            }
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void EndFrame()
        {
            buttonDown = buttonUp = false;
            down.Clear();
        }
    }

    public enum KeyCode
    {
        None = 0,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }
}
