/*
 * Rewrites its Text every frame with the shared debug count of caught birds.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugBirdCountText : MonoBehaviour
{
	private void Update()
	{
		GetComponent<Text>().text = "Bird : " + GameDataManager.debugCatchedBirdCount;
	}
}
