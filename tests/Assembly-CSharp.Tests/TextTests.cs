/*
 * Checks TextManager against GameTextXML, read once in the constructor. The current language is
 * static, so Dispose resets it to English for later tests. Box builds a text mesh with a renderer
 * and a box collider, whose size the fitting methods read, and Width measures a string by its
 * rendered bounds. The tests check the lookup by language (an unknown id comes back as itself),
 * line wrapping to the collider's width, and typewriter pieces that each fit the box. Each wrapped
 * result is rejoined to prove that no text was lost.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Texts from GameTextXML in the current language, fitted to a text box's collider.
public class TextTests : Host
{
	readonly TextManager texts = new TextManager();

	public TextTests() { texts.ReadXML(); }

	public override void Dispose()
	{
		// currentLanguage is shared by every TextManager, so a language left from one test would
		// leak into the next.
		TextManager.currentLanguage = SuportedLanguages.EN;
		base.Dispose();
	}

	// A text box as the popups have: a text mesh with its renderer and a collider of the box's size.
	static TextMesh Box(float width, float height)
	{
		GameObject go = Child(null, "StoryPopupText");
		go.AddComponent<MeshRenderer>();
		go.AddComponent<BoxCollider>().size = new Vector3(width, height, 1f);
		return go.AddComponent<TextMesh>();
	}

	static float Width(TextMesh mesh, string text)
	{
		mesh.text = text;
		// The width is taken from the renderer bounds after the text is set, so it is the size
		// actually drawn.
		return mesh.renderer.bounds.size.x;
	}

	[Theory]
	[InlineData(SuportedLanguages.EN, "play_id", "Play")]
	[InlineData(SuportedLanguages.CN, "play_id", "开始")]
	[InlineData(SuportedLanguages.FR, "pack1Name_id", "Desert")]
	[InlineData(SuportedLanguages.CN, "no_such_id", "no_such_id")]
	public void GetText_GivesTheCurrentLanguageElseEnglish(SuportedLanguages language, string id, string text)
	{
		texts.SetCurrentLanguage(language);

		Assert.Equal(text, texts.GetText(id));
	}

	[Theory]
	[InlineData(SuportedLanguages.EN, " ")]
	[InlineData(SuportedLanguages.CN, "")]
	public void GetTextToMatchCollider_WrapsToTheColliderWidth(SuportedLanguages language, string joiner)
	{
		texts.SetCurrentLanguage(language);
		TextMesh mesh = Box(6f, 4f);

		texts.GetTextToMatchCollider(TextIds.pack1StoryPopup_id.ToString(), mesh);

		string[] lines = mesh.text.Split('\n');
		Assert.True(lines.Length > 2);
		// Each line must fit the 6-unit collider width.
		Assert.All(lines, l => Assert.InRange(Width(mesh, l), 0f, 6f));
		// English wraps at spaces, so lines rejoin with " "; Chinese breaks anywhere, so lines
		// rejoin with nothing.
		Assert.Equal(texts.GetText(TextIds.pack1StoryPopup_id.ToString()), string.Join(joiner, lines));
	}

	[Fact]
	public void GetTextToMatchColliderTypeWriter_GivesPiecesThatFitTheBox()
	{
		TextMesh mesh = Box(10f, 2f);

		List<string> pieces = texts.GetTextToMatchColliderTypeWriter(TextIds.pack1StoryPopup_id.ToString(), mesh);

		Assert.True(pieces.Count > 1);
		Assert.All(pieces, p =>
		{
			mesh.text = p;
			Assert.InRange(mesh.renderer.bounds.size.y, 0f, 2f);
			Assert.InRange(mesh.renderer.bounds.size.x, 0f, 10f);
		});
		// Pieces may hold line breaks themselves, so they are split into lines before rejoining
		// with spaces.
		Assert.Equal(texts.GetText(TextIds.pack1StoryPopup_id.ToString()), string.Join(" ", pieces.SelectMany(p => p.Split('\n'))));
	}
}
