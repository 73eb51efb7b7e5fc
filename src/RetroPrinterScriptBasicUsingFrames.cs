using UnityEngine;
using System.Collections;

/// <summary>
/// Typewriter text counted in frames, for popups opened while the game is paused (timeScale 0).
/// </summary>
public class RetroPrinterScriptBasicUsingFrames : RetroPrinterScriptBasic
{
	public int framesPerCharacter = 2;
	public int framesPerPiece = 120;

	protected override IEnumerator Wait(bool betweenPieces)
	{
		for (int f = 0; f < (betweenPieces ? framesPerPiece : framesPerCharacter); f++) yield return null;
	}
}
