/*
 * Plays one-shot effects, an engine loop and background music through three AudioSources. The
 * effect and engine sources sit on this object and are taken in Awake. The music source belongs to
 * the persistent MusicPlayback object and is fetched in Start, which then applies stored volumes
 * and starts a coroutine. That coroutine polls every 0.1 seconds and starts the next track
 * whenever music is enabled and nothing is playing. A second SoundManager destroys itself, leaving
 * the first as Instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public class SoundManager : MonoBehaviour
{
	public AudioClip gameMusic;
	public AudioClip[] gameMusicArr;

	[SerializeField]
	private EnumSoundDictionary soundsDictStore = SerializableDictionary<Sounds, AudioClip>.New<EnumSoundDictionary>();

	private AudioSource audioSource;
	private AudioSource audioSourceMusic;
	private AudioSource audioSourceEngine;

	
	private float maxEnginVol;
	private Coroutine engineRamp;

	private static SoundManager _instance;
	public static SoundManager Instance
	{ 
		get { return _instance; }
	}
	bool enableMusic;
	bool enableSound;
	
	void Awake()
	{	
		Initialise();
	}
	void Initialise()
	{
		if (_instance != null)
		{
			Destroy(gameObject);
			return;
		}
		_instance = this;
		var audioSources = GetComponents<AudioSource>();
		// This object needs at least two AudioSources: the first plays effects and the second
		// plays the engine.
		audioSource = audioSources[0];
		audioSourceEngine = audioSources[1];
	}
	
	void Start()
	{
		audioSourceMusic = MusicPlayback.Instance.GetComponent<AudioSource>();
		LoadSettings();
	}

	private void LoadSettings()
	{
		OnSoundSlider(Storage.Get(KeysInt.SoundVol, 100));
		OnMusicSlider(Storage.Get(KeysInt.MusicVol, 100));
		
		// The enable flags start false, so these calls pass the no-change guard and set up the
		// sources. SetEnableSound also switches the engine source off until a ramp enables it.
		SetEnableSound(true);
		SetEnableMusic(true);

		InitMusic();
	}

	private void InitMusic()
	{
		// wasStarted lives on the persistent MusicPlayback object, so the first track starts only
		// once, however many scenes load.
		if (!MusicPlayback.Instance.wasStarted)
		{
			audioSourceMusic.clip = gameMusicArr[0];
			audioSourceMusic.Play();
			MusicPlayback.Instance.wasStarted = true;
		}
		StartCoroutine(MusicSequensor());
	}

	public void OnChangeMusic()
	{
		audioSourceMusic.Stop();
	}

	
	IEnumerator MusicSequensor()
	{
		yield return new WaitForSeconds(0.5f);
		while (true)
		{
			if (enableMusic && !audioSourceMusic.isPlaying)
			{
				if (Storage.Get(KeysBool.KaslMusic, true))
				{

					// musicIndex is incremented before the modulo and kept across scenes, so with
					// three tracks it steps 1, 2, 0 and so on.
					int ind = ++MusicPlayback.Instance.musicIndex % gameMusicArr.Length;
					audioSourceMusic.clip = gameMusicArr[ind];
				}
				else
				{
					// With KaslMusic false, the single gameMusic clip is restarted instead.
					audioSourceMusic.clip = gameMusic;
				}
				audioSourceMusic.Play();
			}
			yield return new WaitForSeconds(0.1f);
		}
	}


	public void SetEnableSound(bool value) {
		if(value == enableSound) return;
		enableSound = value;
		audioSource.enabled = value;
		audioSourceEngine.enabled = false;
	}

	public void SetEnableMusic(bool value) {
		if(value == enableMusic) return;
		enableMusic = value;
		audioSourceMusic.enabled = value;
	}

	public bool isSoundEnabled(){
		return enableSound;
	}
	
	public bool isMusicEnabled(){
		return enableMusic;
	}

	public void PlayButtonSound()
	{
		Play(Sounds.button);
	}
	
	public void Play(Sounds sound)
	{
		// A muted but enabled source still plays the clip, silently.
		if(audioSource.enabled)
			audioSource.PlayOneShot(soundsDict[sound]);
	}

	private Dictionary<Sounds, AudioClip> soundsDict => soundsDictStore.dictionary;

	// ***** Engine *****

	public void EngineSoundEnableSet(bool isEnabled)
	{
		// A new ramp replaces one still running.
		if (engineRamp != null) StopCoroutine(engineRamp);
		if (isEnabled)
		{
			// Turning on ramps from a quarter of maxEnginVol to full over 0.7 seconds, so 0.8
			// rises from 0.2; turning off ramps to zero and then disables the source.
			engineRamp = StartCoroutine(EngineRamp(maxEnginVol / 4.0f, maxEnginVol, false));
		}
		else
		{
			engineRamp = StartCoroutine(EngineRamp(maxEnginVol, 0.0f, true));
		}
	}

	public void EngineSoundDisable()
	{
		audioSourceEngine.enabled = false;
	}

	IEnumerator EngineRamp(float from, float to, bool swithOff)
	{
		audioSourceEngine.volume = from;
		audioSourceEngine.enabled = true;
		float t = 0.0f;
		var duration = 0.7f;
		while (t < duration)
		{
			audioSourceEngine.volume = Mathf.Lerp(from, to, t / duration);
			t += Time.deltaTime;
			yield return null;
		}

		// Sets the exact target, since the last loop step stops short of t reaching duration.
		audioSourceEngine.volume = to;
		if (swithOff)
		{
			audioSourceEngine.enabled = false;
		}
	}


	public void ChangeEnginePitch(float pitch)
	{
	}

	// ******************************   Sliders changing callbacks  ***********************************
	public void SetOnSound(bool isOn)
	{
		audioSource.mute = !isOn;
	}

	public void SetOnEngine(bool isOn)
	{
		audioSourceEngine.mute = !isOn;
	}

	public void SetOnMusic(bool isOn)
	{
		audioSourceMusic.mute = !isOn;
	}

	public void OnSoundSlider(float value)
	{
		Storage.Set(KeysInt.SoundVol, Mathf.RoundToInt(value));
		// Slider values run from 0 to 100, so 50 gives a volume of 0.5, and only values under 0.01
		// mute. maxEnginVol follows the slider, so the next engine ramp uses the new level.
		var volume = value / 100;
		audioSource.volume = volume;
		audioSource.mute = value < 0.01f;

		audioSourceEngine.volume = volume;
		audioSourceEngine.mute = value < 0.01f;

		maxEnginVol = volume;
	}


	public void OnMusicSlider(float value)
	{
		Storage.Set(KeysInt.MusicVol, Mathf.RoundToInt(value));
		var volume = value / 100;
		audioSourceMusic.volume = volume;
		audioSourceMusic.mute = value < 0.01f;
	}
}
