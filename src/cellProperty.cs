using UnityEngine;

/// <summary>
/// Carries one public number, nomPic; Start and Update do nothing.
/// </summary>
public class cellProperty : MonoBehaviour {
	
	public int nomPic;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
