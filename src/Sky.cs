using UnityEngine;

public class Sky : MonoBehaviour 
{
	public Transform mainCamera;

	// Update is called once per frame
	void Update () 
	{
		var camP = mainCamera.transform.position;
		camP.y = -60;
		camP.z = 100;
		
		transform.position = camP;
	}
}
