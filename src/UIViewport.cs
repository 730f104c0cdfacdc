/*
 * Each frame, maps two world-space marker transforms through a source camera into a normalized
 * viewport rect for this object's camera. It scales the camera's orthographic size to that rect's
 * height and turns the camera off while the top-left marker is inactive.
 */
using UnityEngine;

/// <summary>
/// This script can be used to display a part of the scene on a certain portion of the screen.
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
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
            if(topLeft.gameObject.activeInHierarchy) {
			    Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			    Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
			    // Rect starts at the bottom-left corner, so y comes from bottomRight because
			    // screen y grows upward; on a 1000-pixel-tall screen, br.y 200 and tl.y 600 give y
			    // 0.2 and height 0.4, and with fullSize 1 the size becomes 0.4.
			    Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			    float size = fullSize * rect.height;

			    if (rect != mCam.rect) mCam.rect = rect;
			    if (mCam.orthographicSize != size) mCam.orthographicSize = size;
                mCam.enabled = true;
            }
            else {
                mCam.enabled = false;
            }
        }
	}
}
