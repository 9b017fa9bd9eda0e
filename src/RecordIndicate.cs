/*
 * Blinks a recording indicator while playerProperties.myProp.isRecord is true, swapping rec_1 and
 * rec_0 once more than 0.2 seconds have gathered, about every 12 to 13 frames at 60 fps. Otherwise
 * it hides the sprite by clearing its atlas. A null atlas also marks the hidden state, so showing
 * it again restarts at rec_1 with a fresh timer.
 */
using UnityEngine;

public class RecordIndicate : MonoBehaviour {
	
	[HideInInspector]
	public GUIcontroller MC;
	public UIAtlas myAtlas;
	UISprite selfSprite;
	float lastTime;
	
	// Use this for initialization
	void Start () {
		MC = GameObject.Find("GUIcontroller").GetComponent<GUIcontroller>();
		selfSprite = this.gameObject.GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {
		if (playerProperties.myProp.isRecord)
		{
			if (selfSprite.atlas == null)
			{
				selfSprite.atlas = myAtlas;
				selfSprite.spriteName = "rec_1";
				lastTime = 0;
			}
			lastTime += Time.deltaTime;
			
			if (lastTime > 0.2f)
			{
				lastTime = 0;
				if (selfSprite.spriteName == "rec_1"){
					selfSprite.spriteName = "rec_0";
				}
				else
				{
					selfSprite.spriteName = "rec_1";
				}			
			}	
			
		}else
		{
			if(selfSprite.atlas != null)
			{
				selfSprite.atlas = null;
			}
		}
	}
}
