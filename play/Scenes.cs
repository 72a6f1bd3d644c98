/*
 * Builds the two scenes directly as objects with their fields set. Splash clears the engine and
 * adds a manager object with the save, controller and icon components. It then adds a splash whose
 * screens are CanvasGroups created hidden, with their texts and images as children. Titles clears
 * the engine again and builds the title sequence manager with its music emitter, character,
 * credits text and fade. It also adds twelve entries whose textures are named after each entry.
 */
using FMODUnity;
using LanleLia.Controller;
using LanleLia.Save;
using LanleLia.Utility;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes as the editor would: the objects, their components and the fields set on
/// them, with blank placeholder textures, sprites and fonts.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Makes a new named object, puts it under parent's object when one is given, and returns the
	/// added component.
	/// </summary>
	static T Add<T>(string name, Component parent = null) where T : Component, new()
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent?.transform;
		return go.AddComponent<T>();
	}

	static CanvasGroup Screen(string name)
	{
		CanvasGroup screen = Add<CanvasGroup>(name);
		// Hidden at start, so the console runner prints a screen only once something raises its
		// alpha.
		screen.alpha = 0;
		return screen;
	}

	public static splash Splash()
	{
		Engine.Clear();
		GameObject manager = new GameObject("LanleLiaManager");
		manager.AddComponent<SaveManager>();
		manager.AddComponent<ControllerManager>();
		// GetIcon finds icons by sprite name, so these names must match the names looked up.
		manager.AddComponent<IconManager>().icons = new[] { new Sprite { name = "Cross" }, new Sprite { name = "Circle" } };

		splash s = Add<splash>("Splash");
		s.m_startStatus = StartStatus.disclaimer;
		s.fade_time = 0.5f;
		s.disclaimer_time = 4;
		s.santalogo_time = s.lanlelialogo_time = s.unitylogo_time = 2;
		s.backgroundCanvasGroup = Screen("Background");
		s.disclaimerCanvasGroup = Screen("Disclaimer");
		s.disclaimerText = Add<TextMeshProUGUI>("Text", s.disclaimerCanvasGroup);
		s.santaLogoCanvasGroup = Screen("Logo");
		Add<Image>("Logo", s.santaLogoCanvasGroup).sprite = new Sprite { name = "Logo" };
		s.lanleliaLogoCanvasGroup = Screen("LanleLiaLogo");
		s.unityLogoCanvasGroup = Screen("UnityLogo");
		s.loadingCanvasGroup = Screen("Loading");
		s.loadingText = Add<TextMeshProUGUI>("Text", s.loadingCanvasGroup);
		s.pressACanvasGroup = Screen("PressA");
		s.pressText = Add<TextMeshProUGUI>("Press", s.pressACanvasGroup);
		s.toStartText = Add<TextMeshProUGUI>("ToStart", s.pressACanvasGroup);
		s.loadErrorCanvasGroup = Screen("LoadError");
		s.explanationLoadErrorText = Add<Text>("Explanation", s.loadErrorCanvasGroup);
		s.crossLoadErrorImage = Add<Image>("Cross", s.loadErrorCanvasGroup);
		s.retryLoadErrorText = Add<Text>("Retry", s.loadErrorCanvasGroup);
		s.circleLoadErrorImage = Add<Image>("Circle", s.loadErrorCanvasGroup);
		s.deleteLoadErrorText = Add<Text>("Delete", s.loadErrorCanvasGroup);
		s.loadStopCanvasGroup = Screen("LoadStop");
		s.explanationLoadStopText = Add<Text>("Explanation", s.loadStopCanvasGroup);
		s.crossLoadStopImage = Add<Image>("Cross", s.loadStopCanvasGroup);
		s.saveLoadStopText = Add<Text>("Save", s.loadStopCanvasGroup);
		s.loadOkCanvasGroup = Screen("LoadOk");
		return s;
	}

	public static TitleSequenceManager Titles()
	{
		Engine.Clear();
		TitleSequenceManager titles = Add<TitleSequenceManager>("TitleSequence");
		titles.openingTheme = Add<StudioEventEmitter>("OpeningTheme");
		titles.character = new GameObject("Character");
		titles.character.AddComponent<Renderer>();
		titles.character.AddComponent<titleSeqAnimation>();
		titles.BG = Add<Renderer>("Background");
		titles.openingCreditsText = Add<TextMeshProUGUI>("OpeningCredits", titles);
		titles.openingCreditsText.font = new TMP_FontAsset { name = "GameFont" };
		// ChangeFontToArial looks up TextMeshProUGUI on its own object, so it sits beside the
		// credits text.
		titles.openingCreditsText.gameObject.AddComponent<ChangeFont>().arialFont = new TMP_FontAsset { name = "Arial" };
		titles.fadeOut = Add<FadeInOut>("Fade");
		// FadeToBlack lerps this group's alpha from 0 to 1 over fadeTime, here 3.
		titles.fadeOut.fadeCanvasGroup = Screen("FadeToBlack");
		titles.fadeOut.fadeTime = 3;

		// Ten named characters, then two centred logo entries.
		titles.charsProperties = new CHARPROPERTIES[12];
		// One background per entry, indexed like charsProperties.
		titles.BGS = new Texture2D[12];
		for (int i = 0; i < 12; i++)
		{
			// Indices 0 to 9 take their CHARACTERS names; 10 and 11 become Logo1 and Logo2.
			string name = i < 10 ? ((CHARACTERS)i).ToString() : "Logo" + (i - 9);
			titles.BGS[i] = new Texture2D { name = "Background" + i };
			// Entry 0 gets TitleStarring, entry 9 TitleIntroducing, and all others TitleWith, the
			// logo entries included. For example, entry 10 has the mask Logo1Mask, the card name
			// the runner prints.
			titles.charsProperties[i] = new CHARPROPERTIES {
				titString = i == 0 ? "TitleStarring" : i == 9 ? "TitleIntroducing" : "TitleWith",
				titName = name,
				maskTexture = new Texture2D { name = name + "Mask" },
				occlTexture = new Texture2D { name = name + "Occlusion" },
				emisTexture = new Texture2D { name = name + "Emission" },
				BGTexture = new Texture2D { name = name + "Background" }
			};
		}
		return titles;
	}
}
