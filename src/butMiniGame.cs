using UnityEngine;

/// <summary>
/// A game's button in the mini-game menu, named as the game's scene: a game not yet bought is
/// paid for first at its PriceList.miniGamesPrice price, then the room is saved and the game
/// loaded.
/// </summary>
public class butMiniGame : MonoBehaviour {

	void OnClick()
	{
		audioSettings.thisScript.playButtonsSound();
		int index = System.Array.FindIndex(PriceList.miniGamesPrice, price => price.Name == gameObject.name);
		string keyBuy = settings.keyBuyGame + (index + 1);
		if (!Load.LoadBool(keyBuy))
		{
			if (!GUIcontroller.thisScript.CheckCoins(PriceList.miniGamesPrice[index].Price))
			{
				return;
			}
			Save.SaveBool(keyBuy, true);
			settings.updateKeychainAllGame();
		}
		playerProperties.myProp.isPlayingGame = true;
		GUIcontroller.thisScript.SaveBeforeChengeScene();
		playerProperties.myProp.savePlayerProps();
		Application.LoadLevel(gameObject.name);
	}
}
