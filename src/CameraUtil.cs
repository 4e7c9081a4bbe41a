/*
 * Derives the main camera's visible world size in units from its orthographic size, which is half
 * the view height.
 */
using UnityEngine;

public static class CameraUtil
{
	public static float CameraWidth() {
		float height = 2 * Camera.main.orthographicSize;
		// For example, orthographic size 5 at aspect 1.6 gives a height of 10 and a width of 16.
		float width = Camera.main.aspect * height;
		return width;
	}

	public static float CameraHeight() {
		float height = 2 * Camera.main.orthographicSize;
		return height;
	}	

	public static float HalfCameraWidth() {
		return CameraWidth() / 2;
	}

	public static float HalfCameraHeight() {
		return CameraHeight() / 2;
	}
}
