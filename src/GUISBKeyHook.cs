/*
 * Passes each press of its object to the scene's GUIcontroller as GUIKP and each release as GUIKR,
 * both identified by the object's name.
 */
using UnityEngine;

public class GUISBKeyHook : MonoBehaviour
{
	public GUIcontroller MC;

	private GameObject Ggo;

	private void Start()
	{
		Ggo = GameObject.Find("GUIcontroller");
		if (Ggo != null)
		{
			MC = Ggo.transform.GetComponent<GUIcontroller>();
		}
		else
		{
			Debug.Log("GUI key hook : Not finded GUIcontroller");
		}
	}

	private void OnPress(bool isDown)
	{
		if (isDown)
		{
			MC.GUIKP(base.gameObject.name);
		}
		else
		{
			MC.GUIKR(base.gameObject.name);
		}
	}
}
