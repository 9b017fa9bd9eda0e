using UnityEngine;

public class backGroundMusicScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps the music object alive across scene loads so playback continues.
		DontDestroyOnLoad (gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
