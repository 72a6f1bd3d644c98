using System;
using System.Collections.Generic;
using System.IO;
using LanleLia.Save;
using LanleLia.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The scenes as play/ builds them, run by the stand-in's frame step with a fixed frame time. One
/// class, as the stand-in and the scripts keep static state.
/// </summary>
public class SplashAndTitlesTests : IDisposable
{
	/// <summary>
	/// Every Run and RunUntil step advances Time.time by this amount, so Run(1) is about 20 frames.
	/// </summary>
	const float frameTime = 0.05f;
	/// <summary>
	/// xUnit makes a new instance per test, so every test gets a fresh folder name. The folder
	/// itself is created only by the code under test, or by a test that needs it first.
	/// </summary>
	readonly string saveFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
	string SaveFile => Path.Combine(saveFolder, "save.dat");

	public SplashAndTitlesTests()
	{
		Application.persistentDataPath = saveFolder;
		Application.systemLanguage = SystemLanguage.English;
		TitleSequenceManager.showTitles = false;
	}

	public void Dispose()
	{
		if (Directory.Exists(saveFolder))
			Directory.Delete(saveFolder, true);
	}

	/// <summary>
	/// This adds the frame time until the sum reaches seconds, so float rounding can add or drop
	/// one frame. The assertions after it therefore check states that hold for a while rather than
	/// at an exact instant.
	/// </summary>
	static void Run(float seconds)
	{
		for (float t = 0; t < seconds; t += frameTime)
			Engine.Step(frameTime);
	}

	static void RunUntil(Func<bool> done)
	{
		// This stops after 2000 frames, or 100 seconds of game time, without failing. When the
		// condition never comes true, the assertion that follows is what reports it.
		for (int i = 0; i < 2000 && !done(); i++)
			Engine.Step(frameTime);
	}

	static void Press(string button)
	{
		if (button == "Click")
			Input.mouseButton0 = true;
		else
			Input.buttons.Add(button);
		Engine.Step(frameTime);
		Input.mouseButton0 = false;
		Input.buttons.Clear();
	}

	[Fact]
	public void FirstStartShowsDisclaimerAndLogoThenWritesANewSaveAndAsksForTheMainMenu()
	{
		splash s = Scenes.Splash();
		// After one second the disclaimer has fully faded in. After 5.5 seconds in all it has
		// faded out and the logo shows, and no save has been written yet.
		Run(1);
		Assert.Equal(StartStatus.disclaimer, s.m_startStatus);
		Assert.Equal(1, s.disclaimerCanvasGroup.alpha);
		Assert.Equal("This is a work of fiction. Any resemblance to real persons, places or events is coincidental.", s.disclaimerText.text);
		Run(4.5f);
		Assert.Equal(StartStatus.logo_santa, s.m_startStatus);
		Assert.Equal(0, s.disclaimerCanvasGroup.alpha);
		Assert.Equal(1, s.santaLogoCanvasGroup.alpha);
		Assert.False(File.Exists(SaveFile));

		RunUntil(() => SceneManager.requested != null);
		Assert.Equal("MAINMENU", SceneManager.requested);
		Assert.Equal(StartStatus.load_ok, s.m_startStatus);
		Assert.Equal("Loading...", s.loadingText.text);
		Assert.True(File.Exists(SaveFile));
	}

	[Fact]
	public void SecondStartLoadsTheSaveWithoutWritingItAgain()
	{
		Scenes.Splash();
		RunUntil(() => SceneManager.requested != null);
		// A fixed past write time serves as a marker. Any write by the second start would replace
		// it with the current time.
		DateTime written = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		File.SetLastWriteTimeUtc(SaveFile, written);

		splash s = Scenes.Splash();
		RunUntil(() => SceneManager.requested != null);
		Assert.Equal("MAINMENU", SceneManager.requested);
		Assert.Equal(StartStatus.load_ok, s.m_startStatus);
		Assert.Equal(written, File.GetLastWriteTimeUtc(SaveFile));
	}

	[Theory]
	[InlineData("Click")]
	[InlineData("Cross")]
	public void AClickOrCrossDuringTheDisclaimerSkipsToLoading(string button)
	{
		splash s = Scenes.Splash();
		Run(1);
		Press(button);
		Assert.Equal(StartStatus.loading, s.m_startStatus);
		Assert.Equal(0, s.disclaimerCanvasGroup.alpha);
		Assert.Equal(1, s.loadingCanvasGroup.alpha);
		Run(1);
		Assert.Equal("MAINMENU", SceneManager.requested);
	}

	[Fact]
	public void ADamagedSaveShowsTheLoadErrorScreenWhereCrossLoadsAgainAndCircleMakesANewSave()
	{
		Directory.CreateDirectory(saveFolder);
		File.WriteAllText(SaveFile, "damaged");
		splash s = Scenes.Splash();
		// The test waits for load_error and then gives the fade 1.5 seconds, so the alphas can be
		// compared exactly.
		RunUntil(() => s.m_startStatus == StartStatus.load_error);
		Run(1.5f);
		Assert.Equal(0, s.loadingCanvasGroup.alpha);
		Assert.Equal(1, s.loadErrorCanvasGroup.alpha);
		Assert.Equal("The save data is damaged.", s.explanationLoadErrorText.text);
		Assert.Equal("Retry", s.retryLoadErrorText.text);
		Assert.Equal("Delete the save", s.deleteLoadErrorText.text);
		Assert.Equal("Cross", s.crossLoadErrorImage.sprite.name);
		Assert.Equal("Circle", s.circleLoadErrorImage.sprite.name);

		Press("Cross");
		Assert.Equal(StartStatus.loading, s.m_startStatus);
		Assert.True(s.loadErrorCanvasGroup.alpha < 1);
		RunUntil(() => s.m_startStatus == StartStatus.load_error);
		// This reads the SaveManager from the first object in the scene list. After the retry the
		// damaged file fails to load again.
		Assert.Equal(saveMgrMode.loadError, Engine.objects[0].GetComponent<SaveManager>().saveMode);

		Press("Circle");
		RunUntil(() => SceneManager.requested != null);
		Assert.Equal("MAINMENU", SceneManager.requested);
		// Circle replaces the damaged content with a new save before MAINMENU is requested.
		Assert.NotEqual("damaged", File.ReadAllText(SaveFile));
	}

