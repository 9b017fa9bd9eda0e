/*
 * While moving is set, ofset swings by one per frame between about 11 and -11 and is added to the
 * scale each frame, so the scale pulses up and down at a frame-dependent speed.
 */
using UnityEngine;

public class FingerMover : MonoBehaviour
{
	private bool direction = true;

	public bool moving;

	public float targetX;

	public float targetY = 700f;

	private float ofset;

	private void Update()
	{
		if (moving)
		{
			Vector3 localScale = base.gameObject.transform.localScale;
			if (direction)
			{
				ofset++;
				if (ofset > 10f)
				{
					direction = false;
				}
			}
			else
			{
				ofset--;
				if (ofset < -10f)
				{
					direction = true;
				}
			}
			base.gameObject.transform.localScale = new Vector3(localScale.x + ofset, localScale.y + ofset, localScale.z);
		}
	}
}
