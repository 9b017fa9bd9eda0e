using UnityEngine;

/// <summary>
/// The SkyJump scene's controller, as far as the shared exit and restart buttons use it: the coins
/// and joy collected in the run are paid on exit, and a restart reloads the scene.
/// </summary>
public class skyJumpController : MonoBehaviour {

	public static skyJumpController thisScr;

	public int coinsSumm;
	public float radostSumm;

	void Awake () {
		thisScr = this;
	}

	public void saveNagradi()
	{
		playerProperties.myProp.kolMonet += coinsSumm;
		Save.SaveInt(settings.keyKolCoins, playerProperties.myProp.kolMonet);
		settings.updateKeychainCoins();

		playerProperties.myProp.radost += radostSumm;
	}

	public void restartGame()
	{
		Application.LoadLevel("SkyJump");
	}
}
