/*
 * Each time it is enabled, sets the canvas scale factor to screen height divided by 1137, so a
 * 2274-pixel-high screen doubles the UI size.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasData : MonoBehaviour {

	public float scaleFactorValue = 1f;

	private CanvasScaler _canvasScaler;

	private void OnEnable () {
		Refresh ();
	}

	private void Refresh () {
		float _width = Screen.width;
		float _height = Screen.height;

		scaleFactorValue = _height / 1137f; 

		_canvasScaler = GetComponent<CanvasScaler>();
		if (_canvasScaler) {
			_canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ConstantPixelSize;
			_canvasScaler.scaleFactor = scaleFactorValue;
		}
	}
}
