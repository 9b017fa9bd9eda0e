/*
 * Forwards NGUI clicks on a wardrobe key to the NewWardrobe component on the GUIcontroller object,
 * passing this object's name as the key id.
 */
using UnityEngine;

public class NewWardrobeHook : MonoBehaviour {
	
	public NewWardrobe MC;
	
	GameObject Ggo;
	
	// Use this for initialization
	void Start () {
		
		Ggo = GameObject.Find("GUIcontroller");
		if(Ggo != null)
		{
			MC = Ggo.transform.GetComponent("NewWardrobe") as NewWardrobe;
		}else
		{
			Debug.Log("Wardrobe key hook : Not finded Controller");
		}
	}
	
	void OnClick()
	{
		MC.GUIKeyTrap(name);
	}
}
