/*
 * Checks GameManager's sound manager through the AudioSource components it keeps on the GUI
 * camera. Boot writes the volumes into the saved record through SaveManager before placing the
 * boot scene, so the manager picks them up when it starts; muteSound is set on the placed manager.
 * Playing picks the one playing source with the given clip and fails if none or several match. The
 * tests cover music fading in, fx one-shot volume, live volume changes, music replacement, mute
 * toggles and a special sound whose source its owner drives.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// GameManager's sound manager on the GUI camera, with the saved volumes.
public class SoundTests : Host
{
	// Boots from a record with the given volumes, as the program does.
	static ISound Boot(float music, float fx, bool muteSound = false)
	{
		SaveManager save = new SaveManager();
		SavedProperties record = save.Load();
		record.musicVolume = music;
		record.fxVolume = fx;
		save.Save(record);
		BootScene.Place().muteSound = muteSound;
		// The test fails unless the boot reaches its first scene within the given bound.
		Assert.True(BootScene.RunToFirstScene(600));
		return GameManager.Instance.GetSoundManager();
	}

	static AudioSource[] Sources()
	{
		return CameraManagerGlobal.guiCamera.gameObject.GetComponents<AudioSource>();
	}

	static AudioSource Playing(SoundNames sound)
	{
		// Single throws when no source, or more than one, matches, so each use also checks that
		// the sound is unique.
		return Sources().Single(source => source.clip != null && source.clip.name == sound.ToString() && source.isPlaying);
	}

	[Theory]
	[InlineData(false, 0.5f, 0.25f)]
	[InlineData(true, 0f, 0f)]
	public void MusicFadesInToTheSavedVolumeAndFxPlayAtTheirs(bool muteSound, float music, float fx)
	{
		// With muteSound, the saved volumes still load, but music ends at 0 and fx play at 0.
		ISound sound = Boot(0.5f, 0.25f, muteSound);
		sound.AddLoopSound(SoundNames.TS_Music);
		AudioSource tsMusic = Playing(SoundNames.TS_Music);
		Assert.True(tsMusic.loop);
		// The loop starts silent and reaches the saved 0.5 after 1.5 s of fade.
		Assert.Equal(0f, tsMusic.volume);
		PlayerLoop.Run(1.5f);
		Assert.Equal(music, tsMusic.volume);

		sound.AddFxSound(SoundNames.PopUps_In);
		// Fx play as one-shots, so their source is the only one holding shots.
		AudioSource fxSource = Sources().Single(source => source.oneShots.Count > 0);
		Assert.Equal(SoundNames.PopUps_In.ToString(), fxSource.oneShots.Single().clip.name);
		Assert.Equal(fx, fxSource.volume);
		Assert.Empty(PlayerLoop.exceptions);
	}

	[Fact]
	public void VolumesSetThroughTheSoundManagerChangeThePlayingSources()
	{
		ISound sound = Boot(1f, 1f);
		sound.AddLoopSound(SoundNames.LS_Music, false);
		sound.AddFxSound(SoundNames.LS_CylinderRotation, true);
		sound.SetMusicVolume(0.3f);
		sound.SetFxVolume(0.6f);
		Assert.Equal(0.3f, Playing(SoundNames.LS_Music).volume);
		Assert.Equal(0.6f, Playing(SoundNames.LS_CylinderRotation).volume);
		Assert.Equal(0.3f, sound.GetMusicVolume());
		Assert.Equal(0.6f, sound.GetFxVolume());

		// The same music keeps playing; another one takes its place.
		AudioSource lsMusic = Playing(SoundNames.LS_Music);
		sound.AddLoopSound(SoundNames.LS_Music);
		// Asking for the music already playing keeps the same source.
		Assert.Same(lsMusic, Playing(SoundNames.LS_Music));
		sound.AddLoopSound(SoundNames.U2_Music, false);
		// Unity destroys objects at the end of the frame, so one frame passes before the replaced
		// source reads as gone.
		Frames(1);
		Assert.False(lsMusic);
		// The new music starts at the current music volume, 0.3, not the saved 1.
		Assert.Equal(0.3f, Playing(SoundNames.U2_Music).volume);

		// This toggle mutes the music only; the fx source stays audible.
		sound.ChangeMusicState();
		Assert.True(Playing(SoundNames.U2_Music).mute);
		Assert.False(Playing(SoundNames.LS_CylinderRotation).mute);
		sound.StopAllSounds();
		// Stopping also takes a frame before no source plays.
		Frames(1);
		Assert.DoesNotContain(Sources(), source => source.isPlaying);
	}

	[Fact]
	public void SpecialSoundGetsItsOwnSourceAtOnce()
	{
		ISound sound = Boot(1f, 0.7f);
		SpecialSounds coins = new SpecialSounds(SoundNames.Collectables_Coin, null);
		sound.AddSpecialSound(coins, true);
		// LevelController's next lines: the owner drives the source itself.
		coins.audioSource.volume = 0;
		// The owner sets volume and loop itself right after the call, so the checks below see the
		// owner's values.
		coins.audioSource.loop = false;
		Assert.Same(coins.audioSource, Playing(SoundNames.Collectables_Coin));
		Assert.Equal(SoundNames.Collectables_Coin.ToString(), coins.audioSource.clip.name);

		sound.SetFxVolume(0.2f);
		// SetFxVolume leaves the special source's own volume of 0 in place.
		Assert.Equal(0f, coins.audioSource.volume);
		sound.ChangeFxState();
		// Mute toggles still reach the special source, both on and off.
		Assert.True(coins.audioSource.mute);
		sound.ChangeFxState();
		Assert.False(coins.audioSource.mute);
		Assert.Empty(PlayerLoop.exceptions);
	}
}
