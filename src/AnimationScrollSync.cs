/*
 * Scrubs layer 1 of the animator through the TestScrollAnimation state in step with the horizontal
 * scroll position.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimationScrollSync : MonoBehaviour {

	public Animator anim;
	private int stateHash;
	void Start () {
		GetComponent<ScrollRect>().onValueChanged.AddListener(OnScroll);
		stateHash = Animator.StringToHash("TestScrollAnimation");
	}

	void OnScroll(Vector2 scrollPosition)
	{
		// Only the first half of the scroll range animates: x 0.3 gives normalized time 0.6, and
		// any x from 0.5 up holds at 1.
		var t = Mathf.Clamp(scrollPosition.x*2, 0 , 1);
		anim.Play(stateHash, 1, t);
	}
}
