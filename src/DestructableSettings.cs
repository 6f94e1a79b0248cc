/*
 * Per-type tuning asset for destructible props: sound, slowdown fraction, damage, per-axis part
 * fling range, tally event and optional camera shake.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DestrSettings", menuName = "Calsaza/DestrSettings")]
public class DestructableSettings : ScriptableObject {
	public DestructableType destrType;
	public Sounds sound;
	[Range(0f, 1f)]
	public float slowDownPersent;
	public float damageHP;
	public Vector3 explosionForceMin;
	public Vector3 explosionForceMax;
	public Tally tally;
	public bool enableCameraShake;
	public float shakeDuration;
	public float shakeAmplitude;
}
