using UnityEngine;

///<summary>
///Viewport camera is able to auto-fit 'uniformScale' value to match the size of the target rectangle.
///The size calculation can be either screen-based or dimension-based.
///</summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera		sourceCamera;
	public Transform	topLeft;
	public Transform	bottomRight;
	public float		fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		sourceCamera = sourceCamera == null ? Camera.main : sourceCamera;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{	
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
			
			// Screen y grows upward, so the rect starts at the bottom-right y. Example: tl
			// (100,500), br (300,200) on 400x800 gives x 0.25, y 0.25, w 0.5, h 0.375.
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			// Size shrinks with the rect's height fraction. fullSize 1 and h 0.375 give 0.375.
			float orthographicSize = fullSize * rect.height;

			if(rect != mCam.rect) mCam.rect = rect;
			if(mCam.orthographicSize != orthographicSize) mCam.orthographicSize = orthographicSize;
		}
	}
}
