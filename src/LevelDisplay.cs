/*
 * Shows the level and experience bar and animates an experience gain that may cross several
 * levels. InitialDisplay sets the starting values. DisplayScore takes the per-level requirement
 * array (entry 0 is the current level) and the gain, then AnimateScore fills the bar to the
 * requirement. For each further level it fires the levelUp trigger, increments the level, and
 * fills the bar again from zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LevelDisplay : MonoBehaviour {

	public Animator levelAnimator;

	public Text levelText;
	public Text expText;

	public Image expNormImage;

	int level;
	int levelExp;
	int nexp;

	int[] nexpArr;

	int expGain;

	public System.Action OnLevelUp;

	public void InitialDisplay (int level, int levelExp, int nexp) {

		this.level = level;
		this.levelExp = levelExp;
		this.nexp = nexp;

		Debug.LogFormat ("Display init Level: {0}, Exp: {1}, NExp: {2}", level, levelExp, nexp);

		UpdateDisplay (levelExp, nexp);
		UpdateLevel (level);
	}

	/// <summary>
	/// Starting at -1 makes the first UpdateDisplay call always draw.
	/// </summary>
	int lastExp = -1;
	float scoreTimeMax = 1f;

	public void DisplayScore (int[] nexpArr, int score) {

		this.nexpArr = nexpArr;
		this.expGain = score;

		Debug.LogFormat ("Display Score: {0}, arrLen: {1}", score, nexpArr.Length);
		StartCoroutine (AnimateScore ());
	}

	IEnumerator AnimateScore () {


		int len = nexpArr.Length;
		int startExp = levelExp;
		// With only one entry no level is crossed, so the bar runs to startExp plus the gain.
		// Otherwise it first fills to the current requirement.
		int endExp = len <= 1 ? startExp + expGain : nexp;
		
		// The duration is proportional to the gain relative to the current requirement and clamped
		// to 1 to 3 seconds. A gain of 250 against 500 gives 0.5, which rises to 1 second. Every
		// level segment uses the same duration.
		var scoreTime = Mathf.Clamp (scoreTimeMax * expGain / nexp, 1f, 3f);

		yield return StartCoroutine (GainExp (startExp, endExp, nexp, scoreTime));


		// expLeft is the overflow past the first level, and the last segment ends there. For
		// example, levelExp 400, nexp 500, gain 300 and array [500, 600] fill 400 to 500, then
		// level up and fill 0 to 200 of 600.
		var expLeft = levelExp + expGain - nexp;
		for (int i = 1; i < len; i++) {
			nexp = nexpArr [i];
			startExp = 0;
			endExp = i == (len - 1) ? expLeft : nexp;

			levelAnimator.SetTrigger ("levelUp");
			level++;
			UpdateLevel (level);

			yield return StartCoroutine (GainExp (startExp, endExp, nexp, scoreTime));
			expLeft -= nexp;
		}
		yield return null;
	}

	IEnumerator GainExp (int startExp, int endExp, int nexp, float scoreTime) {
		// Rises linearly, truncating to whole points. The final UpdateDisplay lands exactly on
		// endExp even though the loop stops on elapsed time.
		var deltaScore = (endExp - startExp) / scoreTime;
		float t = 0;

		int curExp = startExp;
		while (t < scoreTime) {
			curExp = startExp + (int)(deltaScore * t);
			t += Time.deltaTime;
			UpdateDisplay (curExp, nexp);

			yield return null;
		}
		UpdateDisplay (endExp, nexp);
	}

	/// <summary>
	/// OnLevelUp fires on every call, including the one from InitialDisplay.
	/// </summary>
	void UpdateLevel (int level) {
		levelText.text = level.ToString ();
		if (OnLevelUp != null)
			OnLevelUp ();
	}

	void UpdateDisplay (int levelExp, int nexp) {
		if (levelExp == lastExp) {
			return;
		}

		lastExp = levelExp;
		expText.text = string.Format ("{0} / {1}", levelExp, nexp);
		expNormImage.fillAmount = (float)levelExp / nexp;
	}
}
