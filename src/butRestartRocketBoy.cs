/*
 * Sets this button's local y to -140 and, on click, reloads the rocket boy scene through the
 * controller.
 */
using UnityEngine;

public class butRestartRocketBoy : MonoBehaviour {

	void Start () {
		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -140,
		                                                 gameObject.transform.localPosition.z);
	}
	
	void OnClick () {
		rocketBoyController.thisScript.restartRocketBoy ();
	}
}
