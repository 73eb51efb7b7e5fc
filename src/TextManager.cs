using UnityEngine;
using System.Collections.Generic;

// SKELETON
public class TextManager : IMultilanguage
{
	public static SuportedLanguages currentLanguage;
	public void SetCurrentLanguage(SuportedLanguages currentLang) { }
	public void ReadXML(string xmlName = "GameTextXML") { }
	public string GetText(string stringId) { return ""; }
	public void GetTextWithoutFormating(string stringId, TextMesh mesh) { }
	public void GetTextToMatchWidth(string stringId, TextMesh mesh, float width) { }
	public void GetTextToMatchCollider(string stringId, TextMesh mesh) { }
	public List<string> GetTextToMatchColliderTypeWriter(string stringId, TextMesh mesh) { return new List<string>(); }
}
