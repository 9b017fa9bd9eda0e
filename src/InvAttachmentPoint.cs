using UnityEngine;

/// <summary>
/// Attach this script to objects you want to have as an attachment point for items.
/// Item prefabs, when equipped, will be tied to objects that have this script attached.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;

	GameObject mChild;

	/// <summary>
	/// Passing the same prefab again returns the existing child without creating a new one.
	/// </summary>
	public GameObject Attach (GameObject prefab)
	{
		if (mPrefab != prefab)
		{
			mPrefab = prefab;
			// A different prefab replaces the old child, and a null prefab only removes it.
			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;
				Transform et = mChild.transform;
				et.parent = t;
				// Snaps the child onto this point with no offset, no rotation and unit scale.
				et.localPosition = Vector3.zero;
				et.localRotation = Quaternion.identity;
				et.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
