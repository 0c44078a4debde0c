/*
 * Each frame, fits this camera's viewport to the screen area between two world-space corner
 * markers as seen by a source camera.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;

	Camera mCam;

	public float fullSize = 1.0f;

	void Start ()
	{
		mCam = GetComponent<Camera>();

		if (sourceCamera == null)
			sourceCamera = Camera.main;
	}


	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
			// Rect is in normalized screen units, with the bottom-right y as the bottom edge. For
			// example, corners at (100,500) and (300,200) on an 800x600 screen give x 0.125, y
			// 0.333, width 0.25 and height 0.5.
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
			// Orthographic size scales with the viewport's height fraction, so a viewport half the
			// screen high gets half of fullSize.
			float size = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
