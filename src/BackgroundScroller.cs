/*
 * Scrolls the main texture diagonally by small offset steps each frame, wrapping each axis to zero
 * at 1.
 */
using UnityEngine;

public class BackgroundScroller : MonoBehaviour {

	Renderer _renderer;

	float offsetX;
	float offsetY;

	// Use this for initialization
	void Start () {
		_renderer = GetComponent<Renderer>();
		this.offsetX = 0;
		this.offsetY = 0;
	}

	void Update() {

		if (Time.timeScale != 0) {	// check game not paused
			// Steps ignore deltaTime, so scroll speed follows frame rate.
			offsetX = offsetX + 0.00012f;
			offsetY = offsetY + 0.00011f;
			if (offsetX >= 1) {
				offsetX = 0;
			}
			if (offsetY >= 1) {
				offsetY = 0;
			}
			_renderer.material.SetTextureOffset ("_MainTex", new Vector2 (offsetX, offsetY));
		}
	}
}
