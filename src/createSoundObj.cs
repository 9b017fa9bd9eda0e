using UnityEngine;

public class createSoundObj : MonoBehaviour {

	public GameObject soundPrefab;

	// Use this for initialization
	void Start () {
		// Spawns the sound object only when none tagged soundTag exists.
		GameObject soundObj = GameObject.FindGameObjectWithTag("soundTag");
		if (soundObj==null)
		{
			soundObj =(GameObject) Instantiate(soundPrefab,new Vector3(0f,0f,-10f),Quaternion.identity);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
