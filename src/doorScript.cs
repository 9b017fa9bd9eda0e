using UnityEngine;

public class doorScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Door clips play only when goIn or goOut is called.
		animation.playAutomatically = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void goIn()
	{
		animation.Play("go_in");
	}
	public void goOut()
	{
		animation.Play("go_out");
	}
}
