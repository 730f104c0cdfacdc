using UnityEngine;
using Xunit;

[Collection("PlayerLoop")]
public class EngineApiTests
{
	// UIViewport places its camera over the screen region between two markers, as the source camera sees them.
	[Fact]
	public void ViewportCameraCoversTheRegionBetweenItsMarkers()
	{
		var source = new GameObject("SourceCamera").AddComponent<Camera>();
		source.orthographic = true;
		source.orthographicSize = 5f;
		var topLeft = new GameObject("TopLeft").transform;
		topLeft.position = new Vector3(-4f, 3f, 10f);
		var bottomRight = new GameObject("BottomRight").transform;
		bottomRight.position = new Vector3(2f, -1f, 10f);

		var go = new GameObject("Viewport");
		var cam = go.AddComponent<Camera>();
		var viewport = go.AddComponent<UIViewport>();
		viewport.sourceCamera = source;
		viewport.topLeft = topLeft;
		viewport.bottomRight = bottomRight;
		viewport.fullSize = 2f;
		PlayerLoop.Step();

		// 1280x720: half width 5 * 16/9; x from -4 and 2, y from 3 down to -1.
		float aspect = (float)Screen.width / Screen.height;
		Rect r = cam.rect;
		Assert.Equal((1f - 4f / (5f * aspect)) / 2f, r.x, 4);
		Assert.Equal(0.4f, r.y, 4);
		Assert.Equal(6f / (10f * aspect), r.width, 4);
		Assert.Equal(0.4f, r.height, 4);
		Assert.Equal(0.8f, cam.orthographicSize, 4);
		Assert.True(cam.enabled);

		topLeft.gameObject.SetActive(false);
		PlayerLoop.Step();
		Assert.False(cam.enabled);
	}
}
