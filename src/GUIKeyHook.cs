/*
 * Forwards NGUI press and click events from a button to the scene's GUIcontroller. Each press
 * adjusts the controller's shared pressCount. Buttons under a food or drink grid also report an
 * item number parsed from their name, and the shower button reports every press change.
 */
using System;
using UnityEngine;

public class GUIKeyHook : MonoBehaviour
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

	private void OnClick()
	{
		// A click is passed on only when no press is counted as held; setTimeBezdZero runs on
		// every click.
		if (MC.pressCount == 0)
		{
			MC.GUIKeyTrap(base.gameObject.name);
		}
		playerProperties.myProp.setTimeBezdZero();
	}

	private void OnPress(bool isDown)
	{
		if (isDown)
		{
			MC.pressCount++;
		}
		else
		{
			MC.pressCount--;
		}
		if (base.gameObject.transform.parent.tag == "gridFoodTag" || base.gameObject.transform.parent.tag == "gridDrinkTag")
		{
			string text = base.gameObject.name;
			// The name is cut at "Btn", then a 4-character prefix is dropped for food or a
			// 5-character one for drink. For example, "Item12Btn" becomes "Item12", then "12". A
			// name without "Btn", or one starting with it, is skipped, and a non-numeric remainder
			// makes Convert.ToInt32 throw.
			int num = text.IndexOf("Btn");
			if (num > 0)
			{
				text = text.Remove(num);
				if (base.gameObject.transform.parent.tag == "gridFoodTag")
				{
					text = text.Substring(4);
					if (isDown)
					{
						MC.GUIKeyPress(true, Convert.ToInt32(text));
					}
					else
					{
						MC.GUIKeyPressNo(true, Convert.ToInt32(text));
					}
				}
				else if (base.gameObject.transform.parent.tag == "gridDrinkTag")
				{
					text = text.Substring(5);
					if (isDown)
					{
						MC.GUIKeyPress(false, Convert.ToInt32(text));
					}
					else
					{
						MC.GUIKeyPressNo(false, Convert.ToInt32(text));
					}
				}
			}
		}
		// Runs on both press and release.
		if (base.gameObject.name == "ShowerBtn")
		{
			MC.pressShowerBtn();
		}
	}
}
