using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Texts by id in each language, read from an XML TextAsset: one "text" element per id (its "id"
/// attribute), holding one element per language code (EN, CN...).
/// A text a language lacks is given in English; an unknown id is given as the id itself.
/// Fitting measures the text through the mesh's renderer bounds.
/// </summary>
public class TextManager : IMultilanguage
{
	public static SuportedLanguages currentLanguage;

	Dictionary<string, Dictionary<string, string>> texts = new Dictionary<string, Dictionary<string, string>>();

	public void SetCurrentLanguage(SuportedLanguages currentLang)
	{
		currentLanguage = currentLang;
	}

	public void ReadXML(string xmlName = "GameTextXML")
	{
		XmlDocument document = new XmlDocument();
		document.LoadXml(((TextAsset)Resources.Load(xmlName, typeof(TextAsset))).text);
		texts.Clear();
		foreach (XmlElement text in document.DocumentElement.GetElementsByTagName("text")) {
			Dictionary<string, string> languages = new Dictionary<string, string>();
			foreach (XmlNode language in text.ChildNodes)
				if (language is XmlElement) languages[language.Name] = language.InnerText;
			texts[text.GetAttribute("id")] = languages;
		}
	}

	public string GetText(string stringId)
	{
		Dictionary<string, string> languages;
		string text;
		if (texts.TryGetValue(stringId, out languages) && (languages.TryGetValue(currentLanguage.ToString(), out text) || languages.TryGetValue(SuportedLanguages.EN.ToString(), out text)))
			return text;
		return stringId;
	}

	public void GetTextWithoutFormating(string stringId, TextMesh mesh)
	{
		mesh.text = GetText(stringId);
	}

	public void GetTextToMatchWidth(string stringId, TextMesh mesh, float width)
	{
		mesh.text = string.Join("\n", WrapLines(GetText(stringId), mesh, width));
	}

	/// <summary>
	/// Wraps the text to the width of the collider on the mesh's object.
	/// </summary>
	public void GetTextToMatchCollider(string stringId, TextMesh mesh)
	{
		GetTextToMatchWidth(stringId, mesh, mesh.collider.bounds.size.x);
	}

	/// <summary>
	/// The text wrapped to the collider's width, in pieces of as many lines as fit its height, one
	/// piece per typewriter step. The mesh is left empty for the typewriter.
	/// </summary>
	public List<string> GetTextToMatchColliderTypeWriter(string stringId, TextMesh mesh)
	{
		Bounds box = mesh.collider.bounds;
		List<string> pieces = new List<string>();
		string piece = null;
		foreach (string line in WrapLines(GetText(stringId), mesh, box.size.x)) {
			if (piece != null && Measure(mesh, piece + "\n" + line).y > box.size.y) {
				pieces.Add(piece);
				piece = null;
			}
			piece = piece == null ? line : piece + "\n" + line;
		}
		if (piece != null) pieces.Add(piece);
		mesh.text = "";
		return pieces;
	}

	static Vector3 Measure(TextMesh mesh, string text)
	{
		mesh.text = text;
		return mesh.renderer.bounds.size;
	}

	/// <summary>
	/// Lines of the text no wider than width: words go on a line while it fits; a word wider than
	/// a whole line (a Chinese sentence has no spaces) is broken between characters.
	/// </summary>
	static List<string> WrapLines(string text, TextMesh mesh, float width)
	{
		List<string> lines = new List<string>();
		foreach (string paragraph in text.Split('\n')) {
			string line = "";
			foreach (string word in paragraph.Split(' ')) {
				string joined = line == "" ? word : line + " " + word;
				if (Measure(mesh, joined).x <= width) {
					line = joined;
					continue;
				}
				if (line != "") lines.Add(line);
				line = "";
				foreach (char c in word) {
					if (line != "" && Measure(mesh, line + c).x > width) {
						lines.Add(line);
						line = "";
					}
					line += c;
				}
			}
			lines.Add(line);
		}
		return lines;
	}
}
