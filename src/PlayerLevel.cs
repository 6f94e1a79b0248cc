/*
 * Derives the player level from total stored experience on a quadratic curve, where reaching level
 * L needs 500·L + 100·L(L−1)/2 in total. The constructor loads the experience, Add persists it and
 * recomputes, and LevelExpArray gives LevelDisplay the requirement for the current level and for
 * each level gained.
 */
using UnityEngine;


public class PlayerLevel {

	private const int EXP0 = 500;
	private const int LVLDIFF = 100;

	public int Exp { get; private set; }
	public int LevelExp { get; private set; }
	public int NextLevelExp { get; private set; }
	public int Level { get; private set; }

	public PlayerLevel () {
		
		Exp = Storage.Get (KeysInt.Experience, 0);
		Level = 0;

		UpdateLevel ();
	}

	void UpdateLevel () {
		// Exp 700 gives Level 2 (the threshold is 500), LevelExp 200 and NextLevelExp 600, which
		// is 1100 minus 500.
		Level = LevelByExp (Exp);
		LevelExp = Exp - ExpByLevel (Level - 1);
		NextLevelExp = ExpDiffByLevel(Level - 2);

		Debug.LogFormat("LvL:{0}, LvlExp:{1}, Exp:{2}, Nexp: {3}", Level, LevelExp, Exp, NextLevelExp);
	}

	public int[] LevelExpArray (int score) {
		var levelGain = LevelGain (score);
		var arrLen = levelGain + 1;
		var arr = new int[arrLen];

		for (int i = 0; i < arrLen; i++) {
			// Entry i is the span of level Level+i, so Level 2 gaining one level gives [600, 700].
			arr [i] = ExpDiffByLevel(Level + i - 2);
		}

		return arr;
	}

	public int LevelGain (int expAdd) {
		return LevelByExp (Exp + expAdd) - Level;
	}

	public void Add (int score) {
		Exp += score;
		UpdateLevel ();
		Storage.Set (KeysInt.Experience, Exp);
	}



	int LevelByExp (int exp) {
		var lvl = 0;
		// Returns the first level whose threshold exceeds exp. ExpByLevel(0) is 0, so any
		// non-negative exp yields at least 1.
		while (exp >= ExpByLevel (lvl)) {
			lvl++;
		}

		return lvl;
	}

	int ExpByLevel (int lvl) {
		return EXP0 * lvl + LVLDIFF* (lvl) * (lvl - 1) / 2;
	} 

	int ExpDiffByLevel (int lvl) {
		return (EXP0 + LVLDIFF * (lvl + 1));
	}
}
