using UnityEngine;

/// <summary>
/// Indicator slider: while flash is set the mask sprite blinks, switching every blinkTime
/// seconds; prwValue is the preview of a value about to be added.
/// </summary>
public class UISliderAdv : UISlider {

	public UISprite mask;
	public bool flash;
	public float prwValue;
	public float blinkTime = 0.25f;

	private float curTime;

	void Update () {
		if (flash)
		{
			curTime += Time.deltaTime;
			if (curTime > blinkTime)
			{
				curTime = 0;
				mask.enabled = !mask.enabled;
			}
		}
		else if (!mask.enabled)
		{
			curTime = 0;
			mask.enabled = true;
		}
	}
}
