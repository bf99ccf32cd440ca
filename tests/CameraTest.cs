/*
 * Tests the camera scripts: the main camera's orbit around the player and its view direction, the
 * viewport camera's rect and size, and ScreenHelper.screenRect.
 */
using UnityEngine;
using Xunit;

public class CameraTest : GameTest {

	[Fact]
	public void CameraOrbitsTheTargetLookingAtIt() {
		Start();
		GameObject.Find("PlayerController").transform.position = new Vector3(1f, 0f, 2f);
		// 30 degrees a second: 1 degree in Start's frame, 89 in this one
		Host.Frame(89f / 30f);
		Transform camera = GameObject.Find("MainCamera").transform;
		Assert.Equal("(1.0, 3.0, 8.0)", camera.position.ToString());
		Assert.Equal("(0.0, -0.4, -0.9)", (camera.rotation * Vector3.forward).ToString());
	}

	[Fact]
	public void ViewportCoversTheCornersAndScalesItsSize() {
		Start();
		Camera camera = Find<Camera>("ViewportCamera");
		// corners at (120, 600) and (360, 360) pixels of 480x800
		Assert.Equal("(x:0.25, y:0.45, width:0.50, height:0.30)", camera.rect.ToString());
		Assert.Equal(0.6f, camera.orthographicSize, 4);
	}

	[Fact]
	public void ScreenRectTurnsFractionsIntoPixels() {
		// On the 480x800 screen, 0.5 of 480 gives x 240, 0.25 of 800 gives y 200, 0.25 of 480
		// gives width 120, and 1.5 of 800 gives height 1200.
		Assert.Equal(new Rect(240f, 200f, 120f, 1200f), ScreenHelper.screenRect(0.5f, 0.25f, 0.25f, 1.5f));
	}
}