	[Fact]
	public void ASaveThatCannotBeWrittenShowsTheLoadStopScreenWhereCrossSavesAgain()
	{
		// A folder where the save file goes: there is no save, and none can be written.
		Directory.CreateDirectory(SaveFile);
		splash s = Scenes.Splash();
		RunUntil(() => s.m_startStatus == StartStatus.load_stop);
		Run(1.5f);
		Assert.Equal(1, s.loadStopCanvasGroup.alpha);
		Assert.Equal("There is not enough free space to save the game. Free some space and try again.", s.explanationLoadStopText.text);
		Assert.Equal("Save again", s.saveLoadStopText.text);
		Assert.Equal("Cross", s.crossLoadStopImage.sprite.name);
		Assert.Null(SceneManager.requested);

		// Space is freed; cross saves again.
		Directory.Delete(SaveFile);
		Press("Cross");
		Assert.True(s.loadStopCanvasGroup.alpha < 1);
		RunUntil(() => SceneManager.requested != null);
		Assert.True(File.Exists(SaveFile));
	}

	[Fact]
	public void TextsFollowTheSystemLanguageAndFallBackToEnglish()
	{
		Application.systemLanguage = SystemLanguage.Russian;
		// Russian gets its own text. French gives the English one, and it needs no special font.
		Assert.Equal("Загрузка...", TextManager.GetInstance().GetText("Loading"));
		Application.systemLanguage = SystemLanguage.French;
		Assert.Equal("Loading...", TextManager.GetInstance().GetText("Loading"));
		Assert.False(TextManager.GetInstance().needSpecialFont());
	}

	[Fact]
	public void TheTitlesPlayEachCreditAndCardThenFadeToBlackAndAskForTheLevel()
	{
		TitleSequenceManager.showTitles = true;
		MissionManager.showPostcard = true;
		TitleSequenceManager titles = Scenes.Titles();
		Run(1.1f);
		Assert.True(titles.openingTheme.playing);
		Assert.Equal(53000, titles.openingTheme.timelinePosition);
		Assert.Equal(1, titles.openingTheme.parameters["volume"], 1);

		List<string> credits = new List<string>();
		List<float> cardsX = new List<float>();
		Texture2D card = null;
		// There is no frame limit, so the loop ends only when a scene is requested. It records
		// each new non-empty credit text. Each time the card texture changes, it checks that the
		// texture is currentChar's _MainTex and records the card's x.
		while (SceneManager.requested == null)
		{
			Engine.Step(frameTime);
			if (titles.openingCreditsText.text != "" && !credits.Contains(titles.openingCreditsText.text))
				credits.Add(titles.openingCreditsText.text);
			if (titles.currentAnim != null && titles.currentAnim.maskTexture != card)
			{
				card = titles.currentAnim.maskTexture;
				Assert.Same(card, titles.currentChar.GetComponent<Renderer>().material.textures["_MainTex"]);
				cardsX.Add(titles.currentChar.transform.position.x);
			}
		}
		Assert.Equal(10, credits.Count);
		Assert.Equal("STARRING\n<size=+18><b>Lella</b></size>", credits[0]);
		Assert.Equal("WITH\n<size=+18><b>Olga</b></size>", credits[1]);
		Assert.Equal("AND\nINTRODUCING\n<size=+18><b>Duccio</b></size>", credits[9]);
		// Ten cards alternate between x 200 and -200, then two cards sit at 0. There are twelve
		// card changes against ten credits.
		Assert.Equal(new float[] { 200, -200, 200, -200, 200, -200, 200, -200, 200, -200, 0, 0 }, cardsX);
		Assert.Equal(1, titles.fadeOut.fadeCanvasGroup.alpha);
		Assert.Equal(0, titles.openingTheme.parameters["volume"], 1);
		Assert.Equal("LEVEL", SceneManager.requested);
		Assert.Equal(1, MissionManager.selectedScene);
		Assert.False(MissionManager.showPostcard);
	}

	[Fact]
	public void WithoutShowTitlesTheTitlesStayInactiveAndNothingPlays()
	{
		TitleSequenceManager titles = Scenes.Titles();
		Run(5);
		// With showTitles left false by the constructor, the titles object is inactive, so
		// Engine.Step never calls its Awake, Start or Update.
		Assert.False(titles.gameObject.activeSelf);
		Assert.False(titles.openingTheme.playing);
		Assert.Null(titles.currentChar);
		Assert.Null(SceneManager.requested);
	}

	[Fact]
	public void InTheSpecialFontLanguageTheCreditsSwitchToArialAndShowThatLanguage()
	{
		Application.systemLanguage = SystemLanguage.Russian;
		TitleSequenceManager.showTitles = true;
		TitleSequenceManager titles = Scenes.Titles();
		// Three and a half seconds is enough for the first credit to appear in the Russian text,
		// set in Arial.
		Run(3.5f);
		Assert.Equal("Arial", titles.openingCreditsText.font.name);
		Assert.Equal("В ГЛАВНОЙ РОЛИ\n<size=+18><b>Lella</b></size>", titles.openingCreditsText.text);
	}
}
