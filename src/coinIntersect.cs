/*
 * Destroys any entered trigger object named CoinPrefab and has the controller add coin speed.
 */
using UnityEngine;

public class coinIntersect : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void OnTriggerEnter (Collider other) {
		if (other.name == "CoinPrefab")
		{
			Destroy(other.gameObject);
			rocketBoyController.thisScript.coinIntersect();
		}
	}
}
