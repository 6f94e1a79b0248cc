/*
 * Manages rocket ammo and firing. Init reads the barrel and the base count. OnPlayerStart resets
 * the count, picks the prefab by RocketRadius skill level, stores the radius coefficient, and
 * enables fire. Fire spends one rocket, reports a tally, plays a sound, and spawns the rocket at
 * the barrel using the car's yaw and pitch.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RocketFire : MonoBehaviour, ICarInit, IPlayerStart {

	public GameObject[] rockets;
	private GameObject rocketPrefab;
	/// <summary>
	/// It is static, so the most recent OnPlayerStart of any instance sets it.
	/// </summary>
	internal static float curRadius;

	public Button fireButton;
	public TextMeshProUGUI rocketCountText;

	private GameObject car;
	private Transform barrelPosition;


	int baseRocketCount = 0;
	int rocketCount;
	bool enableFire = false;

	public void Init (GameObject car, PlayerCarInfo carInfo) {

		this.car = car;

		barrelPosition = car.GetComponent<CarUI> ().barrelPosition;
		baseRocketCount = carInfo.carSkills [CarSkillType.Rocket].Value;
	}


	public void Fire () {

		
		// Before OnPlayerStart, enableFire is false, so Fire does nothing.
		if (rocketCount <= 0 || !enableFire)
			return;
		

		rocketCount--;
		TallyEvents.Instance.Run (Tally.FireRocket, 1);
		SoundManager.Instance.Play (Sounds.useRocket);
		CreateRocket ();
		UpdateButton ();

	}

	void CreateRocket () {
		var carRot = car.transform.rotation.eulerAngles;
		// eulerAngles is 0..360, so downward pitch arrives as values near 360.
		var x = (carRot.x > 2f && carRot.x < 358f) ? carRot.x : 0;

		// Pitch within 2° of level is snapped to 0, so 1° or 359° becomes 0 while 10° stays 10°.
		// Roll is always 0.
		var rot = new Vector3 (x, carRot.y, 0);

		Instantiate (rocketPrefab, barrelPosition.position, Quaternion.Euler (rot));

	}

	void UpdateButton () {
		fireButton.interactable = CanFire ();
		// At zero the counter shows empty text rather than "0".
		string countText = rocketCount <= 0 ? string.Empty : rocketCount.ToString ();
		
		rocketCountText.text = countText;
	}

	bool CanFire () {
		return rocketCount > 0 && enableFire;
    }

    public bool AddRocket()
    {
        // Returns false and leaves the count unchanged once it reaches maxRocketCount (12).
        if (rocketCount >= maxRocketCount)
            return false;

        rocketCount++;
        UpdateButton();
        return true;
    }

	/// <summary>
	/// Only the flag is cleared here. The button picks it up at the next UpdateButton call.
	/// </summary>
	public void DisableFire () {
		enableFire = false;
	}

    private int maxRocketCount = 12;


	public void OnPlayerStart()
	{
		rocketCount = baseRocketCount;
		var radiusSkill = SkillManager.Instance.GetSkill(SkillType.RocketRadius);
        var curSkillLvl = radiusSkill.CurLevel;
        // A skill level outside the rockets array falls back to the first prefab.
        curSkillLvl = curSkillLvl < rockets.Length ? curSkillLvl : 0;
        rocketPrefab = rockets[curSkillLvl];
        curRadius = radiusSkill.Coeff;

		enableFire = true;
		UpdateButton();
	}
}
