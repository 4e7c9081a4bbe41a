/*
 * Sets the canvas scaler's reference resolution once at start from the main camera's aspect
 * rounded to one decimal. Ratios of 1.7 and above keep the inspector value.
 */
using System;
using UnityEngine;

public class CanvasScaleScript : MonoBehaviour
{
	public UnityEngine.UI.CanvasScaler scaler;

	// Use this for initialization
	void Start () {

		if (Math.Round(Camera.main.aspect, 1) >= 1.7) {

		} else if (Math.Round(Camera.main.aspect, 1) >= 1.5) {
			scaler.referenceResolution = new Vector2(1920, 1280);
		} else {
			scaler.referenceResolution = new Vector2(2048, 1536);
		}
	}

}
