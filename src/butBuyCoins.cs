/*
 * Handles a purchase button: OnClick plays the button sound, then matches the object's name,
 * butBuy1 to butBuy5, to one product key each and asks magazinController to buy it. A button with
 * any other name only plays the sound.
 */
using UnityEngine;

public class butBuyCoins : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnClick()
	{
		audioSettings.thisScript.playButtonsSound();
		if (gameObject.name=="butBuy1")
		{
			magazinController.thisScript.buyProductWithID(magazinController.keyBuy1CoinsAndr);
		}
		if (gameObject.name=="butBuy2")
		{
			magazinController.thisScript.buyProductWithID(magazinController.keyBuy2CoinsAndr);
		}
		if (gameObject.name=="butBuy3")
		{
			magazinController.thisScript.buyProductWithID(magazinController.keyBuy3CoinsAndr);
		}
		if (gameObject.name=="butBuy4")
		{
			magazinController.thisScript.buyProductWithID(magazinController.keyBuy4CoinsAndr);
		}
		if (gameObject.name=="butBuy5")
		{
			magazinController.thisScript.buyProductWithID(magazinController.keyBuy5CoinsAndr);
		}
	}
}
