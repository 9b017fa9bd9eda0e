using UnityEngine;

/// <summary>
/// The skin editor's controller; objPeople is the preview model. Start and Update do nothing.
/// </summary>
public class Controller : MonoBehaviour {

	public GameObject objPeople;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
