using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Typewriter text: types each piece into this object's TextMesh a character at a time, on scaled
/// time; a typed piece stays for a while before the next one replaces it.
/// </summary>
public class RetroPrinterScriptBasic : MonoBehaviour
{
	public float characterDelay = 0.03f;
	public float pieceDelay = 2f;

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
			for (IEnumerator wait = Wait(true); p > 0 && wait.MoveNext(); ) yield return wait.Current;
			for (int i = 1; i <= pieces[p].Length; i++)
			{
				mesh.text = pieces[p].Substring(0, i);
				for (IEnumerator wait = Wait(false); wait.MoveNext(); ) yield return wait.Current;
			}
		}
	}

	protected virtual IEnumerator Wait(bool betweenPieces)
	{
		yield return new WaitForSeconds(betweenPieces ? pieceDelay : characterDelay);
	}
}
