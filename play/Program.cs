/*
 * Runs the splash scene, then the title sequence, each until a scene change is requested, and
 * prints the chosen scene at the end. Each frame, keys become Input buttons for one 1/30 step.
 * Every CanvasGroup is printed when it first turns visible. During the titles only changed
 * credits, cards and volume steps are printed, with the static fields below holding the last
 * values seen.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads the scenes, runs about 30 frames a second, turns keys into the
/// pad's buttons and the mouse, and prints what a player would see.
/// </summary>
public static class Program
{
	/// <summary>
	/// Screens already printed; a screen leaves the set once its alpha drops to zero, so fading
	/// back in prints it again.
	/// </summary>
	static HashSet<CanvasGroup> shown = new HashSet<CanvasGroup>();
	static string credit;
	static Texture2D card;
	/// <summary>
	/// Last printed quarter step; -1 so a first reading of zero or more is printed.
	/// </summary>
	static double volume = -1;

	public static void Main()
	{
		Console.WriteLine("Keys: x cross, o circle, m mouse click; Ctrl+C quits. Save folder: " + Application.persistentDataPath);
		Scenes.Splash();
		Run(null);
		Console.WriteLine("The main menu is not part of this code; standing in for its new game.");
		TitleSequenceManager.showTitles = true;
		Run(Scenes.Titles());
		Console.WriteLine("MissionManager.selectedScene: " + MissionManager.selectedScene);
	}

	/// <summary>
	/// Runs frames until the scene asks for another one.
	/// </summary>
	static void Run(TitleSequenceManager titles)
	{
		while (SceneManager.requested == null)
		{
			while (!Console.IsInputRedirected && Console.KeyAvailable)
				switch (Console.ReadKey(true).KeyChar) {
					case 'x': Input.buttons.Add("Cross"); break;
					case 'o': Input.buttons.Add("Circle"); break;
					case 'm': Input.mouseButton0 = true; break;
				}
			Engine.Step(1f / 30);
			// Cleared after the step so each key counts as pressed for exactly one frame.
			Input.buttons.Clear();
			Input.mouseButton0 = false;

			foreach (GameObject go in Engine.objects)
			{
				CanvasGroup screen = go.GetComponent<CanvasGroup>();
				if (screen == null || screen.alpha <= 0)
					shown.Remove(screen);
				else if (shown.Add(screen))
					PrintScreen(go);
			}
			if (titles != null)
				PrintTitles(titles);
			Thread.Sleep(33);
		}
		Console.WriteLine("Scene asked for: " + SceneManager.requested);
	}

	static void PrintScreen(GameObject screen)
	{
		Console.WriteLine("== " + screen.name + " ==");
		foreach (Component c in screen.GetComponentsInChildren<Component>(false))
		{
			if (c is TextMeshProUGUI textMesh)
				Console.WriteLine("  " + textMesh.text);
			if (c is Text text)
				Console.WriteLine("  " + text.text);
			if (c is Image image)
				Console.WriteLine("  [" + image.sprite.name + "]");
		}
	}

	/// <summary>
	/// Prints each new credit text, title card and quarter step of the music's volume.
	/// </summary>
	static void PrintTitles(TitleSequenceManager titles)
	{
		string text = titles.openingCreditsText.text;
		if (text != credit && text != "")
			Console.WriteLine("Credit: " + Regex.Replace(text, "<.*?>", "").Replace("\n", " / ") + " (font " + titles.openingCreditsText.font.name + ")");
		// Updated even for empty text, so a credit repeated after a blank is printed again.
		credit = text;
		if (titles.currentAnim != null && titles.currentAnim.maskTexture != card)
		{
			card = titles.currentAnim.maskTexture;
			Console.WriteLine("Card " + card.name + " at x " + titles.currentChar.transform.position.x);
		}
		float v;
		// Rounds to quarters with Math.Round's to-even rule: 0.6 gives round(2.4)=2, so 0.5; 0.625
		// gives round(2.5)=2, also 0.5.
		if (titles.openingTheme.parameters.TryGetValue("volume", out v) && Math.Round(v * 4) / 4 != volume)
		{
			volume = Math.Round(v * 4) / 4;
			Console.WriteLine("Music from " + titles.openingTheme.timelinePosition + " ms, volume " + volume);
		}
	}
}
