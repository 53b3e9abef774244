/*
 * Drives the title scene and its UI helpers through the GameHost engine: tap routing gated by
 * InteractionUtils, CCText mesh rebuilds and colour modifiers, AnimateTiledTexture end callbacks,
 * the bonus-then-intro sequence, same-session skipping and first-ad timing, and the escape-key
 * exit question. Scene tests start Program with a prefs folder and advance simulated time with
 * Engine.Run. They act through Commands text commands, then check positions, shown popups and the
 * debug history.
 */
using System;
using GameHost;
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
	/// <summary>
	/// The camera position the intro is expected to end at; Near accepts anything within 0.01 units
	/// of it.
	/// </summary>
	static readonly Vector3 EndPose = new Vector3(0.3f, 0.91f, -2.6f);

	static bool Near(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < 0.01f; }

	[Fact]
	public void TapsReachTheirHandlerOnlyWhileRegisteredAndInteractionIsOn()
	{
		Program.Start(prefsFolder);
		Engine.Run(13);
		try
		{
			// The flag is static, so the finally block resets it and later tests aren't blocked
			// even when an assert fails.
			InteractionUtils.interactionDisabled = true;
			Commands.Run("tap mainMenuButton");
			Assert.False(Shown("MainMenuPopup(Clone)"));

			InteractionUtils.interactionDisabled = false;
			Commands.Run("tap mainMenuButton");
			Assert.True(Shown("MainMenuPopup(Clone)"));
			Commands.Run("tap closeButton");
			Assert.False(Shown("MainMenuPopup(Clone)"));
		}
		finally { InteractionUtils.interactionDisabled = false; }

		// With the button unregistered, taps are expected to stop reaching it even though
		// interaction is on.
		InteractionUtils.removeObject(Commands.Find("mainMenuButton"));
		Commands.Run("tap mainMenuButton");
		Assert.False(Shown("MainMenuPopup(Clone)"));
	}

	/// <summary>
	/// Gives each glyph's colour to all four vertices of its quad, e.g. Quads(w, r) returns
	/// w,w,w,w,r,r,r,r.
	/// </summary>
	static Color[] Quads(params Color[] glyphs)
	{
		Color[] colors = new Color[glyphs.Length * 4];
		for (int i = 0; i < colors.Length; i++) colors[i] = glyphs[i / 4];
		return colors;
	}

	[Fact]
	public void TextRebuildsItsGlyphsAndItsModifierColoursThem()
	{
		Color w = Color.white, r = Color.red, mid = Color.Lerp(r, w, 0.5f);
		CCText text = new GameObject("text").AddComponent<CCText>();
		text.Text = "a b\nc";
		// 12 vertices are 3 quads, so only a, b and c get glyphs; the space and the newline add
		// none.
		Assert.Equal(12, text.vertices.Length);
		Assert.Equal(Quads(w, w, w), text.mesh.colors);
		Assert.Equal(new Vector3(0, -2, 0), text.minBounds);
		Assert.Equal(new Vector3(1.5f, 0, 0), text.maxBounds);

		// Capitals A to Z take the range colour.
		CCTextRangeColorer range = text.gameObject.AddComponent<CCTextRangeColorer>();
		range.color = r;
		text.Modifier = range;
		text.Text = "aB c";
		Assert.Equal(Quads(w, r, w), text.mesh.colors);

		// Between the marks; the marks keep the text's colour.
		CCTextMarkedColorer marked = text.gameObject.AddComponent<CCTextMarkedColorer>();
		marked.color = r;
		text.Modifier = marked;
		text.Text = "a[b] c";
		// Five quads, a, [, b, ], c, with only b coloured red.
		Assert.Equal(Quads(w, w, r, w, w), text.mesh.colors);

		// From bottomColor (red) at the lowest edge to topColor (white) at the highest.
		text.Modifier = text.gameObject.AddComponent<CCTextVerticalColorer>();
		text.Text = "a\nb";
		// Each quad lists its lower two vertices first: the upper line's a runs from mid to white,
		// the lower line's b from red to mid, so the midpoint falls where the lines meet.
		Assert.Equal(new[] { mid, mid, w, w, r, r, mid, mid }, text.mesh.colors);
	}

	[Fact]
	public void TiledAnimationCallsBackAtItsEndUntilUnregistered()
	{
		GameObject eyes = new GameObject("eyes", typeof(MeshRenderer));
		eyes.renderer.sharedMaterial = new Material("eyes");
		AnimateTiledTexture anim = eyes.AddComponent<AnimateTiledTexture>();
		int calls = 0;
		Action count = () => calls++;
		anim.RegisterCallback(count);

		anim.Play();
		// 0.3 seconds is before the animation ends; within the next second it ends and calls back
		// once.
		Engine.Run(0.3f);
		Assert.Equal(0, calls);
		Engine.Run(1);
		Assert.Equal(1, calls);

		// Once unregistered, another full play adds no call.
		anim.UnRegisterCallback(count);
		anim.Play();
		Engine.Run(1);
		Assert.Equal(1, calls);
	}

	[Fact]
	public void TitleGivesTheDueBonusFirstThenPlaysItsIntroUpToTheButtons()
	{
		Program.Start(prefsFolder);
		// A bonus timestamp 30 hours in the past makes a bonus due, so the popup and 1 melon are
		// expected before the intro plays.
		PlayerPrefs.SetInt("bonusTimestamp", (int)Utils.getTimeStamp(DateTime.Now) - 30 * 3600);
		Engine.Run(5);
		Assert.True(Shown("BonusPopup(Clone)"));
		Assert.Equal(1, Configuration.melons());
		Assert.False(Configuration.skipTitleAnim());

		// What the bonus popup sends when it closes.
		Commands.Run("send TitleMain onBonusClosed");
		Engine.Run(8);
		Assert.True(Near(EndPose, Camera.main.transform.position));
		Assert.Equal(2f, Commands.Find("logo").transform.position.y, 3);
		Assert.Equal(0f, Commands.Find("TapToPlay").transform.position.x, 3);
		Assert.True(Commands.Find("mainMenuButton").transform.position.x > 0);
		Assert.True(Commands.Find("friendsButton").transform.position.x < 0);
		// The flag is set once the intro has finished, and the same-session skip in the next test
		// depends on it.
		Assert.True(Configuration.skipTitleAnim());
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheTitleIsSkippedInTheSameSessionAndTheFirstAdWaitsForTheSecondLaunch()
	{
		Program.Start(prefsFolder);
		Engine.Run(4);
		// Reloading the scene in the same session puts the camera at the end pose within 0.1
		// seconds.
		Application.LoadLevel(Scenes.GAME);
		Engine.Run(0.1f);
		Assert.True(Near(EndPose, Camera.main.transform.position));
		Assert.Equal(2f, Commands.Find("logo").transform.position.y, 3);
		Assert.True(Shown("mainMenuButton") && Shown("friendsButton"));

		// After a run's try again button the title goes straight into the next run.
		Configuration.tryAgain(true);
		Application.LoadLevel(Scenes.GAME);
		Engine.Run(0.1f);
		Assert.False(Configuration.tryAgain());
		Assert.False(Shown("TapToPlay") || Shown("logo") || Shown("mainMenuButton"));
		Assert.DoesNotContain(Debug.History, l => l.Contains("interstitial Show"));

		// Quitting and starting again counts as the second launch: the intro plays again and the
		// first interstitial is shown. The finally block resets the static DID_SHOW_FIRST_AD for
		// other tests.
		Application.Quit();
		try
		{
			Program.Start(prefsFolder);
			Engine.Run(4);
			Assert.False(Near(EndPose, Camera.main.transform.position));
			Assert.Contains(Debug.History, l => l.Contains("interstitial Show: blank"));
		}
		finally { Configuration.DID_SHOW_FIRST_AD = false; }
	}

	[Fact]
	public void ExitQuestionYesQuitsASecondLaterNoOrEscapeCloseIt()
	{
		Program.Start(prefsFolder);
		Engine.Run(13);
		Commands.Run("key escape");
		Assert.Contains("textField: " + Localizer.getString("ExitMessage"), Commands.Screen());
		Commands.Run("tap noButton");
		Assert.False(Shown("YesNoPopup(Clone)"));

		Commands.Run("key escape");
		Assert.True(Shown("YesNoPopup(Clone)"));
		Commands.Run("key escape");
		Assert.False(Shown("YesNoPopup(Clone)"));

		Commands.Run("key escape");
		Commands.Run("tap yesButton");
		Assert.False(Shown("YesNoPopup(Clone)"));
		// Yes closes the popup at once, but the quit request is only expected between 0.8 and 1.1
		// seconds later.
		Engine.Run(0.8f);
		Assert.False(Engine.QuitRequested);
		Engine.Run(0.3f);
		Assert.True(Engine.QuitRequested);
	}
}
