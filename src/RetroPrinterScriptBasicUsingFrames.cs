using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Typewriter text counted in frames, for popups opened while the game is paused (timeScale 0):
/// types each piece into this object's TextMesh a character at a time; a typed piece stays for a
/// while before the next one replaces it.
/// </summary>
public class RetroPrinterScriptBasicUsingFrames : MonoBehaviour
{
	public int framesPerCharacter = 2;
	public int framesPerPiece = 120;

	public void StartWriteText(List<string> pieces)
	{
		StopAllCoroutines();
		StartCoroutine(WriteText(pieces));
	}

	IEnumerator WriteText(List<string> pieces)
	{
		TextMesh mesh = GetComponent<TextMesh>();
		for (int p = 0; p < pieces.Count; p++)
		{
			for (int f = 0; p > 0 && f < framesPerPiece; f++) yield return null;
			for (int i = 1; i <= pieces[p].Length; i++)
			{
				mesh.text = pieces[p].Substring(0, i);
				for (int f = 0; f < framesPerCharacter; f++) yield return null;
			}
		}
	}
}
