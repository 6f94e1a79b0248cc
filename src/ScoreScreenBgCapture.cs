/*
 * Copies one rendered frame of this camera into the background image and then moves the object far
 * below the scene; RevertPosition moves it back. Capture enables the component so OnPostRender
 * runs once and then disables it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreScreenBgCapture : MonoBehaviour {

	public Image bgImage;
	private Texture2D bgTexture;
	private Vector3 position;

	private void Awake() {
		enabled = false;
	}

	public void Capture () {
		enabled = true;
	}

	public void RevertPosition () {
		this.transform.position = position;
	}

	private void OnPostRender() {
		Debug.Log("Capturing....");
		Rect rect = new Rect(0, 0, Screen.width, Screen.height);
		bgTexture = new Texture2D((int)rect.width, (int)rect.height);
		bgTexture.ReadPixels(rect, 0, 0, false);
		bgTexture.Apply();
		bgImage.sprite = Sprite.Create(bgTexture, rect, Vector2.zero);
		position = transform.position;
		transform.position = new Vector3(0, -200, 0);
		enabled = false;
	}
}
