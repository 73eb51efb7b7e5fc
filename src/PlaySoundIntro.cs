/*
 * Enables the AudioSource at the given index of the inspector-assigned array.
 */
using UnityEngine;

public class PlaySoundIntro : MonoBehaviour {

	public AudioSource [] audioSource;

	public void PlaySound(int audioSourceNumber){
		audioSource[audioSourceNumber].enabled = true;
	}
}
