/*
 * Fits this orthographic camera's viewport to the screen area between two world markers, as seen
 * by the source camera, every LateUpdate.
 */
using UnityEngine;

/// <summary>
/// Ortho camera that provides sub-pixel perfect viewport area
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			float aspect = rect.height;
			// Scales the size by the viewport's height fraction, so world units per pixel match
			// fullSize; markers at screen y 500 and 200 on a 600-pixel screen give a height of 0.5
			// and half of fullSize.
			float targetSize = fullSize * aspect;
			
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != targetSize) mCam.orthographicSize = targetSize;
		}
	}
}
