using UnityEngine;

/// <summary>
/// This script specifies where the specified slot will attach its model. When you specify a prefab on this object
/// and call Attach(), it will instantiate the specified prefab as this object's child. Calling Attach() again with
/// a different prefab will remove the previously instantiated prefab and replace it with the new one.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;
	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified game object to this transform.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// If the prefab has changed
		if (mPrefab != prefab)
		{
			mPrefab = prefab;
			// A null prefab just removes the old child; none is created.
			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform ent = transform;
				mChild = Instantiate(mPrefab, ent.position, ent.rotation) as GameObject;
				Transform t = mChild.transform;
				// Reset local values after parenting so the child sits exactly on this point with
				// unit local scale, inheriting the parent's scale.
				t.parent = ent;
				t.localPosition = Vector3.zero;
				t.localRotation = Quaternion.identity;
				t.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
