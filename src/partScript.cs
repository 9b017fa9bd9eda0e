using UnityEngine;

public class partScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void LateUpdate()
	{
		// Removes the object once the particle system has no live particles.
		if (!particleSystem.IsAlive())
		{
			Destroy(gameObject);
		}
	}
}
