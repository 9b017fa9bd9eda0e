using UnityEngine;

public class fonScript : MonoBehaviour {

	public Texture2D androidFon;

	void OnGUI()
	{
		// A 768x1366 image scaled to screen width and centred vertically: at 768x1024, y = 512-683
		// = -171 and height 1366.
		Rect fonRectF = new Rect(0f,Screen.height/2 - 683f*Screen.width/768f,Screen.width,1366f*Screen.width/768);
		GUI.DrawTexture(fonRectF,androidFon,ScaleMode.StretchToFill);
	}

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
