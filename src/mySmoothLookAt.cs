/*
 * Turns this object toward a target in each LateUpdate, either by smooth interpolation or
 * instantly, unless playerProperties disables it; a missing target is looked up by name.
 */
using UnityEngine;

public class mySmoothLookAt : MonoBehaviour
{
	public static mySmoothLookAt thisScr;
	public Transform target;
	private float damping = 6.0f;
	public bool smooth = true;
	
	void  Start ()
	{
		thisScr = this;
		// Make the rigid body not change rotation
		if (target == null)
		{
			target = GameObject.Find("lookTarget").transform;
		}
		if (transform.rigidbody)
		{
			transform.rigidbody.freezeRotation = true;
		}
	}
	
	void  LateUpdate ()
	{
		if (target == null)
		{
			target = GameObject.Find("lookTarget").transform;
		}
		if (!playerProperties.myProp.otklLookTarger)
		if (target)
		{
			if (smooth)
			{
				Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
				// The interpolation factor is deltaTime × damping; for example, 1/60 × 6 = 0.1
				// closes about a tenth of the remaining angle per frame.
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
			}
			else
			{
				transform.LookAt(target);
			}
		}
	}
	public void lookForward()
	{
		transform.LookAt(target);
	}
}
