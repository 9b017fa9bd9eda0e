using UnityEngine;

/// <summary>
/// Sharing: opens the network's share page with the message numbered nomMessage. It sits on the
/// game's controller object, which playerProperties keeps across scenes.
/// </summary>
public class FacebookTwitter : MonoBehaviour {

	public static FacebookTwitter thisObj;

	public int nomMessage;
	public string[] messages;
	public string facebookShareUrl = "https://www.facebook.com/sharer/sharer.php?quote=";
	public string twitterShareUrl = "https://twitter.com/intent/tweet?text=";

	void Awake () {
		thisObj = this;
	}

	public void sendMessageToFacebook()
	{
		Application.OpenURL(facebookShareUrl + System.Uri.EscapeDataString(messages[nomMessage]));
	}

	public void sendMessageToTwitter()
	{
		Application.OpenURL(twitterShareUrl + System.Uri.EscapeDataString(messages[nomMessage]));
	}
}
