/*
 * On-screen steering wheel. Enable builds a hit rect from the wheel RectTransform shifted by the
 * saved HUD position, plus a scale from screen pixels to a 1280×720 reference. Each Process call
 * finds the first touch inside the rect. Began stores the base point, and Moved turns the
 * horizontal offset into steering between -1 and 1 and rotates the wheel image.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class WheelControlls : MonoBehaviour, IPlayerControlls {

	public RectTransform wheelRect;
	public RectTransform wheelImage;

	float wheelSensitivity;

	float h;
	private Rect rect;

	private Vector2 basePos;
	private float controllAngle;
	private Vector2 screenSizeCoeff;

	public WheelControlls () {
		
	}

	public void Enable (float sensitivity) {
		wheelSensitivity = 0.01f * sensitivity;
		// A 1920×1080 screen gives about (0.667, 0.667).
		screenSizeCoeff = new Vector2 (1280f / Screen.width, 720f / Screen.height);
		var hudPos = HUDPositionManager.Instance.LoadPosition (GameControlls.Wheel, HUDElement.WheelControll);

		rect = wheelRect.rect;
		rect.x += hudPos.Item2.x;
		rect.y += hudPos.Item2.y;

		Debug.LogFormat ("Wheel Rect: {0}, ScaleCoeff: {1} ", rect, screenSizeCoeff);
		
	}

	public void Disable () {

	}

	bool FindTouchInRect (out Touch touchInRect) {
		
		// Process calls this only when touchCount > 0, so index 0 exists.
		touchInRect = Input.GetTouch (0);
		for (var i = 0; i < Input.touchCount; i++) {
			touchInRect = Input.GetTouch (i);
			if (rect.Contains (Vector2.Scale (touchInRect.position, screenSizeCoeff))) {
				return true;
			}
		}

		return false;
	}
			
	void AdjustBasePos (Vector2 pos) {
		basePos = pos;
	}

	float PositionToTurn (Vector2 pos, Vector2 deltaPos) {
		var delta = pos.x - basePos.x;
		// The offset is in raw screen pixels. At sensitivity 1 the factor is 0.01, so a 50 px drag
		// gives 0.5 and turns the image -45°.
		controllAngle = Mathf.Clamp (delta * wheelSensitivity, -1, 1);
		wheelImage.rotation = Quaternion.Euler (0, 0, -90 * controllAngle);

		return controllAngle;
	}
		

	public float Process () {

		if (Input.touchCount > 0) {
			Touch touchInRect;
			if (FindTouchInRect (out touchInRect)) {
				if (touchInRect.phase == TouchPhase.Began) {
					AdjustBasePos (touchInRect.position);
				} else if (touchInRect.phase == TouchPhase.Moved)  {
					h = PositionToTurn (touchInRect.position, touchInRect.deltaPosition);
				}
			}
		}

		// h is kept between calls, so steering holds its last value after the touch stops moving
		// or ends.
		return h;
	}
}
