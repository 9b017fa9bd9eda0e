using UnityEngine;

/// <summary>
/// activEnabled is set while a purchase is in progress.
/// </summary>
public class ActivityIndicator : MonoBehaviour {

	public static bool activEnabled;
}
