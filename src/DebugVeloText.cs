/*
 * Each frame, shows the current bullet's Rigidbody2D speed and velocity vector; with no bullet the
 * text keeps its last value.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugVeloText : MonoBehaviour {

    void Update()
    {
        if (MonoSingleton<GamePlayManager>.Instance.bulletGum != null)
        {
            Vector2 velo = MonoSingleton<GamePlayManager>.Instance.bulletGum.GetComponent<Rigidbody2D>().velocity;
        
            GetComponent<Text>().text = velo.magnitude.ToString() + " // " + velo.ToString();
        }
    }
}
