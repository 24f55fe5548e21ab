/*
 * Effect component exposing a parameterless Init entry point for callers.
 */
using UnityEngine;

public class BloodEff : MonoBehaviour {

    public void Init()
    {

    }
}
