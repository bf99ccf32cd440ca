using UnityEngine;

/// <summary>
/// Add this script to a camera to make it always try to cover the specified screen bounds.
/// </summary>

[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;			// The root camera to synchronize against
	public Transform topLeft;			// Top-left corner -- the transform of your sprite
	public Transform bottomRight;		// Bottom-right corner -- the transform of your sprite
	public float fullSize = 1f;
	
	Camera mCam;							// This camera
	
	void Start ()
	{
		mCam = camera;

		if (sourceCamera == null)
		{
			sourceCamera = Camera.main;
		}
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			var topLeftPoint = sourceCamera.WorldToScreenPoint(topLeft.position);
			var bottomRightPoint = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen pixels become 0–1 viewport fractions. Y and height come from bottomRight
			// because screen y grows upward. For example, corners at (100,500) and (300,200) on a
			// 400x1000 screen give x 0.25, y 0.2, w 0.5, h 0.3.
			var r = new Rect(topLeftPoint.x/Screen.width, bottomRightPoint.y/Screen.height, (bottomRightPoint.x-topLeftPoint.x)/Screen.width, (topLeftPoint.y-bottomRightPoint.y)/Screen.height);

			// Ortho size follows the covered height, so the camera uses fullSize only when the
			// area spans the whole screen height.
			float size = fullSize * r.height;

			if (r != mCam.rect) mCam.rect = r;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
