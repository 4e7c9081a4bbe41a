/*
 * Chooses the assigned camera's orthographic size once at start, based on the main camera's aspect
 * ratio.
 */
using System;
using UnityEngine;

public class CameraSizeScript : MonoBehaviour
{
	public Camera camera;

	// Use this for initialization
	void Start () {	

		// Rounding groups nearby ratios. 16:9 (1.78 rounds to 1.8) keeps the inspector size, 3:2
		// (1.5) gets 5.8, and 4:3 (1.33 rounds to 1.3) gets 6.4.
		if (Math.Round(Camera.main.aspect, 1) >= 1.7) {
		} else if (Math.Round(Camera.main.aspect, 1) >= 1.5) {
			camera.orthographicSize = 5.8f;
		} else {
			camera.orthographicSize = 6.4f;
		}
	}

}
