using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Plays the clips of AllSounds on AudioSources it adds to the camera given in InitializeSoundManager.
/// One music plays at a time: a new music replaces the one playing, the same one keeps playing.
/// Fx play as one-shots on one source, or each on its own source when looping. Special sounds get a
/// source of their own that their owner then drives and destroys.
/// </summary>
public class SoundManager : MonoBehaviour, ISound
{
	private const float fadeTime = 1f;

	private GameObject cameraRef;
	private AllSounds allSounds;
	private float fxVolume;
	private float musicVolume;
	private bool fxMuted;
	private bool musicMuted;

	private AudioSource fxSource;
	private AudioSource music;
	private List<AudioSource> loopFx = new List<AudioSource>();
	private List<SpecialSounds> specialSounds = new List<SpecialSounds>();

	public void InitializeSoundManager(GameObject _cameraRef, float _fxVolume, float _musicVolume, AllSounds _allSounds)
	{
		cameraRef = _cameraRef;
		fxVolume = _fxVolume;
		musicVolume = _musicVolume;
		allSounds = _allSounds;
	}

	public void SetMusicVolume(float adjustPercent)
	{
		musicVolume = adjustPercent;
		if (music) music.volume = musicVolume;
	}

	public void SetFxVolume(float adjustPercent)
	{
		fxVolume = adjustPercent;
		if (fxSource) fxSource.volume = fxVolume;
		foreach (AudioSource source in loopFx)
			if (source) source.volume = fxVolume;
	}

	public float GetMusicVolume()
	{
		return musicVolume;
	}

	public float GetFxVolume()
	{
		return fxVolume;
	}

	/// <summary>
	/// Mutes or unmutes the fx, the looping fx and the special sounds.
	/// </summary>
	public void ChangeFxState()
	{
		fxMuted = !fxMuted;
		if (fxSource) fxSource.mute = fxMuted;
		foreach (AudioSource source in loopFx)
			if (source) source.mute = fxMuted;
		foreach (SpecialSounds special in specialSounds)
			if (special.audioSource) special.audioSource.mute = fxMuted;
	}

	public void ChangeMusicState()
	{
		musicMuted = !musicMuted;
		if (music) music.mute = musicMuted;
	}

	public void AddLoopSound(SoundNames sound, bool _fadeIn = true, bool loop = true)
	{
		AudioClip clip = allSounds.GetClip(sound);
		if (music && music.clip == clip && music.isPlaying) return;
		if (music) Destroy(music);
		music = NewSource(clip, loop, _fadeIn ? 0 : musicVolume, musicMuted);
		if (_fadeIn) StartCoroutine(FadeIn(music));
	}

	public void AddFxSound(SoundNames _sound, bool loop = false)
	{
		if (loop) {
			loopFx.Add(NewSource(allSounds.GetClip(_sound), true, fxVolume, fxMuted));
			return;
		}
		if (!fxSource) fxSource = NewSource(null, false, fxVolume, fxMuted);
		fxSource.PlayOneShot(allSounds.GetClip(_sound));
	}

	public void AddSpecialSound(SpecialSounds sound, bool loop = true)
	{
		specialSounds.RemoveAll(special => !special.audioSource);
		sound.audioSource = NewSource(allSounds.GetClip(sound.sound), loop, fxVolume, fxMuted);
		specialSounds.Add(sound);
	}

	/// <summary>
	/// The music and the looping fx fade out, then their sources go.
	/// </summary>
	public void StopSoundsWithFade()
	{
		if (music) StartCoroutine(FadeOut(music));
		foreach (AudioSource source in loopFx)
			if (source) StartCoroutine(FadeOut(source));
		music = null;
		loopFx.Clear();
	}

	public void StopAllSounds()
	{
		StopMusic();
		StopFxSounds();
		StopSpecialSounds();
	}

	public void StopFxSounds()
	{
		if (fxSource) fxSource.Stop();
		foreach (AudioSource source in loopFx)
			if (source) Destroy(source);
		loopFx.Clear();
	}

	public void StopMusic()
	{
		if (music) Destroy(music);
		music = null;
	}

	public void StopSpecialSounds()
	{
		foreach (SpecialSounds special in specialSounds)
			if (special.audioSource) special.audioSource.Stop();
	}

	public void DestroyAllSounds()
	{
		StopMusic();
		StopFxSounds();
		if (fxSource) Destroy(fxSource);
		foreach (SpecialSounds special in specialSounds)
			if (special.audioSource) Destroy(special.audioSource);
		specialSounds.Clear();
	}

	private AudioSource NewSource(AudioClip clip, bool loop, float volume, bool muted)
	{
		AudioSource source = cameraRef.AddComponent<AudioSource>();
		source.playOnAwake = false;
		source.clip = clip;
		source.loop = loop;
		source.volume = volume;
		source.mute = muted;
		if (clip != null) source.Play();
		return source;
	}

	private IEnumerator FadeIn(AudioSource source)
	{
		while (source && source == music && source.volume < musicVolume) {
			yield return null;
			if (source) source.volume = Mathf.Min(musicVolume, source.volume + musicVolume * Time.deltaTime / fadeTime);
		}
	}

	private IEnumerator FadeOut(AudioSource source)
	{
		float start = source.volume;
		while (source && source.volume > 0) {
			source.volume -= start * Time.deltaTime / fadeTime;
			yield return null;
		}
		if (source) Destroy(source);
	}
}
