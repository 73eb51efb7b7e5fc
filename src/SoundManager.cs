using UnityEngine;

// SKELETON
public class SoundManager : MonoBehaviour, ISound
{
	public void InitializeSoundManager(GameObject _cameraRef, float _fxVolume, float _musicVolume, AllSounds _allSounds) { }
	public void SetMusicVolume(float adjustPercent) { }
	public void SetFxVolume(float adjustPercent) { }
	public float GetMusicVolume() { return 0; }
	public float GetFxVolume() { return 0; }
	public void ChangeFxState() { }
	public void ChangeMusicState() { }
	public void AddLoopSound(SoundNames sound, bool _fadeIn = true, bool loop = true) { }
	public void AddFxSound(SoundNames _sound, bool loop = false) { }
	public void AddSpecialSound(SpecialSounds sound, bool loop = true) { }
	public void StopSoundsWithFade() { }
	public void StopAllSounds() { }
	public void StopFxSounds() { }
	public void StopMusic() { }
	public void StopSpecialSounds() { }
	public void DestroyAllSounds() { }
}
