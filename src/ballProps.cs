using UnityEngine;

/// <summary>
/// The colour tag of a popper ball.
/// </summary>
public class ballProps : MonoBehaviour {

	public int myTag;
}
