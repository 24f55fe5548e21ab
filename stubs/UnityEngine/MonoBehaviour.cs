// Stand-in for the Unity engine's MonoBehaviour (engine not rebuilt): the script base; messages come from EngineLoop.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!destroyed && !go.prefab && go.activeInHierarchy) return new Coroutine(this, routine);
            Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
            return null;
        }
    }
}
