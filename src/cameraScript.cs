/*
 * Each frame keeps the camera at height units above the target's y, leaving its own x and z
 * unchanged.
 */
using UnityEngine;

public class cameraScript : MonoBehaviour {
	
	public Transform targetPoint;
	public float height;
	
	void Start () {
	
	}
	
	void Update () {
		gameObject.transform.position = new Vector3(gameObject.transform.position.x, 
		                                            targetPoint.position.y + height, 
		                                            gameObject.transform.position.z);
	}
}
